/*
 * Editor wizard page that runs the base page's data loading and then asks every package in the
 * active blueprint to refresh its file path. The container created in InitializeComponent is
 * disposed together with the page.
 */
using BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views.Editor
{
    public class EditPackageFilesDirectoryPage : BpExportPackageVariableWizardPage
    {
        private System.ComponentModel.IContainer components;

        public EditPackageFilesDirectoryPage(IBlueprintCallbackHandler callBackHandler) : base(callBackHandler)
        {
            InitializeComponent();
        }

        public override void LoadData()
        {
            base.LoadData();
            // Runs after the base load, so every LoadData call ends with each package's file path
            // refreshed; an empty package list leaves nothing to do.
            UpdatePackageFilesDirectory();
        }

        private void UpdatePackageFilesDirectory()
        {
            foreach (var package in ActiveBlueprint.Packages)
            {
                package.UpdatePackageFilePath();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
