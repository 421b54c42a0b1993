/*
 * Lets the user choose which collections to export and whether to export media. The checkbox is
 * data-bound to the blueprint's ExportMedia property, so toggling it updates the blueprint
 * directly. When the page is left in a valid state, the blueprint's collections are replaced with
 * the tree's current selection. The page is valid only when at least one collection is selected.
 */
using System.Collections.Generic;
using System.Linq;
using BraviDor.Data;
using BraviDor.Data.Validation;
using BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;
using BraviDor.UI.Data.Blueprints;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views
{
    public partial class BpExportSelectCollectionsWizardPage : BaseBlueprintWizardPage
    {
        public List<Collection> SelectedCollections => collectionSelectionTreeView.SelectedCollections;

        private BpExportSelectCollectionsWizardPage()
        {
            InitializeComponent();
            SetUpVisualElements();
        }

        private void SetUpVisualElements()
        {
            checkBoxMedia.Text = WizardMessages.BpExportSelectCollectionsPage_CheckBoxMediaText;
        }

        public BpExportSelectCollectionsWizardPage(IBlueprintCallbackHandler callback) : this()
        {   
            CallBackHandler = callback;
        }

        public override void LoadData()
        {
            base.LoadData();

            // The property name comes from an expression rather than a string literal, so the
            // binding still names the property correctly if it is renamed.
            checkBoxMedia.DataBindings.Add("IsChecked", ActiveBlueprint,
                ObjectUtils.GetPropertyName(() => ActiveBlueprint.ExportMedia));

            PageDescription = WizardMessages.BpExportSelectCollectionsPage_PageDescription;

        }

        public override void OnPageLeaving()
        {
            base.OnPageLeaving();
            // An invalid page leaves the blueprint's collections untouched.
            if (PageValid)
            {
                SetSelectedCollections(SelectedCollections);
            }
        }

        /// <summary>
        /// Clears before updating, so a null list leaves the blueprint with no collections; virtual
        /// so derived pages can change how the selection is stored.
        /// </summary>
        protected virtual void SetSelectedCollections(List<Collection> collections)
        {
            ActiveBlueprint.Collections.Clear();
            if (collections != null)
                ActiveBlueprint.UpdateCollections(collections);
        }

        protected override ValidationResult ValidatePage()
        {
            // An empty selection fails with the validation message.
            if (SelectedCollections.Any())
            {
                return new ValidationResult(true);
            }

            return new ValidationResult(WizardMessages.BpExportSelectCollectionsPage_SelectedCollectionsValidation);
        }
    }
}
