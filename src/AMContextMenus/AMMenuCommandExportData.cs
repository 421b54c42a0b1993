/*
 * Exports an object to an archive file through a save-style browse dialog that receives the item
 * and the extension. The suggested file name is the object's Name when it implements IAMObject,
 * otherwise a fixed placeholder. Success is reported only when the dialog returns OK. A
 * FailedExportException gives the standard failure message, and any other exception gives the same
 * message with the exception text appended.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Controls.Properties;
using AMData = BraviDor.Data;

using AMExceptions = BraviDor.Data.Exceptions;

namespace BraviDor.UI.Controls.AMContextMenus
{
    internal class AMMenuCommandExportData: AMMenuAbstractCommand
    {
        private object _exportItem;
        private string _extension;
        private string _itemsName;

        public AMMenuCommandExportData(object exportItem, string extension)
        {
            _exportItem = exportItem;
            _extension = extension;
            if (_exportItem is AMData.Types.IAMObject amObject)
            {
                _itemsName = amObject.Name;
            }
            else
            {
                _itemsName = "Unrecognized object";
            }
        }

        public async override Task Execute()
        {
            try
            {
                // Both placeholders take the same argument, so an extension of "amcol" yields the
                // filter "Archive files (*.amcol) | *.amcol".
                var browseDialog = new AMBrowseDialog(true)
                {
                    SaveDialogFilter = string.Format("Archive files (*.{0}) | *.{0}", this._extension),
                    SaveDialogInitialFileName = _itemsName,
                    DialogText = "Export Data",
                    OkButtonText = "Export",
                    Extension = this._extension,
                    ExportItem = this._exportItem
                };

                if(browseDialog.ShowDialog() == DialogResult.OK)
                    AMMessageBox.ShowMessage(string.Format(Messages.SuccesfulExportMessage, this._itemsName));
            }
            catch(AMExceptions.FailedExportException)
            {                
                AMMessageBox.ShowErrorMessage(string.Format(Messages.FailedExportExceptionMessage, this._itemsName));
            }
            catch(Exception exception)
            {
                // The exception text is concatenated into the format string itself, so the {0} in
                // the base message is still filled with the item name.
                AMMessageBox.ShowErrorMessage(string.Format(Messages.FailedExportExceptionMessage + "\n" + exception, this._itemsName));
            }
        }

        public override void UnExecute()
        {
            throw new System.NotImplementedException();
        }
    }
}
