/*
 * Duplicates an existing collection once the user confirms the details in a dialog. A default name
 * of the form "<name>-Copy" is made unique against the current collection names and shown in a
 * copy-mode collection dialog. On OK, the manager copies the source collection using the name, id,
 * parent and event map taken from the dialog's collection. The menu is then refreshed to the new
 * copy and a broadcast is sent.
 */
#region

using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.Data.Threading;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data;

#endregion

namespace BraviDor.UI.Controls.AMContextMenus.Commands.CollectionCommands
{
    internal class AMMenuCopyCollectionCommand : AMMenuAbstractCommandWithBroadcasting
    {
        private readonly Collection _collection;

        public AMMenuCopyCollectionCommand(Collection collection)
        {
            _collection = collection;
        }


        public override async Task Execute()
        {
            // Example: a collection "Prod" gives "Prod-Copy", and the next step checks that
            // against every existing collection name.
            var newName = $"{_collection.Name}-Copy";
            //Now make sure that there will be no duplicate names
            newName = Naming.GetAvailableName(newName, name => UIDataController.Controller.Environment.Collections.Any(c => c.Name == name));

            // The dialog starts with an empty collection id and inherits the source collection's
            // event map id.
            var dialog = new AMCollectionDialog(true) //true -> copy mode
            {
                InitialCollectionId = Guid.Empty,
                CollectionName = newName,
                ButtonOkText = "Copy",
                Text = "Copy collection",
                EventMapId = _collection.EventMapId
            };

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                var copiedCollection = dialog.Collection;
                // Only the source object comes from the original. Name, id, parent and event map
                // all come from the dialog's result. Progress reports are discarded.
                await UIDataController.Controller.Manager.CopyAmObjectTask(_collection, copiedCollection.Name,
                    copiedCollection.Id, new AMProgress(a => { }), default, 
                    copiedCollection.ParentId, copiedCollection.EventMapId);

                // The refresh is awaited and targets the copy's id before Broadcast runs.
                await AMMenuController.Controller.RefreshMenu(copiedCollection.Id);
                Broadcast();
            }
        }


        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
