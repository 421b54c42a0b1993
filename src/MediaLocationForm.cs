/*
 * Shows the current media folder in a dialog and lets the user change it, either by browsing for a
 * folder or by restoring a default taken from the media configuration XML path. On load, the text
 * box is filled with the media path read relative to the registry's central path. Browse and
 * restore only change the text box. Save passes the text box value to the data controller and
 * closes the form only if no exception is thrown.
 */
using BraviDor.Data.MediaConfig;
using BraviDor.UI.Data;
using BraviDor.UI.Entities;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    public partial class MediaLocationForm : RadForm
    {
        public MediaLocationForm()
        {
            InitializeComponent();
        }

        private void MediaLocationFormLoad(object sender, EventArgs e)
        {
            // Customize appearances
            toolTipInfo.SetToolTip(buttonBrowseFolder, "Browse Folder");
            toolTipInfo.SetToolTip(buttonRestoreDefault, "Restore Default");
            this.BackColor = AMColors.Color1();
            panelContent.BackColor = Color.White;

            string directoryPath = BraviDor.Data.MediaConfig.MediaConfigReader.GetMediaPath(BraviDor.Data.Registry.GetCentralPath());
            MediaConfigReader.GetMediaConfigurationXmlPath(BraviDor.Data.Registry.GetCentralPath());
            textBoxSelectedLocation.Text = directoryPath;
        }

        private void buttonBrowseFolder_Click(object sender, EventArgs e)
        {
            var openFileDialog = new AMDialogs.FolderBrowserDialogEx
            {
                SelectedPath = textBoxSelectedLocation.Text
            };
            // The dialog starts at the current text, and the text box is left unchanged if the
            // user cancels.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxSelectedLocation.Text = openFileDialog.SelectedPath;
            }
        }

        private void buttonRestoreDefault_Click(object sender, EventArgs e)
        {
            string str = MediaConfigReader.GetMediaConfigurationXmlPath(BraviDor.Data.Registry.GetCentralPath());
            // Removes the file name from the configuration path, so "C:\Central\media.xml" becomes
            // "C:\Central". A path without a backslash is kept whole.
            if (str.Contains("\\"))
                str = str[0..str.LastIndexOf('\\')];
            textBoxSelectedLocation.Text = str;
        }

        private void buttonApplyLocationChange_Click(object sender, EventArgs e)
        {
            try
            {
                UIDataController.Controller.Manager.UpdateMediaConfig(textBoxSelectedLocation.Text);
                AMMessageBox.ShowMessage("Media location successfully changed.");
                this.Close();
            }
            catch (Exception exception)
            {
                // On failure the form stays open so the user can correct the location, and the
                // exception message is shown on a new line.
                AMMessageBox.ShowWarningMessage(this, "Couldn't change media location:" + Environment.NewLine + exception.Message);
            }
        }
    }
}
