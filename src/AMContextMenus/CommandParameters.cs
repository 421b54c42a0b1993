/*
 * Holds the command line, extra PowerShell switches and object arguments for a script command.
 */
namespace BraviDor.UI.Controls.AMContextMenus{
  public class CommandParameters{
    public string CommandLine { get; set; }

    public string PSArguments { get; set; }

    public object[] Argument { get; set; }
  }
}
