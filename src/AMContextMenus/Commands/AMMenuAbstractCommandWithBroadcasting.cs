/*
 * Adds Broadcast, which sends a general update through a new SynchronizationBroadcaster and
 * swallows any exception. Because it is async void, callers cannot await it.
 */
using System;
using BraviDor.UI.Controls.AMControllers.Synchronization;

namespace BraviDor.UI.Controls.AMContextMenus.Commands{
  public abstract class AMMenuAbstractCommandWithBroadcasting : AMMenuAbstractCommand{
    protected async void Broadcast(){
      SynchronizationBroadcaster broadcaster = new SynchronizationBroadcaster();
      try{
        await broadcaster.BroadcastGeneralUpdate();
      }
      catch{

      }
    }
  }
}
