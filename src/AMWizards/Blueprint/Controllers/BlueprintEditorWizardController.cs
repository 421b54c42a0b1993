namespace BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;

using System.Windows.Forms;
using Views;
using Views.Editor;

/// <summary>
/// The controller used for the blueprint editor Wizard.
/// </summary>
public class BlueprintEditorWizardController : BlueprintExportWizardController
{
    /// <summary>
    /// The field initializer runs before the base export constructor, so the title is already set
    /// when SetUpWizardView calls GetWizardTitle.
    /// </summary>
    private readonly string _wizardTitle = WizardMessages.BpEditorWizardController_WizardTitle;
    
    /// <summary>
    /// Constructor
    /// </summary>
    public BlueprintEditorWizardController()
    {
        
    }

    /// <summary>
    /// Returns the <see cref="IWizardPage"/> to display as the Metadata page of the wizard
    /// </summary>
    /// <returns>Returns the <see cref="IWizardPage"/> to display as the Metadata page of the wizard</returns>
    protected override IWizardPage GetMetadataPage()
    {
        // This is called from the base constructor while the derived constructor has not run yet,
        // so the override must not rely on state set in that constructor.
        return new MetadataPage(this)
               {
                   NameInList = WizardMessages.BpEditorWizardController_MetadataPage
               };
    }

    /// <summary>
    /// Returns the <see cref="IWizardPage"/> to display as the Collection Selection page of the wizard
    /// </summary>
    /// <returns>Returns the <see cref="IWizardPage"/> to display as the Collection Selection page of the wizard</returns>
    protected override IWizardPage GetCollectionSelectionPage()
    {
        // The editor swaps in its own collection page, but it keeps the same slot in the page
        // order as the export version.
        return new EditSelectedCollectionsPage(this)
               {
                   NameInList = WizardMessages.BpEditorWizardController_EditSelectedCollectionsPage
               };
    }


    /// <summary>
    /// Returns the <see cref="IWizardPage"/> to display as the Package Variable Selection page of the wizard
    /// </summary>
    /// <returns>Returns the <see cref="IWizardPage"/> to display as the Package Variable Selection page of the wizard</returns>
    protected override IWizardPage GetPackageVariableSelectionWizardPage()
    {
        // The list name reuses the export wizard's string. NotifyPageChanged selects list items by
        // matching text, so equal names across pages would select the first match.
        return new EditPackageFilesDirectoryPage(this)
               {
                   NameInList = WizardMessages.BpExportWizardController_BpExportPackageVariableWizardPage
               };
    }

    /// <summary>
    /// Returns the title for the wizard window.
    /// </summary>
    /// <returns>Returns a <see cref="string"/> as the title of the wizard window</returns>
    protected override string GetWizardTitle()
    {
        return _wizardTitle;
    }
}
