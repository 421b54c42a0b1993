/*
 * Opens the wizard that AMControlsFactory builds for the given object. Any exception from creating
 * or showing it appears in an error box, and undo is not supported.
 */
using System;
using System.Threading.Tasks;
using BraviDor.UI.Controls;
using BraviDor.Data.Types;

namespace BraviDor.UI.Controls.AMContextMenus.Commands{
  public class AMMenuSendToDtapCommand : AMMenuAbstractCommand{
    private readonly IAMObject _amObject;
    public AMMenuSendToDtapCommand( IAMObject amObject ){
      _amObject = amObject;
    }

    public override async Task Execute(){
      try{
        AMControlsFactory.CreateWizardController( _amObject, null ).ShowWizard();
      }
      catch( Exception exception ){
        AMMessageBox.ShowErrorMessage( exception );
      }
    }

    public override void UnExecute(){
      throw new NotSupportedException();
    }
  }
}
