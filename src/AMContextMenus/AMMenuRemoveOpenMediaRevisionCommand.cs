/*
 * One class with two modes chosen by constructor. The three-argument form deletes a media revision
 * after confirmation, while the two-argument form opens that revision's imported directory in
 * Explorer. Both read the revision number from the delegate at execution time and treat 0 as no
 * revision selected. Only the delete mode takes a refresh delegate, which it awaits after deleting
 * and before broadcasting.
 */
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus
{
    internal class AMMenuRemoveOpenMediaRevisionCommand: AMMenuAbstractCommandWithBroadcasting
    {
		private readonly MediaInfo _media;
		private readonly AMDelegates.Refresh _refresh;
		private readonly AMDelegates.GetRemoteInteger _getRevisionNo;
		/// <summary>
		/// Set only by the constructor that takes no refresh delegate.
		/// </summary>
		private readonly bool _commandOpensRevision;

		public AMMenuRemoveOpenMediaRevisionCommand(MediaInfo media, AMDelegates.GetRemoteInteger getRevision, AMDelegates.Refresh refresh)
		{
			_media = media;
			_getRevisionNo = getRevision;
			_refresh = refresh;
		}

		public AMMenuRemoveOpenMediaRevisionCommand(MediaInfo media, AMDelegates.GetRemoteInteger getRevision)
		{
			_media = media;
			_getRevisionNo = getRevision;
			_commandOpensRevision = true;
		}

		public async override Task Execute()
		{
			// Read here rather than at construction, so the revision current at click time is
			// used.
			int revisionNo = _getRevisionNo();
			if(revisionNo != 0)
			{
				if(_commandOpensRevision)
				{
					string mediaDirectoryPath = UIDataController.Controller.Manager.MediaPathResolver.GetImportedMediaRevisionDirectoryPath(_media.Id, revisionNo);
					// The path is wrapped in quotes so that a directory containing spaces reaches
					// Explorer as one argument.
					Process.Start("explorer.exe", "\"" + mediaDirectoryPath + "\"");
				}
				else
				{
					var dialogResult = AMMessageBox.ShowConfirmationMessage(string.Format("Are you sure you want to remove Revision {0} of {1} media? All its revisions will be deleted with it.", revisionNo, _media.SoftwareName), MessageBoxButtons.YesNo);
					if (dialogResult == DialogResult.Yes)
					{
						UIDataController.Controller.Manager.DeleteRevision(_media, revisionNo);
						await _refresh();
						Broadcast();
					}
				}
			}
			else
			{
				AMMessageBox.ShowWarningMessage("No revision selected.");
			}
		}

		public override void UnExecute()
		{
			throw new System.NotImplementedException();
		}
	}
}
