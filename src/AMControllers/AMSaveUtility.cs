/*
 * Singleton created on first access that forwards save, revert and ask-to-save calls to a
 * replaceable state object. It passes the window from RegisterWindow as owner of the prompts.
 * Callers switch behaviour by assigning State.
 */
using System.Windows.Forms;
using BraviDor.Licensing.AMLicenseReader.Exceptions;
using BraviDor.UI.Controls.AMControllers.AMControllerInterfaces;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMControllers
{
    public class AMSaveUtility
    {
        public IAMSaveUtilityState State { get; set; } = new AMSaveUtilityDisabledState();

        private AMSaveUtility()
        {
            // The field initializer runs first, so the disabled state is replaced and a new
            // utility starts enabled.
            State = new AMSaveUtilityEnabledState();
        }

        private IWin32Window window;

        public void RegisterWindow(IWin32Window win)
        {
            window = win;
        }

        private static AMSaveUtility instance;

        public static AMSaveUtility Utility => instance ?? (instance = new AMSaveUtility());

        public void SaveChanges(Control contentControl)
        {
            State.SaveChanges(contentControl);
        }

        public void RevertChanges(Control contentControl)
        {
            State.RevertChanges(contentControl);
        }

        public void AskSave(Control contentControl)
        {
            State.AskSave(contentControl, window);
        }

        public DialogResult AskSaveOrCancel(Control contentControl)
        {
            return State.AskSaveOrCancel(contentControl, window);
        }

        public void CheckLicense()
        {
            try
            {
                // An expiring licence is tolerated so saving goes on, while any other exception
                // from the check reaches the caller.
                UIDataController.Controller.Manager.TryGetLicense();
            }
            catch (LicenseExpiringException)
            {
                // do nothing
            }
        }
    }
}
