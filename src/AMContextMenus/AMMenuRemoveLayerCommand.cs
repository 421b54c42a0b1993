/*
 * Removes a layer after a Yes/No Telerik message box that names it. Because of the short-circuit
 * &&, DeleteLayer runs only after Yes. If it returns false, the layer's menu item is not removed
 * and no broadcast is sent, so the menu is unchanged.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Data;
using Telerik.WinControls;

namespace BraviDor.UI.Controls.AMContextMenus
{
    public class AMMenuRemoveLayerCommand: AMMenuAbstractCommandWithBroadcasting
    {
        private readonly Layer layer;

        public AMMenuRemoveLayerCommand(Layer layer)
        {
            this.layer = layer;
        }

        public async override Task Execute()
        {
            var dialogResult = RadMessageBox.Show(string.Format("Are you sure you want to remove layer {0}?", layer.Name), "Remove Layer", MessageBoxButtons.YesNo, RadMessageIcon.Question);
            if(dialogResult == DialogResult.Yes && AMMenuController.DataController.DeleteLayer(layer.Id))
            {
                await AMMenuController.Controller.RemoveMenuItem(layer.Id);
                Broadcast();
            }
        }

        public override void UnExecute()
        {
            throw new System.NotImplementedException();
        }
    }
}
