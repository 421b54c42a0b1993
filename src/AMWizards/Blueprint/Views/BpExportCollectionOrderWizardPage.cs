using System.Collections.Generic;
using BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;
using BraviDor.UI.Data.Blueprints;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views
{
    /// <summary>
    /// BpExportCollectionOrderWizardPage contains a drag and drop list 
    /// so that the user can specify which collections should be dropped first and so on.
    /// </summary>
    public partial class BpExportCollectionOrderWizardPage : BaseBlueprintWizardPage
    {
        /// <summary>
        /// Hides the constructor from outside use
        /// All calls to this class should be done through the other constructor
        /// </summary>
        private BpExportCollectionOrderWizardPage()
        {
            // The designer controls must exist before SetUpVisualElements sets their text.
            InitializeComponent();
            SetUpVisualElements();
        }

        private void SetUpVisualElements()
        {
            topLabel.Text = WizardMessages.BpViewsBpExportCollectionOrderPage_TopLabel;//"Assign order:";
        }

        /// <summary>
        /// Call the other constructor with the given IBlueprintCallbackHandler as callback
        /// </summary>
        /// <param name="callback">The IBlueprintCallbackHandler</param>
        public BpExportCollectionOrderWizardPage(IBlueprintCallbackHandler callback)
            : this()
        {
            // This must be set before LoadData runs, because ActiveBlueprint throws without a
            // handler.
            CallBackHandler = callback;
        }

        #region Overrides of BaseWizardPage
        public override void LoadData()
        {
            PageDescription = WizardMessages.BpViewsBpExportCollectionOrderPage_PageDescription;
            // The list gets the blueprint's collections in the order they are returned, and the
            // user reorders them by dragging.
            List<UiCollection> collections = ActiveBlueprint.GetCollections();

            draggableList1.SetData(collections);
        }

        /// <summary>
        /// Validates the page when leaving it
        /// </summary>
        public override void OnPageLeaving()
        {
            // ValidatePage is not overridden here, so the base check always passes and no warning
            // is shown.
            base.OnPageLeaving();

        }
        #endregion

        
    }
}
