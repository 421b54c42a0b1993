/*
 * Contracts for a page-based wizard, split into a controller, its pages and its view. Pages report
 * back through IWizardCallBackHandler.HandleCallback, passing themselves as the caller.
 * IWizardController extends that callback with handlers for next, back, finish, closing and
 * cancel. IWizardView exposes the form's buttons, labels and loading panel, plus a page control
 * collection and a Telerik RadListView.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMWizards
{
    public interface IWizardCallBackHandler
    {
        void HandleCallback(IWizardPage callerPage);
    }

    public interface IWizardController : IWizardCallBackHandler
    {
        DialogResult DialogResult { get; set; }
        IWin32Window WizardParentWindow { get; set; }
        void ShowWizard();
        void OnMoveNext();
        void OnMoveBack();
        void OnFinish();
        /// <summary>
        /// Receives CancelEventArgs, so setting e.Cancel to true can keep the wizard open.
        /// </summary>
        void OnClosing(CancelEventArgs e);
        void OnCancel();
    }

    public interface IWizardPage
    {
        UserControl Content { get; }
        System.Guid Id { get; }
        void Show();
        void Hide();
        string NameInList { get; set; }
        string PageDescription { get; set; }
        void LoadData();
        bool IsUtilityPage { get; }
        bool PageValid { get; }
        void Save();
        void Cancel();
        bool IsBusy { get; }
        void OnPageLeaving();
        void OnPageClosing();
        bool ShouldBeSkipped { get; set; }
        string ValidationMessage { get; }
    }

    public interface IWizardView
    {
        Control.ControlCollection WizardPageControlCollection { get; }
        RadListView WizardListView { get; }
        DialogResult ShowDialog();
        DialogResult ShowDialog(IWin32Window parent);
        Control Parent { get; set; }
        /// <summary>
        /// Dispose is declared here, so the view can be released through this interface without a
        /// cast.
        /// </summary>
        void Dispose();
        /// <summary>
        /// Most members from here on are set-only, so the controller pushes text and button state
        /// into the view but cannot read it back through this interface.
        /// </summary>
        string Text { set; }
        Icon Icon { set; }
        void EnableNavigation(bool enable);
        string LoadingLabelText { set; }
        string TitleLabelText { set; }
        string DescriptionText { set; }
        string CancelButtonText { set; }
        string FinishButtonText { set; }
        bool IsLoading { set; }
        bool BottomDescriptionVisible { set; }
        bool ShowPreviousButton { set; }
        bool ShowFinishButton { set; }
        bool ShowNextButton { set; }
        bool ShowCancelButton { set; }
        bool PreviousButtonEnabled { set; }
        bool NextButtoEnabled { set; }
        bool FinishButtonEnabled { set; }
        bool CancelButtonEnabled { set; }
        bool LoadingPanelVisible { set; }
        FormStartPosition StartPosition { set; }
        void Close();
    }
}
