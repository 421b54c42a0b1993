/*
 * Copies a layer under a name the user enters, then refreshes the menu focused on the new layer
 * and broadcasts the change.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Data;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.LayerCommands
{
	internal class AMMenuCopyLayerCommand : AMMenuAbstractCommandWithBroadcasting
	{
		private readonly BraviDor.Data.Layer _layer;

		public AMMenuCopyLayerCommand(BraviDor.Data.Layer layer)
		{
			_layer = layer;
		}

		public override async Task Execute()
		{
			// The dialog starts with the name plus -Copy, so a layer named Base gives Base-Copy.
			// It receives all existing layer names and accepts the suggestion unchanged.
			var textInput = new AMTextInputDialog("Copy Layer", string.Format("{0}-Copy", _layer.Name), UIDataController.Controller.Environment.Layers.Select(l => l.Name)) { ButtonOkText = "Copy", AllowUnchangedText = true};
			if (textInput.ShowDialog() == DialogResult.OK)
			{
				// Generated here so that the copy and the menu refresh refer to the same new item.
				var newLayerId = Guid.NewGuid();
				UIDataController.Controller.Manager.CopyAmObject(_layer, textInput.ReturnString, newLayerId);					
				await AMMenuController.Controller.RefreshMenu(newLayerId);
				Broadcast();
			}
		}

		public override void UnExecute()
		{
			throw new NotImplementedException();
		}
	}
}
