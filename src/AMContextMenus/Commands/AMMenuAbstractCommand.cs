/*
 * Base contract for context-menu commands: an awaitable Execute and an undo step.
 */
using System.Threading.Tasks;

namespace BraviDor.UI.Controls.AMContextMenus.Commands{
  public abstract class AMMenuAbstractCommand{
    public abstract Task Execute();
    public abstract void UnExecute();
  }
}
