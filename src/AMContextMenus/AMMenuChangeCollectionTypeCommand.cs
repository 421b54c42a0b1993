/*
 * Lets the user pick a new event map for a collection from a combo box that lists the
 * environment's event maps by name and id, with the current one preselected. On OK the
 * collection's EventMapId is overwritten and saved. The menu is refreshed and listeners notified
 * only when the edit reports success, and any exception on the way is shown as an error message.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus
{
	internal class AMMenuChangeCollectionTypeCommand: AMMenuAbstractCommandWithBroadcasting
    {
        private readonly Collection collection;
        private AMComboBoxDialog dialog;

        public AMMenuChangeCollectionTypeCommand(Collection collection)
        {
            this.collection = collection;
        }

        public async override Task Execute()
        {
            dialog = new AMComboBoxDialog(UIDataController.Controller.Environment.EventMap, "Name", "Id")
            {
                ComboBoxSelectedValue = collection.EventMapId,
                Label = "Select collection type",
                Text = "Change collection type"
            };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The new value is set on the shared collection object before saving, so it
                    // stays changed in memory even if the edit returns false or throws.
                    collection.EventMapId = dialog.ComboBoxSelectedValue;
                    if (AMMenuController.Controller.EditCollection(collection))
                    {
                        await AMMenuController.Controller.RefreshMenu(new Guid());
                        Broadcast();
                    }
                }
                catch (Exception exception)
                {
                    AMMessageBox.ShowErrorMessage(exception.Message);
                }
            }
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
