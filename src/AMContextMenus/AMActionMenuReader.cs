/*
 * Builds context-menu commands from an external XML action list. The manager reads the document
 * stored for a location key, and each child element of its "Actions" root becomes a menu command
 * that runs a script with the caller's parameters. The event-map variant only changes the key. Any
 * failure while reading or building is shown in an error box instead of propagating, and the list
 * is still returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using BraviDor.UI.Controls.AMContextMenus.Commands;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus
{
    public class AMActionMenuReader
    {
        public static IList<AMMenuCommandView> ReadEventMapSpecificAMCommands(string location, Guid eventMapId, params object[] parameters)
        {
            // The key is the location and the event map id joined by a hyphen, so location "Node"
            // becomes "Node-" followed by the GUID text.
            return ReadAMCommands($"{location}-{eventMapId}", parameters);
        }

        public static IList<AMMenuCommandView> ReadAMCommands(string location, params object[] parameters)
        {
            var commands = new List<AMMenuCommandView>();

            try
            {
                var doc = UIDataController.Controller.Manager.ReadExternalActions(location);

                // A missing document or a root with any other name yields an empty list.
                if (doc?.Root != null && doc.Root.Name == "Actions")
                {
                    // Every direct child becomes a command whatever its element name.
                    commands.AddRange(doc.Root.Elements().Select(element => CreateCommandView(element, parameters, location)));
                }
            }
            catch (Exception e)
            {
                AMMessageBox.ShowErrorMessage($"Error occured while reading external actions.\n{e.Message}");
            }

            return commands;
        }

        private static AMMenuCommandView CreateCommandView(XElement xElement, object[] parameters, string location)
        {
            // Script and Name are required; a missing one throws on .Value, which the caller's
            // catch reports. Script and icon files are resolved relative to the location.
            var scriptPath = UIDataController.Controller.Manager.GetExternalActionPath(location, xElement.Element("Script")!.Value);
            var scriptName = xElement.Element("Name")!.Value;
            var arguments = "";
            System.Drawing.Image? icon = null;

            // PowerShellArguments is optional and defaults to an empty string.
            var arg = xElement.Element("PowerShellArguments");
            if (arg != null)
            {
                arguments = arg.Value;
            }

            arg = xElement.Element("Icon");
            if (arg != null)
            {
                // The icon is loaded from disk, so a bad path throws and is reported by the
                // caller.
                icon = System.Drawing.Image.FromFile(UIDataController.Controller.Manager.GetExternalActionPath(location, arg.Value));
            }

            return new AMMenuCommandView(new AMScriptExcecutionCommand(
                new CommandParameters
                {
                    CommandLine = scriptPath,
                    PSArguments = arguments,
                    Argument = parameters
                }),
                scriptName,
                icon, 
                "Custom scripts");
        }
    }
}
