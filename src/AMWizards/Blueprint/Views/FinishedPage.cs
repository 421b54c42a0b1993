/*
 * Final page of the blueprint wizard. The constructor builds the designer layout, swaps in
 * localized texts, shows the open-location button, docks the panel and stores the callback
 * handler. LoadData turns the page into an error screen when that handler reports an error;
 * otherwise the success texts stay.
 */
using BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;
using BraviDor.UI.Controls.Properties;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views
{
    /// <summary>
    /// This user control is presented as the final page in the Blueprint wizard.
    /// </summary>
    public partial class FinishedPage : BaseBlueprintWizardPage
    {
        public bool OpenLocationButtonVisible { get => buttonOpen.Visible; set => buttonOpen.Visible = value; }
        public string SucceededLabelText { get => labelBottomMessage.Text; set => labelBottomMessage.Text = value; }

        /// <summary>
        /// Overrides LoadData method to show different screen in case of a failed blueprint operation.
        /// </summary>
        public override void LoadData()
        {
            // Only a non-empty error message changes the page; a null or empty one leaves the
            // success layout set up in the constructor.
            if(!string.IsNullOrEmpty(CallBackHandler.ErrorMessage))
            {
                buttonOpen.Visible = false;
                NameInList = WizardMessages.BpFinishedPage_NameInListError;
                labelPicture.Image = Resources.wizzard_broken;
                labelThankYou.Text = WizardMessages.BpFinishedPage_LabelThankYouTextError;
                labelBottomMessage.Text = CallBackHandler.ErrorMessage;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FinishedPage"/> class.
        /// </summary>
        public FinishedPage(IBlueprintCallbackHandler callback)
        {
            InitializeComponent();
            SetUpVisualElements();
            OpenLocationButtonVisible = true;
            // Docking lets the panel fill the whole page (1302x635) instead of keeping its
            // designer size of 804x417.
            panelThankYou.Dock = DockStyle.Fill;
            // LoadData reads ErrorMessage from this handler.
            CallBackHandler = callback;
        }

        private void SetUpVisualElements()
        {
            labelThankYou.Text = WizardMessages.BpFinishedPage_LabelThankYouText;
            buttonOpen.Text = WizardMessages.BpFinishedPage_ButtonOpenText;
            labelBottomMessage.Text = WizardMessages.BpFinishedPage_LabelBottomMessageText;
        }

        private void buttonOpen_Click(object sender, System.EventArgs e)
        {
            // Explorer is only started for an existing file. "/select," opens the containing
            // folder with the file highlighted, and the quotes keep a path with spaces as one
            // argument.
            if (File.Exists(ActiveBlueprint.Location))
            {
                Process.Start("explorer.exe", "/select, \"" + ActiveBlueprint.Location + "\"");
            }
            else
            {
                AMMessageBox.ShowMessage(WizardMessages.BpFinishedPage_ActiveBlueprintLocation);
            }
        }
    }
}
