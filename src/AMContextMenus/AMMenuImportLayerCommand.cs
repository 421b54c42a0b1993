/*
 * Imports a layer archive through the same browse-and-import dialog as collections, filtered to
 * .amlay files and with no parent id. On OK the environment is reloaded and a broadcast follows.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.Data.Types.Import;

namespace BraviDor.UI.Controls.AMContextMenus
{
    internal class AMMenuImportLayerCommand : AMMenuAbstractCommandWithBroadcasting
    {
        public async override Task Execute()
        {
            var importDialog = new AMBrowseImportDialog(this.ValidateLayerInfo)
            {
                OpenDialogFilter = "AM layer files (*.amlay) | *.amlay",
                Extension = "amlay",
                DialogText = "Import Layer",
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
        /// Accepts only layer-only archives. For example, two layers and zero collections passes,
        /// while any collection, even alongside layers, fails.
        /// </summary>
        private bool ValidateLayerInfo(ImportInfo importInfo)
        {
            return importInfo.Collections.Count == 0 && importInfo.Layers.Count > 0;
        }
    }
}
