/*
 * Builds a read-only summary of the active blueprint in a rich text box each time LoadData runs.
 * The box is emptied first, then a bold header, the metadata, the collections with an icon each,
 * the media choice and the link counts are appended in that order. AddLine is the shared writer: a
 * label, then a value in the lighter font colour, then a newline. Because colour applies at the
 * insertion point, the order of appends decides how each piece looks.
 */
using System;
using System.Drawing;
using System.Linq;
using BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data.Blueprints;
using BraviDor.UI.Entities;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views
{
    public partial class BpExportReviewWizardPage : BaseBlueprintWizardPage
    {
        /// <summary>
        /// Used as a separator by passing it to AddLine as the label.
        /// </summary>
        private const string LineString = "---------------------------------------------------";
        private const string Indent = "    ";

        /// <summary>
        /// Private, so callers must use the constructor that takes a callback handler.
        /// </summary>
        private BpExportReviewWizardPage()
        {
            InitializeComponent();
        }

        public BpExportReviewWizardPage(IBlueprintCallbackHandler callback) : this()
        {
            CallBackHandler = callback;
        }

        public override void LoadData()
        {
            PageDescription = WizardMessages.BpExportReview_PageDescription;
            // Clearing first keeps a revisited page from repeating the summary.
            richTextBoxContents.Text = string.Empty;

            richTextBoxContents.SelectionColor = AMColors.FontColor();
            // Set before the header is appended, so the header text picks up this colour and bold
            // font.
            richTextBoxContents.SelectionFont = new Font("Segoe UI", 9, FontStyle.Bold);

            richTextBoxContents.AppendText($"{ActiveBlueprint.Name}'s {WizardMessages.BpExportReviewPage_HeaderText}");
            richTextBoxContents.AppendTextAsRtf("\n");
            richTextBoxContents.AppendTextAsRtf("\n");
            AddMetadata();
            AddCollections();
            AddLinkedVariableCounts();
        }

        private void AddMetadata()
        {
            AddLine(WizardMessages.BpExportReviewPage_ActiveBlueprintName, ActiveBlueprint.Name);
            AddLine(WizardMessages.BpExportReviewPage_ActiveBlueprintCompany, ActiveBlueprint.Company);
            AddLine(WizardMessages.BpExportReviewPage_ActiveBlueprintVersion, ActiveBlueprint.Version);
            richTextBoxContents.AppendTextAsRtf("\n");
            AddLine(WizardMessages.BpExportReviewPage_ActiveBlueprintDescription, ActiveBlueprint.Description);
            AddLine(LineString, "");
        }

        /// <summary>
        /// The label is written in whatever colour is current; the colour then switches to the
        /// light font colour for the value.
        /// </summary>
        private void AddLine(string constant, string variable = "")
        {
            richTextBoxContents.AppendText(constant);
            richTextBoxContents.SelectionColor = AMColors.FontColorLight();
            richTextBoxContents.AppendText(variable);
            richTextBoxContents.AppendTextAsRtf("\n");
        }

        private void AddCollections()
        {
            AddLine(WizardMessages.BpExportReviewPage_AddCollections);

            foreach (var uiCollection in ActiveBlueprint.GetCollections())
            {
                // Each row becomes indent, collection icon, then the name as the value part of
                // AddLine, whose label is empty.
                richTextBoxContents.AppendText(Indent);
                richTextBoxContents.InsertImage(Resources.collection_type);
                AddLine(string.Empty, $"{uiCollection.Name}");
            }

            richTextBoxContents.AppendTextAsRtf("\n");

            // Only one of the two messages is shown, chosen by the ExportMedia flag.
            var exportMediaLabel = ActiveBlueprint.ExportMedia
                ? WizardMessages.BpExportReviewPage_ActiveBlueprintExportMediaTrue
                : WizardMessages.BpExportReviewPage_ActiveBlueprintExportMediaFalse;
            AddLine(exportMediaLabel);
            AddLine(LineString);
        }

        private void AddLinkedVariableCounts()
        {
            // Counts only links that are VariableLinkToValue; with five variable links of which
            // two are that type, the line ends in the indent and 2.
            var valueCount = ActiveBlueprint.VariableLinks.Count(v => v is VariableLinkToValue);

            AddLine($"{WizardMessages.BpExportReviewPage_VariableLinksCount}{Indent}{valueCount}");

            // Unlike the variable count, every collection link is counted.
            var collectionCount = ActiveBlueprint.CollectionLinks.Count;
            AddLine($"{WizardMessages.BpExportReviewPage_CollectionLinksCount}{Indent}{collectionCount}");
        }
    }
}
