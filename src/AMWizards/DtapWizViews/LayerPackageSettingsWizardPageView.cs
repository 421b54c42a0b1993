/*
 * Wizard page that lists the packages selected in the track object and shows the settings of
 * whichever one is picked in a single child PackageSettingsView. LoadData collects the selected
 * packages on a worker task, asks the controller to read the current private variables and the
 * next environment, and, when a next environment exists, replaces the variables of those packages
 * from it. It then fills the list and runs one selection pass. Each selection pass builds a new
 * PackageSettingsView, disposes the views already in the panel and forwards the new view's Changed
 * event to the wizard callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.Data.Types;
using BraviDor.UI.Controls.AMWizards.DtapWizControllers;
using BraviDor.UI.Entities;

namespace BraviDor.UI.Controls.AMWizards.DtapWizViews
{
    public partial class LayerPackageSettingsWizardPageView : BaseDtapWizardPage
    {
        /// <summary>
        /// Taken from the controller's CurrentEnvironment at construction and handed to every
        /// PackageSettingsView built here; it stays null when the callback handler is not a
        /// BaseDtapWizardController.
        /// </summary>
        private readonly BraviDor.Data.Environment _environment;

        private UiDtapTrackObject TrackObject { get; set; }

        #region Constructors

        /// <summary>
        /// Private, so it runs only through the public constructor's chaining, which means the
        /// designer controls exist before the track object and handler are assigned.
        /// </summary>
        private LayerPackageSettingsWizardPageView()
        {
            this.InitializeComponent();
            this.SetUpVisualElements();
        }

        private void SetUpVisualElements()
        {
            this.labelLoading.Text = Properties.Messages.LabelLoadingText;
            this.radLabel1.Text = WizardMessages.DtapViewsLayerPackageSettings_RadLabel1Text;
            this.amObjectListViewControlPackages.Title = WizardMessages.DtapViewsLayerPackageSettings_AmObjectListViewControlPackagesTitle;
        }
        public LayerPackageSettingsWizardPageView(UiDtapTrackObject trackObject,
            IDtapWizardCallBackHandler wizardCallBackHandler) : this()
        {

            TrackObject = trackObject;
            CallBackHandler = wizardCallBackHandler;

            if (this.CallBackHandler is BaseDtapWizardController ctrl)
            {
                this._environment = ctrl.DtapController.CurrentEnvironment;
            }
        }

        #endregion
        public override async void LoadData()
        {
            this.PageDescription = string.Format(WizardMessages.DtapViewsLayerPackageSettings_PageDescription, this.CallBackHandler.NextEnvironmentName);
            this.ShowLoadingLabel(Properties.Messages.LabelLoadingText);
            // The handler is detached while the list is refilled, so setting ObjectList below
            // cannot run a selection pass against half-loaded data; it is reattached afterwards.
            this.amObjectListViewControlPackages.SelectedItemChanged -= this.amObjectListViewControlPackages_SelectedItemChanged;


            // Keeps only selected package children, projects each to its AmObject and drops
            // duplicate objects; the query runs on a thread-pool task and the method resumes on
            // the UI context after the await.
            var selectedPackages = await Task.Run<List<IAMObject>>(() => TrackObject.ChildItems.Where(obj => obj.Selected && obj is UiDtapPackageTrackObject).Cast<UiDtapPackageTrackObject>().Select(obj => (IAMObject)obj.AmObject).Distinct().ToList());

            if (this.CallBackHandler is BaseDtapWizardController controller)
            {
                await Task.Run(() => controller.DtapController.ReadCurrentPrivateVariables(selectedPackages.Select(p => p.Id)));
                this.CallBackHandler.DtapController.ReadNextEnvironment();
                if(this.CallBackHandler.DtapController.NextEnvironment != null)
                {
                    // Pairs every current-environment variable with every selected package and
                    // keeps a variable when its ParentId equals the package Id; with 2 packages
                    // and 10 variables, 20 pairs are tested.
                    var variablesToOverWrite = controller.DtapController.CurrentEnvironment.Variables.SelectMany(currentvariable => selectedPackages, (currentvariable, package) => new { currentvariable, package }).Where(a => a.package.Id == a.currentvariable.ParentId).Select(a => a.currentvariable);
                    this.CallBackHandler.DtapController.ReplaceVariablesFromNextEnv(variablesToOverWrite.ToList());
                }
            }

            this.amObjectListViewControlPackages.ObjectList = selectedPackages;

            this.amObjectListViewControlPackages.SelectedItemChanged += this.amObjectListViewControlPackages_SelectedItemChanged;

            this.panelVariables.Controls.Clear();

            // Called directly so the panel reflects the current selection even when filling the
            // list raised no event while the handler was detached.
            this.amObjectListViewControlPackages_SelectedItemChanged(this, new EventArgs());

            this.HideLoadingLabel();
        }

        private void amObjectListViewControlPackages_SelectedItemChanged(object sender, EventArgs e)
        {

            // The label is raised and DoEvents pumps messages so it paints before the view is
            // built, which may take a while.
            this.labelLoading.Visible = true;
            this.labelLoading.BringToFront();
            Application.DoEvents();

            var selectedPackage = this.amObjectListViewControlPackages.SelectedObject;

            PackageSettingsView packageSettingsView = null;
            if (selectedPackage != null)
            {
                var packageTrackObject = this.TrackObject.ChildItems.Where(obj => obj.Selected && obj is UiDtapPackageTrackObject).Cast<UiDtapPackageTrackObject>().FirstOrDefault(pto => pto.AmObject.Id == selectedPackage.Id);
             
                packageSettingsView = new PackageSettingsView(this._environment, packageTrackObject)
                {
                    Dock = DockStyle.Fill
                };
                packageSettingsView.Changed += VariableGroupControlOnChanged;
            }
            // Every child of panelVariables is cast to PackageSettingsView, which holds because
            // this handler is the only code adding to it; old views are unsubscribed and disposed
            // before the panel is cleared.
            foreach (PackageSettingsView control in this.panelVariables.Controls)
            {
                control.Changed -= VariableGroupControlOnChanged;
                control.Dispose();
            }

            this.panelVariables.SuspendLayout();
            

            this.panelVariables.Controls.Clear();

            if (packageSettingsView != null)
            {
                this.panelVariables.Controls.Add(packageSettingsView);
            }

            this.panelVariables.ResumeLayout();
            

            // Sending the label back puts the docked panelVariables on top again.
            this.labelLoading.Visible = false;
            this.labelLoading.SendToBack();
        }

        private void VariableGroupControlOnChanged(object sender, EventArgs eventArgs)
        {
            this.CallBack();

        }
    }
}
