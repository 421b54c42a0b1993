using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.Data.Types;
using BraviDor.UI.Common;
using BraviDor.UI.Controls.AMWizards.DtapWizControllers;
using BraviDor.UI.Entities;

namespace BraviDor.UI.Controls.AMWizards.DtapWizViews
{
    public partial class CollectionPackageSettingsWizardPageView : BaseDtapWizardPage
    {
        private readonly BraviDor.Data.Environment _environment;

        private UiDtapTrackObject TrackObject { get; set; }

        /// <summary>
        /// The parameterless constructor stays private so the page is only created with a track
        /// object and a callback handler.
        /// </summary>
        private CollectionPackageSettingsWizardPageView()
        {
            // Initialisatie
            InitializeComponent();

            //Set up the visual Elements 
            SetUpVisualElements();
        }

        /// <summary>
        /// Set up all the labels.
        /// </summary>
        private void SetUpVisualElements()
        {
            labelLoading.Text = Properties.Messages.LabelLoadingText;
            radLabel1.Text = WizardMessages.DtapViewsCollectionPackageSettings_RadLabel1Text;
            amObjectListViewControlPackages.Title = WizardMessages.DtapViewsCollectionPackageSettings_AmObjectListViewControlPackagesTitle;
            
        }

        public CollectionPackageSettingsWizardPageView(UiDtapTrackObject trackObject,
            IDtapWizardCallBackHandler wizardCallBackHandler)
            : this()
        {
            TrackObject = trackObject;
            CallBackHandler = wizardCallBackHandler;
            if (CallBackHandler is BaseDtapWizardController controller)
            {
                // _environment stays null when the handler is not a BaseDtapWizardController, and
                // it is passed to every PackageSettingsView.
                _environment = controller.DtapController.CurrentEnvironment;
            }

        }

        /// <summary>
        /// async void: an exception after the await is not returned to the caller; it surfaces on
        /// the UI thread's synchronization context.
        /// </summary>
        public override async void LoadData()
        {
            PageDescription = string.Format(WizardMessages.DtapViewsCollectionPackageSettings_PageDescription, CallBackHandler.NextEnvironmentName);
            ShowLoadingLabel(Properties.Messages.LabelLoadingText);

            // temporary unhook the eventhandler for the selectedItemChanged
            amObjectListViewControlPackages.SelectedItemChanged -=
                amObjectListViewControlPackages_SelectedItemChanged;

            // Get the packages
            var selectedPackages = TrackObject.ChildItems
                .Where(obj => obj.Selected && (obj as UiDtapLayerTrackObject) != null)
                .SelectMany(c => c.ChildItems)
                .Union(TrackObject.ChildItems)
                .Where(obj => obj.Selected && (obj as UiDtapPackageTrackObject) != null)
                .Cast<UiDtapPackageTrackObject>()
                .Select(obj => (IAMObject)obj.AmObject)
                .Distinct().ToList();

            // Variables are loaded and exchanged only when the handler is a
            // BaseDtapWizardController; otherwise the list is filled without them.
            if (CallBackHandler is BaseDtapWizardController controller)
            {
                // Asynchronously get the private variables for the package
                await Task.Run(() =>
                {
                    // Runs off the UI thread; the await resumes on the UI thread, so the controls
                    // below are touched from the right thread. Private variables must be read
                    // before they are matched against the next environment.
                    controller.DtapController.ReadCurrentPrivateVariables(selectedPackages.Select(p => p.Id));
                });

                //load the next environment.
                CallBackHandler.DtapController.ReadNextEnvironment();

                // Check if the next environment exists
                if (CallBackHandler.DtapController.NextEnvironment != null)
                {

                    // Exchange variable id's from next environment onto current layers.
                    var variables = controller.DtapController.CurrentEnvironment
                        .Variables.SelectMany(currentvariable => selectedPackages,
                            (currentvariable, package) => new { currentvariable, package })
                        .Where(a => a.package.Id == a.currentvariable.ParentId)
                        .Select(a => a.currentvariable);


                    // Only variables whose ParentId matches a selected package are passed. For
                    // example, with 10 current variables of which 3 belong to the 2 selected
                    // packages, 3 are passed.
                    CallBackHandler.DtapController.ReplaceVariablesFromNextEnv(variables.ToList());
                }
            }

            amObjectListViewControlPackages.ObjectList = selectedPackages;

            // Put the eventHandler back
            amObjectListViewControlPackages.SelectedItemChanged +=
                amObjectListViewControlPackages_SelectedItemChanged;

            // Handles populating variables on the variable panel.
            panelVariables.Controls.Clear();
            // Rebuilds the detail panel once for the initial list selection, because the handler
            // was unhooked while ObjectList was assigned. With an empty package list the panel
            // stays empty.
            amObjectListViewControlPackages_SelectedItemChanged(this, new EventArgs());

            // Remove the 'loading...' label
            HideLoadingLabel();
        }

        /// <summary>
        /// Handles a change of selection in the packages list
        /// </summary>
        private void amObjectListViewControlPackages_SelectedItemChanged(object sender, EventArgs e)
        {

            // Show the 'loading...' label while the view is rebuilt
            labelLoading.Visible = true;
            // labelLoading and panelVariables are both docked to fill the same area, so z-order
            // decides which one is visible.
            labelLoading.BringToFront();
            // Pumps pending messages so the loading label is painted before the possibly slow
            // PackageSettingsView construction blocks the UI thread. This also lets other queued
            // input run in the middle of this handler.
            Application.DoEvents();

            PackageSettingsView panel = null;
            var selectedPackage = amObjectListViewControlPackages.SelectedObject;
            if (selectedPackage is not null)
            {
                // Load the packageview for the selected package on a panel 
                var packageservice = TrackObject.ChildItems
                    .Where(obj => obj.Selected && (obj as UiDtapLayerTrackObject) != null)
                    .SelectMany(c => c.ChildItems)
                    .Union(TrackObject.ChildItems)
                    .Where(obj => obj.Selected && (obj as UiDtapPackageTrackObject) != null)
                    .Cast<UiDtapPackageTrackObject>()
                    .FirstOrDefault(pto => pto.AmObject.Id == selectedPackage.Id);

                // packageservice may be null when no selected track object matches the package id;
                // PackageSettingsView receives it as is.
                panel = new PackageSettingsView(_environment, packageservice)
                {
                    Dock = DockStyle.Fill
                };

                // Listen for changes in the view
                panel.Changed += VariableGroupControlOnChanged;

            }

            // User selection changed, so remove old view from the panel and clear event handlers
            foreach (PackageSettingsView control in panelVariables.Controls)
            {
                // Each old view is unsubscribed and disposed before Clear, because Clear only
                // detaches controls and would leave them undisposed and still wired to CallBack.
                control.Changed -= VariableGroupControlOnChanged;
                control.Dispose();
            }

            panelVariables.SuspendLayout();
            panelVariables.Controls.Clear();

            // Check if there is a view
            if (panel is not null)
            {
                panelVariables.Controls.Add(panel);
            }

            panelVariables.ResumeLayout();

            // Remove the 'loading...' label
            labelLoading.Visible = false;
            // Sends the label behind panelVariables so the new view shows on top.
            labelLoading.SendToBack();
        }

        /// <summary>
        /// Any edit in the package view is reported to the wizard through CallBack.
        /// </summary>
        private void VariableGroupControlOnChanged(object sender, EventArgs eventArgs)
        {
            CallBack();
        }

    }
}
