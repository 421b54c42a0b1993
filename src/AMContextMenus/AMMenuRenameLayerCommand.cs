/*
 * Renames a layer through a text input dialog that receives its current name and every layer name
 * in the environment. After OK the name is written to the layer and saved through EditLayer.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus
{
    public class AMMenuRenameLayerCommand: AMMenuAbstractCommandWithBroadcasting
    {
        private readonly Layer layer;

        public AMMenuRenameLayerCommand(Layer layer)
        {
            this.layer = layer;
        }

        public async override Task Execute()
        {
            AMTextInputDialog dialog = new AMTextInputDialog("Layer", layer.Name, UIDataController.Controller.Environment.Layers.Select(i => i.Name).ToList());
            if(dialog.ShowDialog() == DialogResult.OK)
            {
                layer.Name = dialog.ReturnString;
                if(AMMenuController.DataController.EditLayer(layer))
                {
                    // On success only the menu item with the layer's id is relabelled instead of
                    // the menu being rebuilt, and then listeners are notified.
                    AMMenuController.Controller.ChangeMenuItemText(layer.Id, layer.Name);
                    Broadcast();
                }
            }
        }

        public override void UnExecute()
        {
            throw new System.NotImplementedException();
        }
    }
}
