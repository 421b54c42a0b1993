/*
 * Launches Windows PowerShell as a separate process that imports the admin module, passing it the
 * current environment id, and then runs a command line against a list of object ids. The module is
 * looked up beside the running executable first, then under the environment's bin folder. The
 * process is started without waiting for it to finish.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Linq;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus{
  public class AMScriptExcecutionCommand : Commands.AMMenuAbstractCommand{
    private readonly CommandParameters parameters;

    public AMScriptExcecutionCommand( CommandParameters parameters ){
      this.parameters = parameters;
    }

    public override async System.Threading.Tasks.Task Execute(){
      // Directory of the running executable; Execute does nothing when there is none.
      string amDirectory = new FileInfo( Process.GetCurrentProcess().MainModule.FileName ).DirectoryName;
      if( amDirectory != null ){

        string environment = UIDataController.Controller.Environment.Id.ToString();

        string amModulePath = Path.Combine( amDirectory, @"modules\admin\BraviDor.psm1" );
        if( !File.Exists( amModulePath ) ){
          amModulePath = Path.Combine( UIDataController.Controller.Environment.Path, @"bin\modules\admin\BraviDor.psm1" );
        }

        // Argument must hold at least one element, because element 0 decides the form. A
        // List<Guid> in that slot is expanded into the id list, and no process starts when that
        // list is empty.
        if( parameters.Argument[0] is System.Collections.Generic.List<Guid> ids){
          // Quotes each id and joins them with commas; for example, two ids give 'id1','id2' once
          // the trailing comma is trimmed.
          string idsString = ids.Aggregate( "", ( current, arg ) => current + ( "'"+ arg + "'," ) );
          idsString = idsString.TrimEnd( ',' );
          if( ids.Count > 0 ){
            Process.Start( Environment.ExpandEnvironmentVariables(
                  @"%windir%\system32\windowspowershell\v1.0\powershell.exe" ),
                string.Format(
                  "{0} -command \"" +
                  "Import-Module '{1}'" +
                  "-ArgumentList \"{2}\"; " +
                  "{3} -objectids @({4})\"",
                  parameters.PSArguments,
                  amModulePath,
                  environment,
                  parameters.CommandLine, idsString ) );
          }
        }
        else{
          // Each argument is quoted, with embedded single quotes doubled for PowerShell, and null
          // becomes ''. For example, {"it's", 5} yields 'it''s','5'.
          string argid = parameters.Argument.Aggregate( "", ( current, arg ) => current + ( "'" + ( arg != null ? arg.ToString().Replace( "'", "''" ) : null ) + "'," ) );
          argid = argid.TrimEnd( ',' );

          Process.Start( Environment.ExpandEnvironmentVariables(
                @"%windir%\system32\windowspowershell\v1.0\powershell.exe" ),
              string.Format(
                "{0} -command \" " +
                "Import-Module '{1}'" +
                "-ArgumentList \"{2}\" ; " +
                "{3} -objectids @({4})\"",
                parameters.PSArguments,
                amModulePath,
                environment,
                parameters.CommandLine, argid ) );
        }
      }
    }

    public override void UnExecute(){
      throw new System.NotSupportedException();
    }
  }
}
