/*
 * Deletes every .xml file in the errors folder kept for each selected computer under the central
 * path, after one Yes/No confirmation. It then calls the supplied refresh delegate once, and only
 * if at least one file was removed. Ids with no matching computer in the environment, and
 * computers without an errors folder, are skipped without a message. The _needRefresh flag carries
 * the result of the deletion loop to ResolveRefresh, so the refresh runs once per command rather
 * than once per file.
 */
using BraviDor.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.UI.Data;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMDialogs;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard
{
    public class AMMenuClearAllErrorsDashboardCommand : AMMenuAbstractCommand
    {
        private readonly List<Guid> _ids;
        private readonly AMDelegates.Refresh _refresh;
        /// <summary>
        /// Set by the deletion loop and cleared by ResolveRefresh before the delegate is invoked,
        /// so a later Execute on the same instance that deletes nothing does not refresh again.
        /// </summary>
        private bool _needRefresh;

        public AMMenuClearAllErrorsDashboardCommand(List<Guid> ids,AMDelegates.Refresh refresh)
        {
            _ids = ids;
            _refresh = refresh;
            _needRefresh = false;
        }

        public override async Task Execute()
        {
            if (AMMessageBox.ShowConfirmationMessage("Are you sure you want to clear all error files?", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                foreach (var id in _ids)
                {
                    var computer = UIDataController.Controller.Environment.Computers.FirstOrDefault(c => c.Id == id);
                    if (computer != null)
                    {
                        // The folder sits under the central path, then the environment id,
                        // monitoring, systems, the computer id and errors, with both ids in their
                        // Guid string form.
                        string errorFolderPath = Path.Combine(UIDataController.Controller.Manager.GetCentralPath(),
                                       UIDataController.Controller.Environment.Id.ToString(),
                                       "monitoring", "systems", computer.Id.ToString(), "errors");

                        if (Directory.Exists(errorFolderPath))
                        {
                            DirectoryInfo dir = new DirectoryInfo(errorFolderPath);

                            // Only top-level *.xml files are removed; subfolders and other file
                            // types stay. A Delete that throws leaves Execute before
                            // ResolveRefresh, so files already deleted are not followed by a
                            // refresh.
                            foreach (FileInfo fileInfo in dir.GetFiles("*.xml"))
                            {
                                fileInfo.Delete();
                                _needRefresh = true;
                            }
                        }
                    }
                }
                ResolveRefresh();
            }
        }

        private void ResolveRefresh()
        {
            if (_needRefresh)
            {
                _needRefresh = false;
                _refresh.Invoke();
            }
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
