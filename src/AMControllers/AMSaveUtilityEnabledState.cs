/*
 * Save state that walks a control tree to save, revert or detect edits. Controls implementing
 * ICustomControl are leaves whose own children are not visited, and every other control is
 * searched recursively. The prompts check for edits first, ask the user, then save after a licence
 * check or revert, and disable the save and revert buttons afterwards. Each walk copies Controls
 * with ToList before iterating, so a control list changed by Save or Revert does not disturb the
 * loop.
 */
using System.Windows.Forms;
using System.Linq;
using BraviDor.Licensing.AMLicenseReader.Exceptions;
using BraviDor.UI.Controls.AMControllers.AMControllerInterfaces;
using BraviDor.UI.Data;
using Telerik.WinControls;

namespace BraviDor.UI.Controls.AMControllers
{
    public class AMSaveUtilityEnabledState : IAMSaveUtilityState
    {
        public void SaveChanges(Control contentControl)
        {
            contentControl.Controls.Cast<Control>().ToList().ForEach(c =>
            {
                if (c is ICustomControl)
                {
                    var cc = c as ICustomControl;
                    if (cc.IsChanged)
                    {
                        cc.Save();
                    }
                }
                else if (c is Control)
                {
                    SaveChanges(c as Control);
                }
            });
        }

        /// <summary>
        /// The loop visits all children, but once result is true the || skips further recursion.
        /// For a panel holding an unchanged custom control and a group box with a changed one, the
        /// result is true.
        /// </summary>
        private bool CheckChanges(Control contentControl)
        {
            var result = false;
            contentControl.Controls.Cast<Control>().ToList().ForEach(c =>
            {
                if (c is ICustomControl)
                {
                    var cc = c as ICustomControl;
                    if (cc.IsChanged)
                    {
                        result = true;
                    }
                }
                else if (c is Control)
                {
                    result = result || CheckChanges(c as Control);
                }
            });
            return result;
        }

        public void RevertChanges(Control contentControl)
        {
            contentControl.Controls.Cast<Control>().ToList().ForEach(c =>
            {
                if (c is ICustomControl)
                {
                    var cc = c as ICustomControl;
                    if (cc.IsChanged)
                    {
                        cc.Revert();
                    }
                }
                else if (c is Control)
                {
                    RevertChanges(c as Control);
                }
            });
        }

        public void AskSave(Control contentControl, IWin32Window window)
        {
            // Nothing is asked or touched when no custom control reports a change.
            if (CheckChanges(contentControl))
            {
                if (RadMessageBox.Show(window, "Do you want to save changes?", "Save?", MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
                {
                    try
                    {
                        AMSaveUtility.Utility.CheckLicense();

                        SaveChanges(contentControl);
                    }
                    catch (AmLicenseException e)
                    {
                        AMMessageBox.ShowErrorMessage(e.Message);
                        RevertChanges(contentControl);
                    }
                    finally
                    {
                        AMMenuController.Controller.SetSaveRevertButtonsEnabled(false);
                    }
                }
                else
                {
                    RevertChanges(contentControl);
                    AMMenuController.Controller.SetSaveRevertButtonsEnabled(false);
                }
            }
        }

        public DialogResult AskSaveOrCancel(Control contentControl, IWin32Window window)
        {
            // Returns None when there are no changes, so callers can tell "nothing to save" apart
            // from a user answer.
            var result = DialogResult.None;
            if (CheckChanges(contentControl))
            {
                result = RadMessageBox.Show(window, "Do you want to save changes?", "Save?", MessageBoxButtons.YesNoCancel, RadMessageIcon.Question);
                if (result == DialogResult.Yes)
                {
                    try
                    {
                        AMSaveUtility.Utility.CheckLicense();

                        SaveChanges(contentControl);
                        AMMenuController.Controller.SetSaveRevertButtonsEnabled(false);
                    }
                    catch (AmLicenseException e)
                    {
                        result = DialogResult.Cancel;
                        AMMessageBox.ShowErrorMessage(e.Message);
                    }
                }
                else if (result == DialogResult.No)
                {
                    RevertChanges(contentControl);
                    AMMenuController.Controller.SetSaveRevertButtonsEnabled(false);
                }
            }
            return result;
        }

        public override string ToString()
        {
            return "Enabled";
        }
    }
}
