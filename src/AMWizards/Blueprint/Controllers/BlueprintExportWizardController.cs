namespace BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;

using BraviDor.UI.Controls.AMWizards.Blueprint.Views;
using BraviDor.UI.Controls.AMWizards.AMWizardPageTracker;

/// <summary>
/// The controller used for the blueprint exporting Wizard.
/// </summary>
public class BlueprintExportWizardController : BaseBlueprintWizardController
{
    /// <summary>
    /// Constructor
    /// </summary>
    public BlueprintExportWizardController()
    {
        // SetUpWizardView calls virtual methods from the constructor. Subclass overrides therefore
        // run before the subclass constructor body.
        SetUpWizardView();
    }

    /// <summary>
    /// Creates the <see cref="WizardView"/>, <see cref="WizardPageTracker"/>, sets the wizard title and adds the <see cref="IWizardPage"/> objects to the <see cref="WizardPageTracker"/>
    /// before loading them.
    /// </summary>
    private void SetUpWizardView()
    {
        this.WizardView = new WizardView(this);
        // With this flag set, the final page hides Back and Next and disables Cancel.
        WizardPageTracker = new WizardPageTracker(this.WizardView) { HideNavigationButtonsOnLastPage = true };
        this.WizardView.Text = GetWizardTitle();

        // The order of the Add calls sets the page numbers, starting at 1, and so the navigation
        // order. FinishedPage must stay last because errors are sent to it.
        IWizardPage metadataPage = GetMetadataPage();
        IWizardPage selectCollectionsPage = GetCollectionSelectionPage();
        BpExportCollectionOrderWizardPage collectionOrderPage = new BpExportCollectionOrderWizardPage(this) { NameInList = WizardMessages.BpExportWizardController_BpExportCollectionOrderWizardPage };
        IWizardPage packageVariableWizardPage = GetPackageVariableSelectionWizardPage();
        BpExportVariableValueLinkWizardPage variableValueLinkWizardPage = new BpExportVariableValueLinkWizardPage(this) { NameInList = WizardMessages.BpExportWizardController_BpExportVariableValueLinkWizardPage };
        BpExportReviewWizardPage reviewPage = new BpExportReviewWizardPage(this) { NameInList = WizardMessages.BpExportWizardController_BpExportReviewWizardPage };
        BpExportProgressWizardPage progressPage = new BpExportProgressWizardPage(this) { NameInList = WizardMessages.BpExportWizardController_BpExportProgressWizardPage };

        FinishedPage finishedPage = new FinishedPage(this) { NameInList = WizardMessages.BpExportWizardController_FinishedPage };

        WizardPageTracker.Add(metadataPage);
        WizardPageTracker.Add(selectCollectionsPage);
        WizardPageTracker.Add(collectionOrderPage);
        WizardPageTracker.Add(packageVariableWizardPage);
        WizardPageTracker.Add(variableValueLinkWizardPage);
        WizardPageTracker.Add(reviewPage);
        WizardPageTracker.Add(progressPage);
        WizardPageTracker.Add(finishedPage);

        // LoadWizardPages must come after every Add, because it fixes the first and last pages
        // from the keys that exist at that point.
        WizardPageTracker.LoadWizardPages();

        // IsLoading is cleared only once all pages are built and loaded.
        WizardView.IsLoading = false;
    }

    /// <summary>
    /// Returns the title for the wizard window.
    /// </summary>
    /// <returns>Returns a <see cref="string"/> as the title of the wizard window</returns>
    protected virtual string GetWizardTitle()
    {
        return WizardMessages.BpExportWizardController_GetWizardTitle;
    }

    /// <summary>
    /// Returns the <see cref="IWizardPage"/> to display as the Metadata page of the wizard
    /// </summary>
    /// <returns>Returns the <see cref="IWizardPage"/> to display as the Metadata page of the wizard</returns>
    protected virtual IWizardPage GetMetadataPage()
    {
        return new BpExportMetadataWizardPage(this)
               {
                   NameInList = WizardMessages.BpExportWizardController_BpExportMetadataWizardPage
               };
    }

    /// <summary>
    /// Returns the <see cref="IWizardPage"/> to display as the Collection Selection page of the wizard
    /// </summary>
    /// <returns>Returns the <see cref="IWizardPage"/> to display as the Collection Selection page of the wizard</returns>
    protected virtual IWizardPage GetCollectionSelectionPage()
    {
        return new BpExportSelectCollectionsWizardPage(this)
               {
                   NameInList = WizardMessages.BpExportWizardController_BpExportSelectCollectionsWizardPage
               };
    }

    /// <summary>
    /// Returns the <see cref="IWizardPage"/> to display as the Package Variable Selection page of the wizard
    /// </summary>
    /// <returns>Returns the <see cref="IWizardPage"/> to display as the Package Variable Selection page of the wizard</returns>
    protected virtual IWizardPage GetPackageVariableSelectionWizardPage()
    {
        return new BpExportPackageVariableWizardPage(this)
               {
                   NameInList = WizardMessages.BpExportWizardController_BpExportPackageVariableWizardPage
               };
    }
}
