/*
 * Builds the wizard for moving a layer between environments: the layer is wrapped in a track
 * object for the current environment, a contents page and a layer package settings page are
 * created from it, and those pages plus the review page are registered in order and loaded. A
 * landing page is added in front only when no destination is given.
 */
using System;
using BraviDor.Data.Types;
using BraviDor.UI.Common.AMWizard;
using BraviDor.UI.Common.Entities;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMWizards.AMWizardPageTracker;
using BraviDor.UI.Controls.AMWizards.DtapWizViews;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Entities;
using Environment = BraviDor.Data.Environment;

namespace BraviDor.UI.Controls.AMWizards.DtapWizControllers
{
    public class LayerDtapWizardController : BaseDtapWizardController
    {
        #region Fields
        private IWizardPage _contentsWizardPage;
        private IWizardPage _packageSettingsPage;
        #endregion

        #region Constructor
        /// <summary>
        /// destinationEnvironment has no default here, so callers must pass it, though null is
        /// still accepted and selects the landing-page path.
        /// </summary>
        public LayerDtapWizardController(IAMObject layer, Environment destinationEnvironment)
        {
            Initialize(layer);
            if (destinationEnvironment == null)
            {
                CreateCommonWizardPages();
                WizardPageTracker.Add(LandingPage);
            }
            else
            {
                CreateReviewPage();
                SetTargetEnvironment(destinationEnvironment);

            }
            AddPagesToTracker();
            WizardPageTracker.LoadWizardPages();

            WizardView.IsLoading = false;
        }
        #endregion

        #region  Methods
        private void Initialize(IAMObject layer)
        {
            WizardView = new WizardView(this);
            WizardPageTracker = new WizardPageTracker(WizardView);
            ObjectType = Messages.LayerObjectDisplayName;
            TrackObject = AMMenuController.GetDtapTrackObject(DtapController.CurrentEnvironment, layer);
            // Both pages are built from TrackObject, so it must be assigned before them.
            _packageSettingsPage = new LayerPackageSettingsWizardPageView(TrackObject,this){NameInList=WizardMessages.DtapLayerDtapController_LayerPackagePageView};
            _contentsWizardPage = new DtapContentsView(TrackObject, this){NameInList=WizardMessages.DtapLayerDtapController_DtapContentsView,PageDescriptionTemplate=WizardMessages.DtapLayerDtapController_ContentsViewDescriptionTemplate};
        }

        private void AddPagesToTracker()
        {
            // Page order is contents, then layer package settings, then review last.
            WizardPageTracker.Add(_contentsWizardPage);
            WizardPageTracker.Add(_packageSettingsPage);
            WizardPageTracker.Add(ReviewPage);
        }


        #endregion

        #region Overrides of BaseDtapWizardController
        protected override void PerformInsert()
        {
            // Both this cast and the one in GetObjectId throw InvalidCastException if the track
            // object is not a layer track object.
            var innerDtapObject = (UiDtapLayerTrackObject)TrackObject;
            InsertLayer(innerDtapObject);

        }

        protected override Guid GetObjectId()
        {
            UiDtapLayerTrackObject innerDtapObject = (UiDtapLayerTrackObject)TrackObject;
            return innerDtapObject.AmObject.Id;
        }
        #endregion
    }
}
