namespace BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;

using BraviDor.UI.Controls.AMWizards.AMWizardPageTracker;
using BraviDor.UI.Data.Blueprints;
using System.Windows.Forms;
using BraviDor.UI.Controls.AMWizards.Blueprint.Views;

/// <summary>
/// The base class for the Wizard controllers used for blueprint operations
/// </summary>
public class BaseBlueprintWizardController : BaseWizardController, IBlueprintCallbackHandler
{
    protected IWizardPage ReviewPage;
    
    protected IWizardPage LandingPage;

    /// <summary>
    /// Gets the page from WizardPageTracker that is currently visible for the user.
    /// </summary>
    protected IWizardPage CurrentPage => WizardPageTracker.CurrentPage;

    /// <summary>
    /// A <see cref="string"/> that stores the text that should be displayed as a message to the user when they attempt to close the wizard
    /// </summary>
    protected string ConfirmationOfClosingMessage { get; set; }

    /// <summary>
    /// A <see cref="bool"/> that sets whether the wizard should display a confirmation message to the user if they attempt to close the wizard or not.
    /// </summary>
    public bool ShowConfirmationOnClose { get; set; }

    /// <summary>
    /// Returns or assigns the loaded <see cref="AMBlueprint"/>.
    /// </summary>
    public AMBlueprint Blueprint { get; set; }

    /// <summary>
    /// Returns the runtime path of the blueprint currently being created.
    /// </summary>
    public string FilePath { get; set; }

    /// <summary>
    /// Returns an <see cref="string"/> that stores the current error message. 
    /// </summary>
    public string ErrorMessage { get; set; }

    /// <summary>
    /// Constructor
    /// </summary>
    protected BaseBlueprintWizardController()
    {
        Blueprint = new AMBlueprint();
        ShowConfirmationOnClose = false;
        ConfirmationOfClosingMessage = string.Empty;
    }

    /// <summary>
    /// Opens the Wizard window and loads the first wizard page to be displayed.
    /// </summary>
    public override void ShowWizard()
    {
        // Showing the first page also runs its LoadData, so that page gets its data before the
        // modal dialog appears.
        WizardPageTracker.DisplayFirstPage();
        WizardView.StartPosition = FormStartPosition.CenterParent;

        if (WizardParentWindow != null)
        {
            // ShowDialog blocks until the wizard closes, so the Dispose below runs only after the
            // user has left the wizard.
            WizardView.ShowDialog(WizardParentWindow);
        }
        else
        {
            WizardView.ShowDialog();
        }

        WizardView.Dispose();
    }

    /// <summary>
    /// Handles the event of the user clicking the Next button 
    /// </summary>
    /// <remarks>
    /// Switches the current page with the next page in the <see cref="WizardPageTracker"/> and 
    /// sets the <see cref="WizardView"/>'s description to match the loaded <see cref="IWizardPage"/>'s description.
    /// </remarks>
    public override void OnMoveNext()
    {
        // OnPageLeaving runs before the validity check, so a page can validate or store its input
        // and set PageValid. When it stays false, the wizard remains on the current page.
        CurrentPage.OnPageLeaving();

        if (CurrentPage.PageValid)
        {
            var currentPage = WizardPageTracker.MovePageNext();

            // The tracker has just shown the loading panel, so pending UI messages are pumped here
            // to let it paint before LoadData runs.
            Application.DoEvents();

            // Data is loaded on the page returned by the move. On the last page that is the
            // unchanged current page, so its LoadData runs again.
            currentPage.LoadData();

            WizardView.DescriptionText = CurrentPage.PageDescription;
        }
    }

    /// <summary>
    /// Handles the event of the user clicking the Previous button 
    /// </summary>
    /// <remarks>
    /// Switches the current page with the previous page in the <see cref="WizardPageTracker"/> and 
    /// sets the <see cref="WizardView"/>'s description to match the loaded <see cref="IWizardPage"/>'s description.
    /// </remarks>
    public override void OnMoveBack()
    {
        // Going back does not call LoadData, so the previous page keeps whatever it already held.
        WizardPageTracker.MovePagePrevious();
        WizardView.DescriptionText = CurrentPage.PageDescription;
    }

    /// <summary>
    /// Handles the event of the user clicking the Cancel button 
    /// </summary>
    public override void OnCancel()
    {
        CurrentPage.OnPageClosing();
        
        // While the page reports itself busy, the cancel request is ignored and the wizard stays
        // open.
        if (CurrentPage.IsBusy == false)
        {
            base.OnCancel();
        }
    }

    /// <summary>
    /// Handles the event of the user clicking the Finished button
    /// </summary>
    public override void OnFinish()
    {
        DialogResult = DialogResult.OK;
        WizardView.Close();
    }

    /// <summary>
    /// Stores the error message and moves the wizard to its last page so the error can be shown.
    /// </summary>
    /// <param name="text">The <see cref="string"/> that will be used for the error message displayed by the <see cref="FinishedPage"/></param>
    public virtual void ShowErrorPage(string text)
    {
        ErrorMessage = text;

        // The error is always shown on the last page added to the tracker, so the final page must
        // be able to display ErrorMessage.
        WizardPageTracker.MoveToErrorPage();
    }

    /// <summary>
    /// Sets whether the wizard can close without event or if confirmation is needed
    /// </summary>
    protected void ShowConfirmationOfClosing()
    {
        // With confirmation off, closing always ends with a Cancel result, even after Finish has
        // set OK.
        if (!ShowConfirmationOnClose)
        {
            DialogResult = DialogResult.Cancel;

            return;
        }

        var confirmationResult = AMMessageBox.ShowConfirmationMessage(ConfirmationOfClosingMessage, MessageBoxButtons.YesNo);

        // Only a Yes answer gives OK. No, or closing the message box, leaves Cancel.
        DialogResult = confirmationResult == DialogResult.Yes ? DialogResult.OK : DialogResult.Cancel;
    }   
}
