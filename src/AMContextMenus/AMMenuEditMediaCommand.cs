/*
 * Opens a modal media edit dialog and, on OK, awaits the optional refresh delegate. With a media
 * object the dialog is an AMEditMediaDialog given the whole list and that media; otherwise the
 * base revision edit dialog is used. No broadcast is sent even though the class derives from the
 * broadcasting base.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Controls.AMDialogs;

namespace BraviDor.UI.Controls.AMContextMenus
{
	internal class AMMenuEditMediaCommand: AMMenuAbstractCommandWithBroadcasting
	{
		private readonly AMDelegates.Refresh _refresh;
		private readonly MediaInfo _media;
        public List<MediaInfo> mediaList { get; private set; }

        public AMMenuEditMediaCommand(AMDelegates.Refresh refresh, List<MediaInfo> mediaList, MediaInfo media)
		{
			_refresh = refresh;
            this.mediaList = mediaList;
			_media = media;
		}

		public async override Task Execute()
		{
            using (var dialog = _media != null ? (AMEditMediaRevisionDialog) new AMEditMediaDialog(mediaList, _media) : new AMEditMediaRevisionDialog(_media))
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                // Refresh runs only on OK. A cancelled dialog is just disposed.
                if (dialog.ShowDialog() == DialogResult.OK && _refresh != null)
                {
                    await _refresh();
                }
            }
        }

		public override void UnExecute()
		{
			throw new System.NotImplementedException();
		}
	}
}
