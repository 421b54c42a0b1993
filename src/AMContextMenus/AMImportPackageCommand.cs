/*
 * Menu command that lets the user pick an .ampck archive in the import dialog. The dialog accepts
 * only archives holding exactly one package and no collections or layers. The environment is
 * refreshed only when the dialog closes with OK, and undo is not supported.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.Data.Types.Import;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Controls.AMControllers;

namespace BraviDor.UI.Controls.AMContextMenus
{
    public class AMImportPackageCommand : AMMenuAbstractCommand
    {
        public AMImportPackageCommand(PackageCategory packageCategory)
        {
            this.packageCategory = packageCategory;
        }

        /// <summary>
        /// Leaves packageCategory at its default value.
        /// </summary>
        public AMImportPackageCommand()
        {
        }

        private string packageId;
        private readonly PackageCategory packageCategory;
        
        public override async Task Execute() 
        {
            
            var importPackageDialog = new AMBrowseImportDialog(ValidatePackageInfo)
            {
                OpenDialogFilter = "AM package files (*.ampck) | *.ampck",
                Extension = "ampck",
                DialogText = "Import Package",
                OkButtonText = "Import",
                LabelText = "Select archive:",
                packageCategory = packageCategory
            };

            if (importPackageDialog.ShowDialog() == DialogResult.OK)
            {
                await AMMenuController.Controller.RefreshEnvironment();
            }
        }

        public override void UnExecute()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// An archive with one package and one layer is rejected, and so is one with two packages.
        /// </summary>
        private bool ValidatePackageInfo(ImportInfo importInfo)
        {
            return importInfo.Collections.Count == 0 && importInfo.Layers.Count == 0 && importInfo.Packages.Count == 1;
        }
    }
}
