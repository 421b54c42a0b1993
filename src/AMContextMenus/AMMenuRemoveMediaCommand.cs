/*
 * Deletes a list of media after a confirmation that names the first entry's software name, or
 * "this" when the list is empty. Each media is deleted in turn through the data manager, then the
 * refresh delegate and the broadcast run. A null list shows an error instead of asking.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus
{
    internal class AMMenuRemoveMediaCommand : AMMenuAbstractCommandWithBroadcasting
	{
		private readonly List<MediaInfo> _medias;
		private readonly AMDelegates.Refresh _refresh;

		public AMMenuRemoveMediaCommand(List<MediaInfo> medias, AMDelegates.Refresh refresh)
		{
			_medias = medias;
			_refresh = refresh;
		}

		public async override Task Execute()
		{
			if(_medias != null)
			{
				// For an empty list the prompt reads "remove this media" and the loop deletes
				// nothing, but refresh and broadcast still run on Yes.
				string targetName = _medias.Any() ? _medias[0].SoftwareName : "this";
				var dialogResult = AMMessageBox.ShowConfirmationMessage(string.Format("Are you sure you want to remove {0} media? All its revisions will be deleted with it.", targetName), MessageBoxButtons.YesNo);
				if (dialogResult == DialogResult.Yes)
				{
            		foreach (var media in _medias)
            		{
                		UIDataController.Controller.Manager.DeleteMedia(media);
            		}
                        	await _refresh();
					Broadcast();
				}
			}
			else
			{
				AMMessageBox.ShowErrorMessage("No media selected.");
			}
		}

		public override void UnExecute()
		{
			throw new System.NotImplementedException();
		}
	}
}
