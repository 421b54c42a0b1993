/*
 * Imports a collection archive through a browse-and-import dialog limited to .amcol files. It can
 * place the import under the parent id given to the constructor; without one the parent stays
 * Guid.Empty. The dialog receives ValidateCollectionInfo as a callback to accept or reject the
 * archive's import info. On OK the whole environment is reloaded and listeners are notified.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Controls.AMControllers;
using AMData = BraviDor.Data;

namespace BraviDor.UI.Controls.AMContextMenus
{
    internal class AMMenuImportCollectionCommand: AMMenuAbstractCommandWithBroadcasting
    {
        private readonly Guid _parentGuid = Guid.Empty;

        public AMMenuImportCollectionCommand()
        {
        }

        public AMMenuImportCollectionCommand(Guid parentId)
        {
            this._parentGuid = parentId;
        }

        public async override Task Execute()
        {
            var importDialog = new AMBrowseImportDialog(ValidateCollectionInfo)
            {
                ParentGuid = _parentGuid,
                OpenDialogFilter = "AM collection files (*.amcol) | *.amcol",
                Extension = "amcol",
                DialogText = "Import Collection",
                OkButtonText = "Import",
                LabelText = "Select archive:"
            };

            if (importDialog.ShowDialog() == DialogResult.OK)
            {
                await AMMenuController.Controller.RefreshEnvironment();
                Broadcast();
            }
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Accepts an archive only when it contains at least one collection. Layers alone are not
        /// enough.
        /// </summary>
        private bool ValidateCollectionInfo(AMData.Types.Import.ImportInfo importInfo)
        {
            return importInfo.Collections.Count > 0;
        }
    }
}
