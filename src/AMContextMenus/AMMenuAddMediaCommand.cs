/*
 * A menu command that opens a modal media dialog. On OK it refreshes the caller's view, may hand
 * the imported media to an assign command, and then broadcasts. The constructor used decides which
 * dialog appears: without a media object, an import dialog built from the media list is shown;
 * with one, a dialog for adding a revision to that media is shown. The refresh delegate, the list
 * and the assign command are all optional.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.Data.Exceptions;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Controls.AMContextMenus.Commands.PackageCommands;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus
{
    internal class AMMenuAddMediaCommand: AMMenuAbstractCommandWithBroadcasting
	{
		private readonly AMDelegates.Refresh _refresh;
		private readonly MediaInfo _media;
		/// <summary>
		/// Optional. When set, an import that ends with OK also assigns the newly imported media
		/// and revision through this command.
		/// </summary>
		public readonly AMMenuAssignMediaCommand _assignMediaInfo;
		public List<MediaInfo> mediaList { get; private set; }

        public AMMenuAddMediaCommand(AMDelegates.Refresh refresh)
        {
            _refresh = refresh;
        }

        public AMMenuAddMediaCommand(AMDelegates.Refresh refresh, List<MediaInfo> mediaList)
		{
			_refresh = refresh;
			this.mediaList = mediaList;
		}
        public AMMenuAddMediaCommand(AMDelegates.Refresh refresh, List<MediaInfo> mediaList, AMMenuAssignMediaCommand assignMediaInfo)
		{
			_refresh = refresh;
			this.mediaList = mediaList;
			_assignMediaInfo = assignMediaInfo;
		}

		public AMMenuAddMediaCommand(MediaInfo media, AMDelegates.Refresh refresh)
		{
			_media = media;
			_refresh = refresh;
		}

		public async override Task Execute()
		{
            // Casting to the base dialog type lets one using block hold either dialog. The import
            // branch is taken only when _media is null.
            using (var dialog = _media == null ? (AMAddMediaRevisionDialog) new AMImportMediaDialog(mediaList) : new AMAddMediaRevisionDialog(_media)) {
                dialog.StartPosition = FormStartPosition.CenterParent;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    if (_refresh != null)
                    {
                        await _refresh();
                    }

                    // Only the import dialog exposes the chosen media and revision, so the
                    // revision dialog skips the assign step.
                    if (dialog is AMImportMediaDialog importMediaDialog && _assignMediaInfo != null)
                    {
                        var mediaGuid = importMediaDialog.Media.Id;
                        var mediaRevision = importMediaDialog.Revision;
                        _assignMediaInfo.ImportAndAssignMedia(mediaGuid, mediaRevision);
                    }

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
