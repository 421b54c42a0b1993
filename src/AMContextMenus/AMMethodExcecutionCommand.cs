/*
 * Calls a stored delegate's method through reflection, on the given target object and with the
 * given argument array. The call runs synchronously, so the returned task is already complete, and
 * undo is not supported.
 */
using System;
using System.Threading.Tasks;

namespace BraviDor.UI.Controls.AMContextMenus{
  public class AMMethodExcecutionCommand : Commands.AMMenuAbstractCommand{
    private readonly Delegate method;
    private readonly object obj;
    private readonly object[] parameters;

    public AMMethodExcecutionCommand( Delegate method, object obj, object[] parameters ){
      this.method = method;
      this.obj = obj;
      this.parameters = parameters;
    }

    public override async Task Execute(){
      method.Method.Invoke( obj, parameters );
    }

    public override void UnExecute(){
      throw new NotSupportedException();
    }
  }
}
