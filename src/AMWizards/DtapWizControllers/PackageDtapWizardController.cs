/*
 * Builds the wizard for moving a package between environments: the package is wrapped in a track
 * object for the current environment, a package settings page is created from it, and that page
 * plus the review page are registered and loaded. A landing page is added in front only when no
 * destination environment is given.
 */
using System;
using BraviDor.Data;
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
    public class PackageDtapWizardController : BaseDtapWizardController
    {

        #region Fields
        private IWizardPage _packageSettingsPage;
        #endregion

        #region Constructor
        public PackageDtapWizardController(IAMObject package, Environment destinationEnvironment = null)
        {
            Initialize(package);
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
            // Only two pages follow any landing page: package settings, then review.
            AddPagesToTracker();
            WizardPageTracker.LoadWizardPages();

            WizardView.IsLoading = false;
        }
        #endregion

        #region  Methods
        private void Initialize(IAMObject package)
        {
            WizardView = new WizardView(this);
            WizardPageTracker = new WizardPageTracker(WizardView);
            ObjectType = Messages.PackageObjectDisplayName;
            TrackObject = AMMenuController.GetDtapTrackObject(DtapController.CurrentEnvironment, package);
            // The settings page takes TrackObject, so it must be created after the track object is
            // assigned.
            _packageSettingsPage = new PackageSettingsWizardView(TrackObject, this){ NameInList= WizardMessages.DtapPackageDtapController_PackageSettingsView};

        }

        private void AddPagesToTracker()
        {
            WizardPageTracker.Add(_packageSettingsPage);
            WizardPageTracker.Add(ReviewPage);
        }
        #endregion

        #region Overrides of BaseDtapWizardController
  

        protected override void PerformInsert()
        {
            var innerDtapObject = (UiDtapPackageTrackObject)TrackObject;
            InsertPackage(innerDtapObject);

        }

        protected override Guid GetObjectId()
        {
            UiDtapPackageTrackObject innerDtapObject = (UiDtapPackageTrackObject)TrackObject;
            // The wrapped object is cast to Component before its Id is read, so an object that is
            // not a Component throws InvalidCastException.
            return ((Component)innerDtapObject.AmObject).Id;
        }
        #endregion
    }
}
