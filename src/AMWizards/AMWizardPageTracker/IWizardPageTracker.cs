/*
 * Contract for stepping through wizard pages. Pages are added or loaded, the first is displayed,
 * then moves go back or forward with CurrentPage tracked, and a jump to an error page is
 * available.
 */
namespace BraviDor.UI.Controls.AMWizards.AMWizardPageTracker
{
    public interface IWizardPageTracker
    {
        IWizardPage CurrentPage { get; }
        void Add(IWizardPage page);
        void LoadWizardPages();
        void DisplayFirstPage();
        IWizardPage MovePagePrevious();
        IWizardPage MovePageNext();

        void DisplayWizardPage(IWizardPage wizardPage);
        void MoveToErrorPage();

        bool HideNavigationButtonsOnLastPage { get; set; }
    }
}
