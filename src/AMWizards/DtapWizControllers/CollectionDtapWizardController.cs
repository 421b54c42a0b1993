/*
 * Builds the wizard for moving a collection between environments: the collection is wrapped in a
 * track object for the current environment, its pages are created from that object, and they are
 * registered with the page tracker in display order before being loaded. Whether a landing page is
 * shown depends on whether a destination environment was given.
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
    public class CollectionDtapWizardController:BaseDtapWizardController
    {
        #region Fields

        private IWizardPage _contentsWizardPage;
        private IWizardPage _collectionOverridesPage;
        #endregion

        #region Constructor
        public CollectionDtapWizardController(IAMObject collection, Environment destinationEnvironment = null)
        {
            Initialize(collection);
            // A null destination adds the landing page ahead of all other pages; a given
            // destination skips it, creates the review page and passes the environment to
            // SetTargetEnvironment.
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
            // All pages must be in the tracker before LoadWizardPages runs, and IsLoading is
            // cleared only after loading has finished.
            AddPagesToTracker();
            WizardPageTracker.LoadWizardPages();

            WizardView.IsLoading = false;
        }
        #endregion

        #region Methods
        private void Initialize(IAMObject collection)
        {
            // The view is created before the tracker because the tracker takes it, and TrackObject
            // is set before the pages because each page is built from it.
            WizardView = new WizardView(this);
            WizardPageTracker = new WizardPageTracker(WizardView);
            ObjectType = Messages.CollectionObjectDisplayName;
            TrackObject = AMMenuController.GetDtapTrackObject(DtapController.CurrentEnvironment,collection);
            _contentsWizardPage = new DtapContentsView(TrackObject, this){NameInList=WizardMessages.DtapCollectionDtapController_NameInListLayersPackages,PageDescriptionTemplate=WizardMessages.DtapCollectionDtapController_ContentsViewDescriptionTemplate };
            _collectionOverridesPage =new CollectionPackageOverridesWizardView(TrackObject, this){NameInList = WizardMessages.DtapCollectionDtapController_CollectionOverridesView};
        }

        private void AddPagesToTracker()
        {
            WizardPageTracker.Add(_contentsWizardPage);
            // Resulting order is contents, package settings, overrides, then review last; the
            // settings page is created here rather than kept in a field.
            WizardPageTracker.Add(new CollectionPackageSettingsWizardPageView(TrackObject,this ){NameInList=WizardMessages.DtapCollectionDtapController_PackageSettingsPageView});
            WizardPageTracker.Add(_collectionOverridesPage);
            WizardPageTracker.Add(ReviewPage);
        }
        #endregion

        #region Overrides of BaseDtapWizardController
        protected override void PerformInsert()
        {
            // Assumes GetDtapTrackObject returned a collection track object; any other type throws
            // InvalidCastException.
            var innerDtapObject=(UiDtapCollectionTrackObject)TrackObject;
            InsertCollection(innerDtapObject);

        }

        protected override Guid GetObjectId()
        {
            UiDtapCollectionTrackObject innerDtapObject = (UiDtapCollectionTrackObject)TrackObject; 
            return innerDtapObject.AmObject.Id;
        }
        #endregion
    }
}
