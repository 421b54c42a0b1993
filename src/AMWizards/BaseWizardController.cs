using System.ComponentModel;
using System.Windows.Forms;

namespace BraviDor.UI.Controls.AMWizards
{
    /// <summary>
    /// Abstract class used as base for each wizard controller.
    /// </summary>
    /// <see cref="IWizardCallBackHandler"/>
    public abstract class BaseWizardController : IWizardController, IWizardCallBackHandler
    {
        protected IWizardView WizardView;

        #region Implementation of IWizardController
        
        protected AMWizardPageTracker.IWizardPageTracker WizardPageTracker;
        
        public abstract void ShowWizard();

        public DialogResult DialogResult { get; set; }

        public IWin32Window WizardParentWindow { get; set; }

        /// <summary>
        /// Handles all callers which are requesting re-rendering of the UI.
        /// </summary>
        /// <param name="callerPage">Caller of this method which is requesting UI update.</param>
        public virtual void HandleCallback(IWizardPage callerPage)
        {
            // While the page is busy, its ValidationMessage is shown as the loading text and
            // navigation is disabled.
            if (callerPage.IsBusy)
            {
                ShowLoadingLabel(callerPage.ValidationMessage);
            }
            else
            {
                // Clearing busy always re-enables navigation, whatever the page's validity.
                this.WizardView.IsLoading = false;
                this.WizardView.EnableNavigation(true);
            }
        }
        
        public abstract void OnMoveNext();
        public abstract void OnMoveBack();

        /// <summary>
        /// Default implementation which will display loading label with the input message.
        /// </summary>
        /// <param name="message"></param>
        protected virtual void ShowLoadingLabel(string message)
        {
            this.WizardView.IsLoading = true;
            this.WizardView.LoadingLabelText = message;
            this.WizardView.EnableNavigation(false);

            // Pumps the message queue so the loading label paints before the long work on the UI
            // thread continues.
            Application.DoEvents();
        }
        public virtual void OnFinish()
        {
        }

        /// <summary>
        /// Default implementation, does nothing.
        /// </summary>
        /// <param name="e"></param>
        public virtual void OnClosing(CancelEventArgs e)
        {
        }

        /// <summary>
        /// Default implementation , closes wizard view
        /// </summary>
        public virtual void OnCancel()
        {
            this.WizardView.Close();
        }

        #endregion
    }
}
