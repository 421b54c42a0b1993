/*
 * Menu command that asks for a layer name, adds a layer with a new random id through the manager,
 * then refreshes the menu and broadcasts. Cancelling the dialog changes nothing.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus
{
    public class AMMenuAddLayerCommand : AMMenuAbstractCommandWithBroadcasting
    {
        public override async Task Execute()
        {
            // The names of all existing layers in the environment are handed to the dialog.
            var textDialog = new AMTextInputDialog(
                "Layer",
                "New Layer",
                UIDataController.Controller.Environment.Layers.Select(l => l.Name))
            {
                ButtonOkText = "Add"
            };

            if (textDialog.ShowDialog() == DialogResult.OK)
            {
                // Each new layer gets a fresh GUID, so layers with equal names still have distinct
                // ids.
                var layer = new Layer()
                {
                    Id = Guid.NewGuid(),
                    Name = textDialog.ReturnString
                };

                UIDataController.Controller.Manager.AddLayer(layer);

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
