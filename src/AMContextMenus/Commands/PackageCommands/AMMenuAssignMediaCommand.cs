/*
 * Links a package to a media revision chosen in a browser dialog, or clears that link, and saves
 * the package through the menu data controller. Execute first lets the caller save or cancel
 * pending edits. It then looks the package up by id in the current environment and edits that
 * instance. ImportAndAssignMedia sets a given media id and revision directly, with no dialog,
 * refresh or broadcast.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data.Types;
using BraviDor.Data;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.PackageCommands
{
    public class AMMenuAssignMediaCommand : AMMenuAbstractCommandWithBroadcasting 
    {
        private readonly Guid _packageId;
        private readonly AMDelegates.AskSaveOrCancel _askSave;
        private readonly AMDelegates.Refresh _refresh;

        public AMMenuAssignMediaCommand(Guid packageId, AMDelegates.AskSaveOrCancel askSave, AMDelegates.Refresh refresh)
        {
            _packageId = packageId;
            _askSave = askSave;
            _refresh = refresh;
        }

        public override async Task Execute()
        {
            // A null delegate skips the prompt; only Cancel stops the command, and any other
            // answer continues.
            if (_askSave != null && _askSave() == DialogResult.Cancel)
            { 
                return;
            }

            var package = UIDataController.Controller.Environment.Packages.FirstOrDefault(p => p.Id == _packageId);
            if (package == null)
            {
                return;
            }

            try
            {
                // The dialog opens with the package's current revision selected.
                var browserDialog = new MediaBrowserDialog { SelectedMediaRevision = package.MediaRevision };
                browserDialog.ShowDialog();
                // OK assigns the chosen revision and No clears it. Any other result changes
                // nothing, but the broadcast still runs.
                if (browserDialog.DialogResult == DialogResult.OK)
                {                    
                    package.MediaRevision = browserDialog.SelectedMediaRevision;           
                    AMMenuController.DataController.EditPackage(package);
                    // _refresh is awaited without a null check, unlike _askSave, so the
                    // constructor must receive one.
                    await _refresh();
                }                
                else if (browserDialog.DialogResult == DialogResult.No)
                {
                    package.MediaRevision = null;
                    AMMenuController.DataController.EditPackage(package);
                    await _refresh();
                }
               
                Broadcast();
            }
            catch (Exception dbException)
            {
                // An exception from the dialog, the save or the refresh is shown to the user
                // rather than rethrown, and the broadcast is skipped.
                AMMessageBox.ShowErrorMessage(dbException.Message);
            }
        }

        public void ImportAndAssignMedia(Guid mediaId, int revision)
        {
            var package = UIDataController.Controller.Environment.Packages.FirstOrDefault(p => p.Id == _packageId);
            if (package == null)
            {
                return;
            }

            try
            {
                // The package is changed in place before saving, so its MediaRevision stays
                // changed in memory even if EditPackage throws.
                var newMediaRevision = new MediaRevision(mediaId, revision);            
                package.MediaRevision = newMediaRevision;

                AMMenuController.DataController.EditPackage(package);
            }
            catch (Exception dbException)
            {
                AMMessageBox.ShowErrorMessage(dbException.Message);
            }
        }

        public override void UnExecute()
        {
            throw new NotImplementedException();
        }
    }
}
