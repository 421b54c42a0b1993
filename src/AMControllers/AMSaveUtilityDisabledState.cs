/*
 * Save state that ignores saves, reverts and prompts, and AskSaveOrCancel answers No so callers
 * carry on as if the user declined to save.
 */
using System.Windows.Forms;
using BraviDor.UI.Controls.AMControllers.AMControllerInterfaces;

namespace BraviDor.UI.Controls.AMControllers
{
    public class AMSaveUtilityDisabledState:IAMSaveUtilityState
    {
        public void SaveChanges(Control contentControl)
        {
            // Do not do anything
        }

        public void RevertChanges(Control contentControl)
        {
            // Do not do anything
        }

        public void AskSave(Control contentControl, IWin32Window window)
        {
            // Do not do anything
        }

        public DialogResult AskSaveOrCancel(Control contentControl, IWin32Window window)
        {
            return DialogResult.No;
        }

        public override string ToString()
        {
            return "Disabled";
        }
    }
}
