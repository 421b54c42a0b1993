/*
 * Declares save, revert and save-prompt operations on a content control. The prompts take an owner
 * window, and one returns the chosen DialogResult.
 */
using System.Windows.Forms;

namespace BraviDor.UI.Controls.AMControllers
{
    public interface IAMSaveUtilityState
    {
        void SaveChanges(Control contentControl);
        void RevertChanges(Control contentControl);
        void AskSave(Control contentControl, IWin32Window window);
        System.Windows.Forms.DialogResult AskSaveOrCancel(Control contentControl, IWin32Window window);
    }
}
