/*
 * Shows the scan-media dialog modally and centred on screen, then awaits the optional refresh
 * delegate once the user closes it. The dialog is disposed only after that refresh finishes, and
 * undo is not supported.
 */
using System;
using System.Threading.Tasks;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Controls.AMDialogs;

namespace BraviDor.UI.Controls.AMContextMenus{
  internal class AMMenuScanMediaCommand : AMMenuAbstractCommandWithBroadcasting{
    private readonly AMDelegates.Refresh _refresh;

    public AMMenuScanMediaCommand( AMDelegates.Refresh refresh ){
      _refresh = refresh;
    }
    
    public override async Task Execute(){
      using( AMScanMediaDialog dialog = new AMScanMediaDialog() ){
        dialog.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

        // ShowDialog blocks until the dialog closes, so the refresh runs only afterwards.
        dialog.ShowDialog();
        if( _refresh != null ){
          await _refresh();
        }
      }
    }

    public override void UnExecute(){
      throw new NotSupportedException();
    }
  }

}
