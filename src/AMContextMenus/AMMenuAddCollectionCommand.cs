/*
 * Menu command that opens the collection dialog preset to the given collection. On OK it adds the
 * dialog's collection through the manager, refreshes the menu and then broadcasts the change.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus
{
    public class AMMenuAddCollectionCommand : AMMenuAbstractCommandWithBroadcasting
    {
        private readonly Guid collectionId;
        
        public AMMenuAddCollectionCommand(Guid collectionId)
        {
            this.collectionId = collectionId;
        }

        public override async Task Execute()
        {
            var dialog = new AMCollectionDialog(true)
            {
                InitialCollectionId = collectionId
            };

            // The event map is always the well-known RDS session host map, whatever collection id
            // was passed in.
            dialog.EventMapId = AM.Data.WellKnown.WellKnown.EventMaps.RdsSessionHostEventMap.Id;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Nothing is added, refreshed or broadcast if the dialog is cancelled.
                UIDataController.Controller.Manager.AddCollection(dialog.Collection);
                await AMMenuController.Controller.RefreshMenu();
                Broadcast();
            }
        }

        public override void UnExecute()
        {
            throw new NotSupportedException();
        }

    }

}
