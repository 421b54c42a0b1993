namespace BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;

using System.ComponentModel;
using System.Collections.Generic;
using System;
using BraviDor.Data;
using Views;
using Views.Import;
using BraviDor.UI.Controls.AMWizards.AMWizardPageTracker;

/// <summary>
/// The controller used for the Blueprint Import Wizard
/// </summary>
public class BlueprintImportWizardController : BaseBlueprintWizardController, IBlueprintImportCallbackHandler
{
    private readonly AssignComputersPage _assignedComputersPage;
    private readonly ComputerConnectivityPage _computerConnectivityPage;
    private bool _deployBlueprint;

    /// <summary>
    /// Returns a <see cref="List{T}"/> of <see cref="Computer"/> objects that will be added to the database after the blueprint is imported.
    /// </summary>
    public List<Computer> AddedComputers { get; private set; }

    /// <summary>
    /// Returns a <see cref="List{T}"/> of <see cref="Guid"/> objects that will be removed from the database after the blueprint is imported.
    /// </summary>
    public List<Guid> RemovedComputers { get; private set; }

    /// <summary>
    /// Returns or assigns a <see cref="bool"/> that will control if a blueprint should be deployed after import in the final stage.
    /// </summary>
    public bool DeployBlueprint
    {
        // The setter also changes the connectivity page, so this property should be changed
        // through its setter rather than through the field.
        get => _deployBlueprint;

        set
        {
            _deployBlueprint = value;
            // The connectivity page is shown only when the blueprint is to be deployed. Navigation
            // skips pages flagged this way.
            _computerConnectivityPage.ShouldBeSkipped = !value;
        }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public BlueprintImportWizardController()
    {
        WizardView = new WizardView(this);
        WizardPageTracker = new WizardPageTracker(this.WizardView) { HideNavigationButtonsOnLastPage = true };
        ConfirmationOfClosingMessage = WizardMessages.BpImportWizardController_ClosingConfirmationMessage;
        this.WizardView.Text = WizardMessages.BpImportWizardController_WizardViewText;
        
        AddedComputers = new List<Computer>();
        RemovedComputers = new List<Guid>();

        // These two pages are kept in fields so the controller can reset one of them and toggle
        // skipping on the other later.
        _assignedComputersPage = new AssignComputersPage(this) { NameInList = WizardMessages.BpImportWizardController_AssignComputersPage };
        _computerConnectivityPage = new ComputerConnectivityPage(this) { NameInList = WizardMessages.BpImportWizardController_ComputerConnectivityPage };

        WizardPageTracker.Add(new SelectBlueprintFilePage(this) { NameInList = WizardMessages.BpImportWizardController_SelectBlueprintFilePage });
        WizardPageTracker.Add(new BlueprintFileInfoPage(this) { NameInList = WizardMessages.BpImportWizardController_BlueprintFileInfoPage });
        WizardPageTracker.Add(new ArchiveContentsPage(this) { NameInList = WizardMessages.BpImportWizardController_ArchiveContentsPage });
        WizardPageTracker.Add(new Views.Import.AssignMedia.Page(this) { NameInList = WizardMessages.BpImportWizardController_ImportAssignMediaPage });
        WizardPageTracker.Add(_assignedComputersPage);
        WizardPageTracker.Add(new VariableValuesPage(this) { NameInList = WizardMessages.BpImportWizardController_VariableValuesPage });
        WizardPageTracker.Add(new ReviewPage(this) { NameInList = WizardMessages.BpImportWizardController_ReviewPage });
        WizardPageTracker.Add(_computerConnectivityPage);
        WizardPageTracker.Add(new BlueprintProgressPage(this.WizardView, this) { NameInList = WizardMessages.BpImportWizardController_BlueprintProgressPage });
        WizardPageTracker.Add(
            new FinishedPage(this)
            {
                NameInList = WizardMessages.BpImportWizardController_FinishedPage,
                OpenLocationButtonVisible = false,
                SucceededLabelText = WizardMessages.BpImportWizardController_SucceededLabelText
            });

        // This must run after the connectivity page is created, or the setter would dereference
        // null. It starts with deployment on, so the page is not skipped.
        DeployBlueprint = true;

        WizardPageTracker.LoadWizardPages();

        WizardView.IsLoading = false;
    }

    /// <summary>
    /// Used to remove all <see cref="Computer"/> objects from the <see cref="Computer"/> collection used in <see cref="AssignComputersPage"/>.
    /// </summary>
    public void ResetAssignedComputers()
    {
        _assignedComputersPage.ResetData();
    }

    /// <inheritdoc />
    public override void OnClosing(CancelEventArgs e)
    {
        // When the prompt is shown, any answer but Yes keeps the window open.
        ShowConfirmationOfClosing();
        e.Cancel = ShowConfirmationOnClose && DialogResult != DialogResult.OK;
    }
}
