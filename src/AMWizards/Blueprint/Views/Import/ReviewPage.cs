/*
 * Shows a read-only summary of the blueprint held by the import callback handler and lets the user
 * choose whether to deploy it. LoadData clears a rich text box and fills it in order with the
 * blueprint's name and version, its collections with their computers, its collection variable
 * overrides and the media export setting, using three AddText overloads for colour and tab layout.
 * The collection list and the overrides are built inside Task.Run, and the results are appended
 * after each await. The deploy checkbox is read from Callback.DeployBlueprint on each load and
 * written back on every toggle change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;
using BraviDor.UI.Data;
using BraviDor.UI.Data.Blueprints;
using BraviDor.UI.Entities;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views.Import
{
    public class ReviewPage : BaseBlueprintWizardPage
    {
        #region  Fields and Properties 
        /// <summary>
        /// The public constructor stores an IBlueprintImportCallbackHandler, so this cast matches
        /// the handler the page was given.
        /// </summary>
        private IBlueprintImportCallbackHandler Callback =>
            (IBlueprintImportCallbackHandler)this.CallBackHandler;
        #endregion

        #region  Constructors 
        private ReviewPage()
        {
            InitializeComponent();
            SetUpVisualElements();
            richTextBoxContents.ReadOnly = true;
            // A 110-pixel tab stop lines up the values after each label's tab, and the equal
            // hanging indent starts wrapped lines under that value column rather than under the
            // label.
            richTextBoxContents.SelectionTabs = new[] { 110 };
            richTextBoxContents.SelectionHangingIndent = 110;
        }

        private void SetUpVisualElements()
        {
            checkBoxDeploy.Text = WizardMessages.BpImportReviewPage_BoxDeployText;
        }

        public ReviewPage(IBlueprintImportCallbackHandler callback)
            : this()
        {
            this.CallBackHandler = callback;
        }
        #endregion

        #region  Methods 


        /// <summary>
        /// Control returns to the caller at the first await, and the rest of the text is appended
        /// later on the captured context, so the box fills in stages.
        /// </summary>
        public override async void LoadData()
        {
            base.LoadData();
            this.PageDescription = WizardMessages.BpImportReviewPage_PageDescription;

            var blueprint = this.Callback.Blueprint;

            this.richTextBoxContents.Clear();

            this.checkBoxDeploy.Checked = this.Callback.DeployBlueprint;

            this.AddText(WizardMessages.BpImportReviewPage_BlueprintName, blueprint.Name);

            this.AddText(WizardMessages.BpImportReviewPage_BlueprintVersion, blueprint.Version);

            this.AddText();

            // The list is written only inside the task and read only after the await, so it is
            // never used by two threads at once.
            var collections = new List<Tuple<string, string>>();
            await Task.Run(
                    () =>
                        {
                            foreach (var bpCollection in blueprint.Collections.OrderBy(c => c.OrderNumber))
                            {
                                // Aggregate leaves a trailing separator, for example "PC1, PC2, ",
                                // which Trim cuts to "PC1, PC2". Trim removes any leading or
                                // trailing comma or space characters, not the exact ", " pair. A
                                // collection with no computers ends up with an empty string and
                                // shows the placeholder message instead.
                                var computerNames = bpCollection.Computers.Aggregate(
                                    "",
                                    (current, computer) => current + (computer.Computer.Name + ", "));
                                computerNames = computerNames.Trim(", ".ToCharArray());
                                collections.Add(
                                    new Tuple<string, string>(
                                        bpCollection.Name,
                                        string.IsNullOrEmpty(computerNames)
                                            ? WizardMessages.BpImportReviewPage_IsNullOrEmptyComputers
                                            : computerNames));
                            }
                        });
            this.AddText(WizardMessages.BpImportReviewPage_AddTextCollections, collections);

            this.AddText();

            // Get all variables overrides but remove plugin variable overrides as the variable names are acquired from the plugin 
            var variableOverrides =
                await Task.Run(() => blueprint.GetAllCollectionOverrides());

            // This is a deferred query, so Contains enumerates the plugin list again for each
            // override that is checked.
            var pluginIds = UIDataController.Controller.Environment.Plugins.Select(p => p.Id);
            variableOverrides.RemoveAll(ov => pluginIds.Contains(ov.Variable.ParentId));

            // The value column shows a fixed message when the override has any filters, an empty
            // string when Value is null, and otherwise Value.ToString().
            this.AddText(
                WizardMessages.BpImportReviewPage_AddTextVariableValues,
                variableOverrides.Select(
                    v =>
                    new Tuple<string, string>(
                        v.DisplayName,
                        v.Filters.Any()
                            ? WizardMessages.BpImportReviewPage_FiltersAnyTrue
                            : v.Value == null
                                ? ""
                                : v.Value.ToString())));

            this.AddText();

            this.AddText(
                WizardMessages.BpImportReviewPage_AddTextMedia,
                Callback.Blueprint.ExportMedia
                    ? WizardMessages.BpImportReviewPage_BlueprintExportMediaTrue
                    : WizardMessages.BpImportReviewPage_BlueprintExportMediaFalse);
        }

        private void AddText(string name, string value)
        {
            this.richTextBoxContents.AppendText(name + "\t", AMColors.Color1());
            this.richTextBoxContents.AppendText(value + System.Environment.NewLine);
        }
        /// <summary>
        /// The header is written without a newline, so the first entry shares its line and later
        /// entries start with a tab that aligns them under it. If values is empty, the header stays
        /// unterminated until the next AddText call.
        /// </summary>
        private void AddText(string name, IEnumerable<Tuple<string, string>> values)
        {
            this.richTextBoxContents.AppendText(name, AMColors.Color1());
            foreach (var t in values)
            {
                this.richTextBoxContents.AppendText("\t" + t.Item1);
                this.richTextBoxContents.AppendText(" -> ", Color.DarkGray);
                this.richTextBoxContents.AppendText(t.Item2 + System.Environment.NewLine, Color.DimGray);
            }
        }

        /// <summary>
        /// Called with no arguments, this writes just a newline in black, which leaves a blank line
        /// between sections.
        /// </summary>
        private void AddText(
            string text = "",
            FontStyle fontStyle = FontStyle.Regular,
            Color? color = null)
        {
            this.richTextBoxContents.AppendText(
                text + System.Environment.NewLine,
                color ?? Color.Black,
                fontStyle);
        }

        private void checkBoxDeploy_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            // Keeps the handler's deploy flag in step with every toggle, so later steps read the
            // user's latest choice.
            this.Callback.DeployBlueprint = this.checkBoxDeploy.Checked;
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBoxDeploy = new Telerik.WinControls.UI.RadCheckBox();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radPanel2 = new Telerik.WinControls.UI.RadPanel();
            this.richTextBoxContents = new AMRichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxDeploy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel2)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBoxDeploy
            // 
            this.checkBoxDeploy.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.checkBoxDeploy.Location = new System.Drawing.Point(10, 262);
            this.checkBoxDeploy.Name = "checkBoxDeploy";
            this.checkBoxDeploy.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.checkBoxDeploy.Size = new System.Drawing.Size(674, 28);
            this.checkBoxDeploy.TabIndex = 1;
            this.checkBoxDeploy.Text = "Deploy blueprint now?";
            this.checkBoxDeploy.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.checkBoxDeploy_ToggleStateChanged);
            // 
            // radPanel1
            // 
            this.radPanel1.Controls.Add(this.richTextBoxContents);
            this.radPanel1.Controls.Add(this.panel1);
            this.radPanel1.Controls.Add(this.radPanel2);
            this.radPanel1.Controls.Add(this.checkBoxDeploy);
            this.radPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPanel1.Location = new System.Drawing.Point(0, 0);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Padding = new System.Windows.Forms.Padding(10);
            this.radPanel1.Size = new System.Drawing.Size(694, 300);
            this.radPanel1.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(10, 252);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(674, 9);
            this.panel1.TabIndex = 3;
            // 
            // radPanel2
            // 
            this.radPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.radPanel2.Location = new System.Drawing.Point(10, 261);
            this.radPanel2.Name = "radPanel2";
            this.radPanel2.Size = new System.Drawing.Size(674, 1);
            this.radPanel2.TabIndex = 2;
            // 
            // richTextBoxContents
            // 
            this.richTextBoxContents.BackColor = System.Drawing.Color.White;
            this.richTextBoxContents.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxContents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxContents.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.richTextBoxContents.Location = new System.Drawing.Point(10, 10);
            this.richTextBoxContents.Name = "richTextBoxContents";
            this.richTextBoxContents.Size = new System.Drawing.Size(674, 242);
            this.richTextBoxContents.TabIndex = 4;
            this.richTextBoxContents.Text = "";
            // 
            // ReviewPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.radPanel1);
            this.Name = "ReviewPage";
            this.Size = new System.Drawing.Size(694, 300);
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxDeploy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            this.radPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private Telerik.WinControls.UI.RadCheckBox checkBoxDeploy;
        private Telerik.WinControls.UI.RadPanel radPanel1;
        private Panel panel1;
        private Telerik.WinControls.UI.RadPanel radPanel2;
        private AMRichTextBox richTextBoxContents;
        #endregion
    }
}
