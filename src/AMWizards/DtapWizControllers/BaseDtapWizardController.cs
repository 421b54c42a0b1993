/*
 * Drives a multi-page wizard that sends one tracked object from the current environment to a
 * chosen next environment. The constructor creates a DtapController and checks up front whether
 * any available environment shares the current version. If none does, ShowWizard() shows the
 * stored validation message instead of opening the dialog. Pages report back through
 * HandleCallback, where the environment selection page sets the target id and name that also feed
 * the title bar. On finish, the overridable PerformInsert and an audit record run on a worker
 * thread, and the dialog closes whether they succeed or fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.AMWizards.DtapWizViews;
using BraviDor.UI.Data;
using BraviDor.UI.Data.Dtap;
using BraviDor.UI.Entities;
#pragma warning disable CS8604
#pragma warning disable VSTHRD100

namespace BraviDor.UI.Controls.AMWizards.DtapWizControllers
{
    public class BaseDtapWizardController : BaseWizardController, IDtapWizardCallBackHandler
    {
        #region fields

        /// <summary>
        /// Root of the tracked object tree. ObjectName reads its Name, so the title bar text and
        /// OnFinish need it assigned before they run.
        /// </summary>
        protected UiDtapTrackObject TrackObject;
        protected IWizardPage ReviewPage;
        protected IWizardPage LandingPage;
        /// <summary>
        /// Passed to LeaveAuditingRecord in OnFinish, together with GetObjectId and the object
        /// name.
        /// </summary>
        protected string ObjectType = string.Empty;
        /// <summary>
        /// Starts true. CheckEnvironments clears it when no usable environment exists, and
        /// SetTargetEnvironment sets it again. ShowWizard() refuses to open while it is false.
        /// </summary>
        protected bool EnvironmentSelectionPassed = true;

        #endregion fields

        #region properties

        protected IWizardPage CurrentPage => WizardPageTracker.CurrentPage;

        protected string WizardTitleBarText
        {
            // The "to" part is added only once a next environment name is known, so before any
            // selection the title ends at the current environment name.
            get
            {
                if (!String.IsNullOrEmpty(NextEnvironmentName))
                {
                    return $"{WizardMessages.DtapBaseDtapController_SendTo} {ObjectName} {WizardMessages.DtapBaseDtapController_From} {CurrentEnvironmentName} {WizardMessages.DtapBaseDtapController_To} {NextEnvironmentName}";
                }
                return $"{WizardMessages.DtapBaseDtapController_SendTo} {ObjectName} {WizardMessages.DtapBaseDtapController_From} {CurrentEnvironmentName}";
            }
        }

        protected string ValidationMessage { get; set; }

        public string NextEnvironmentName { get; set; }

        public string DtapChainName { get; private set; }

        public string ObjectName { get { return TrackObject.Name; } }

        public string CurrentEnvironmentName { get; set; }

        public DtapController DtapController { get; set; }

        #endregion properties

        #region methods

        /// <summary>
        /// CheckEnvironments runs before any page exists, so a failed check is only reported when
        /// ShowWizard() is called. The chain name stays null when no chain is found for the current
        /// environment id.
        /// </summary>
        protected BaseDtapWizardController()
        {
            DtapController = new DtapController();

            CheckEnvironments();

            CurrentEnvironmentName = UIDataController.Controller.Environment.Name;

            DtapChain chain = DtapController.GetDtapChain(UIDataController.Controller.Environment.Id);
            if (chain != null)
            {
                DtapChainName = chain.Name;
            }
        }

        /// <summary>
        /// Only environments whose Version compares equal to the current environment's Version are
        /// offered. This is the same rule CheckEnvironments uses to pass or fail, so an environment
        /// on any other version never appears in the list.
        /// </summary>
        protected void CreateLandingPage()
        {
            var availableEnv = DtapController.AvailableEnvironments.Where(e => e.Version.CompareTo(DtapController.CurrentEnvironment.Version) == 0).ToList();

            LandingPage = new EnvironmentSelectionPageWizardView(availableEnv,
                this)
            {
                NameInList = WizardMessages.DtapBaseDtapController_EnvironmentSelection
            };
        }

        protected void CreateReviewPage()
        {
            ReviewPage = new ReviewView(TrackObject, this) { NameInList = WizardMessages.DtapBaseDtapController_ReviewPage };
        }

        protected void CreateCommonWizardPages()
        {
            CreateLandingPage();
            CreateReviewPage();
        }

        /// <summary>
        /// The check fails when the available list is empty or when none of its entries has the
        /// current Version. An empty list yields the no-environments message. Otherwise the message
        /// is formatted with the current version and the version of the first available
        /// environment.
        /// </summary>
        private void CheckEnvironments()
        {
            if (!DtapController.AvailableEnvironments.Any() || !DtapController.AvailableEnvironments.Any(e => e.Version.Equals(DtapController.CurrentEnvironment.Version)))
            {
                var targetEnv = DtapController.AvailableEnvironments.FirstOrDefault();
                if (targetEnv == null)
                {
                    ValidationMessage = string.Format(WizardMessages.DtapBaseDtapController_EnvironmentSelectionNoEnvironmentsValidationMessage);
                }
                else
                {
                    ValidationMessage = string.Format(WizardMessages.DtapBaseDtapController_EnvironmentSelectionNeedsVersionUpgradeValidationMessage, DtapController.CurrentEnvironment.Version, targetEnv.Version);
                }

                EnvironmentSelectionPassed = false;
            }
        }

        public override void HandleCallback(IWizardPage callerPage)
        {
            // Only the environment selection page changes the target, but every caller still
            // reaches the base handling afterwards.
            if (callerPage is EnvironmentSelectionPageWizardView view)
            {
                var chosenEnvironment = view.SelectedEnvironment;

                SetTargetEnvironment(chosenEnvironment);
            }

            base.HandleCallback(callerPage);
        }

        /// <summary>
        /// A null environment is accepted: the next id becomes Guid.Empty and the name becomes a
        /// placeholder message. The check flag is set to passed in either case.
        /// </summary>
        protected void SetTargetEnvironment(BraviDor.Data.Environment environment)
        {
            EnvironmentSelectionPassed = true;
            DtapController.NextEnvironmentId = environment == null ? Guid.Empty : environment.Id;
            NextEnvironmentName = environment == null ? WizardMessages.DtapBaseDtapController_EnvironmentNameIsNull : environment.Name;

            WizardView.Text = WizardTitleBarText;
        }

        public override void ShowWizard()
        {
            // When the environment check failed, only the error box is shown and the dialog is
            // never opened.
            if (!EnvironmentSelectionPassed)
            {
                AMMessageBox.ShowErrorMessage(ValidationMessage);
                return;
            }

            WizardPageTracker.DisplayFirstPage();

            WizardView.Text = WizardTitleBarText;

            WizardView.ShowDialog();
            // The view is disposed as soon as the modal dialog returns, so it cannot be shown
            // again by this controller.
            WizardView.Dispose();
        }

        /// <summary>
        /// Runs the same display sequence as ShowWizard() but does not consult
        /// EnvironmentSelectionPassed, so it opens even when the environment check failed.
        /// </summary>
        public void ShowWizard(bool isFromDtapCompare)
        {
            WizardPageTracker.DisplayFirstPage();

            WizardView.Text = WizardTitleBarText;

            WizardView.ShowDialog();
            WizardView.Dispose();
        }

        public override void OnMoveNext()
        {
            // Moving forward is blocked while the current page reports itself invalid.
            if (CurrentPage.PageValid)
            {
                IWizardPage nextPage = WizardPageTracker.MovePageNext();
                // Processes pending window messages before the new page starts loading its data.
                Application.DoEvents();
                nextPage.LoadData();

                // Set the new page title
                WizardView.DescriptionText = CurrentPage.PageDescription;

                // Set the top title bar to reflect the title of the current envs and next envs.
                WizardView.Text = WizardTitleBarText;
            }
        }

        public override void OnMoveBack()
        {
            // Going back also requires the page being left to be valid.
            if (CurrentPage.PageValid)
            {
                WizardPageTracker.MovePagePrevious();

                // Set the new page title
                WizardView.DescriptionText = CurrentPage.PageDescription;

                // Set the top title bar to reflect the title of the current envs and next envs.
                WizardView.Text = WizardTitleBarText;
            }
        }

        public override async void OnFinish()
        {
            // Navigation and Finish are disabled first, so a second send cannot be started while
            // the work runs.
            WizardView.EnableNavigation(false);
            WizardView.FinishButtonEnabled = false;
            ShowLoadingLabel(WizardMessages.DtapBaseDtapController_ShowLoadingLabel);

            try
            {
                base.OnFinish();

                // The insert and the audit record run off the UI thread. An exception from either
                // surfaces at the await and goes to the catch, so DialogResult stays unset and no
                // success message appears.
                await Task.Run(() =>
                {
                    PerformInsert();
                    DtapController.LeaveAuditingRecord(GetObjectId(), TrackObject.Name, ObjectType);
                });


                DialogResult = DialogResult.OK;

                WizardView.IsLoading = false;

                AMMessageBox.ShowMessage($"{TrackObject.Name} {WizardMessages.DtapBaseDtapController_SuccesfullySent} {NextEnvironmentName}.");
            }
            catch (Exception e)
            {
                AMMessageBox.ShowErrorMessage(e);
            }
            finally
            {
                // The wizard closes on success and on failure alike.
                WizardView.Close();
            }
        }

        /// <summary>
        /// Reads the next environment on a worker thread, but only when none is loaded yet, and
        /// shows any error in a message box. Callers cannot await this method, so they cannot tell
        /// when the read has finished.
        /// </summary>
        public async void ReadNextEnvironment()
        {
            try
            {
                await Task.Run(() =>
                {
                    if (DtapController.NextEnvironment == null)
                    {
                        DtapController.ReadNextEnvironment();
                    }
                });
            }
            catch (Exception e)
            {
                AMMessageBox.ShowErrorMessage(e);
            }
        }

        /// <summary>
        /// Removes from the layer's own Packages list every package whose Id matches an unselected
        /// child track object. Each child is cast to UiDtapPackageTrackObject, so a child of any
        /// other type throws. An unselected child with no matching package is ignored.
        /// </summary>
        private void ProcessLayerTrackObject(UiDtapLayerTrackObject layerTrackObject)
        {
            Layer layer = layerTrackObject.AmObject;

            foreach (Guid? unselectedPackageId in layerTrackObject.ChildItems.Where(c => !c.Selected).Select(c => ((UiDtapPackageTrackObject)c).AmObject.Id))
            {
                LayerPackage unselectedPackage = layer.Packages.FirstOrDefault(p => p.Package != null && p.Package.Id == unselectedPackageId);

                if (unselectedPackage != null)
                {
                    layer.Packages.Remove(unselectedPackage);
                }
            }
        }

        /// <summary>
        /// Packages are inserted before the layer that refers to them, and only those still in the
        /// layer after pruning. For example, in a layer with three packages where one is
        /// unselected, two InsertPackage calls come before InsertLayer.
        /// </summary>
        protected void InsertLayer(UiDtapLayerTrackObject layerTrackObject)
        {
            ProcessLayerTrackObject(layerTrackObject);

            Layer layer = layerTrackObject.AmObject;

            // Iterates a copy of the package list rather than layer.Packages itself.
            foreach (Package package in new List<Package>(layer.Packages.Select(v => v.Package)))
            {
                DtapController.InsertPackage(package);
            }

            DtapController.InsertLayer(layer);
        }

        /// <summary>
        /// Works bottom-up. Unselected layers are dropped from the collection, each selected layer
        /// is inserted with its own packages, selected package children are inserted directly, and
        /// the collection itself goes last.
        /// </summary>
        protected void InsertCollection(UiDtapCollectionTrackObject collectionTrackObject)
        {
            Collection collection = collectionTrackObject.AmObject;

            // The unselected layer ids are gathered into a list before collection.Layers is
            // changed.
            foreach (Guid unselectedLayerId in collectionTrackObject.ChildItems.Where(c => !c.Selected && c is UiDtapLayerTrackObject).Select(c => ((UiDtapLayerTrackObject)c).AmObject.Id).ToList())
            {
                CollectionLayer unselectedLayer = collection.Layers.FirstOrDefault(l => l.Layer != null && l.Layer.Id == unselectedLayerId);

                if (unselectedLayer != null)
                {
                    collection.Layers.Remove(unselectedLayer);
                }
            }

            foreach (UiDtapTrackObject changeLayer in collectionTrackObject.ChildItems.Where(c => c.Selected && c is UiDtapLayerTrackObject))
            {
                InsertLayer((UiDtapLayerTrackObject)changeLayer);
            }

            foreach (UiDtapTrackObject changeLayer in collectionTrackObject.ChildItems.Where(c => c.Selected && c is UiDtapPackageTrackObject))
            {
                InsertPackage((UiDtapPackageTrackObject)changeLayer);
            }

            DtapController.InsertCollection(collection);
        }

        protected void InsertPackage(UiDtapPackageTrackObject packageTrackObject)
        {
            Package package = packageTrackObject.AmObject;

            DtapController.InsertPackage(package);
        }

        /// <summary>
        /// Does nothing here. OnFinish calls it on a worker thread, so code in an override runs off
        /// the UI thread.
        /// </summary>
        protected virtual void PerformInsert()
        {
        }

        /// <summary>
        /// Returns Guid.Empty unless overridden. Its only use is as the object id of the audit
        /// record written in OnFinish.
        /// </summary>
        protected virtual Guid GetObjectId()
        {
            return Guid.Empty;
        }

        #endregion methods
    }
}
