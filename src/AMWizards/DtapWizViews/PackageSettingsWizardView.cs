/*
 * Wizard page where the user sets the values that one package's variables should have in the
 * target environment. LoadData covers the page with a loading panel and reads the package's
 * private variables on a worker thread. It then loads the next environment and, when one exists,
 * passes the package's variables to ReplaceVariablesFromNextEnv. Finally it rebuilds the settings
 * control from scratch. Every edit in that control is reported back to the wizard controller
 * through CallBack.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using Telerik.WinControls.Primitives;
using System.Linq;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.AMWizards.DtapWizControllers;
using BraviDor.UI.Entities;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data;
using BraviDor.UI.Data.Dtap;
#pragma warning disable VSTHRD100

namespace BraviDor.UI.Controls.AMWizards.DtapWizViews
{
    public partial class PackageSettingsWizardView : BaseDtapWizardPage
    {
        #region members

        /// <summary>
        /// Taken from the controller's current environment in the constructor. It stays null when
        /// the handler is not a BaseDtapWizardController, and is still handed to the settings
        /// control.
        /// </summary>
        private readonly BraviDor.Data.Environment _environment;
        private UiDtapTrackObject TrackObject { get; set; }
        /// <summary>
        /// Casts the track object, so this page works only with a package track object.
        /// </summary>
        private Package Package { get { return ((UiDtapPackageTrackObject)TrackObject).AmObject; } }

        #endregion members

        #region constructor

        public PackageSettingsWizardView()
        {
            InitializeComponent();
            SetUpVisualElements();
        }

        private void SetUpVisualElements()
        {
            labelLoading.Text = Messages.LabelLoadingText;
        }

        public PackageSettingsWizardView(UiDtapTrackObject trackObject, IDtapWizardCallBackHandler wizardCallBackHandler)
            : this()
        {
            TrackObject = trackObject;
            CallBackHandler = wizardCallBackHandler;

            if (CallBackHandler is BaseDtapWizardController controller)
            {
                _environment = controller.DtapController.CurrentEnvironment;
            }
        }
        #endregion constructor

        #region methods

        /// <summary>
        /// When the handler is not a BaseDtapWizardController, all the environment work is skipped,
        /// but the settings control is still built.
        /// </summary>
        public override async void LoadData()
        {
            // The panel to the front and show the panel
            panelLoading.Visible = true;
            panelLoading.BringToFront();
            // Processes pending window messages so the loading panel appears before the reads
            // start.
            Application.DoEvents();

            PageDescription = string.Format(Messages.PackageSettingsWizardView_LoadData_Please_provide_new_values_for__0___These_are_the_values_that__0__should_have_in__1__,
                CallBackHandler.ObjectName, CallBackHandler.NextEnvironmentName);

            ShowLoadingLabel(Messages.LabelLoadingText);

            if (CallBackHandler is BaseDtapWizardController controller)
            {
                await Task.Run(() => { controller.DtapController.ReadCurrentPrivateVariables(Package.Id); });

                // This read runs on the UI thread, after the worker-thread read has finished.
                CallBackHandler.DtapController.ReadNextEnvironment();

                if (CallBackHandler.DtapController.NextEnvironment != null)
                {
                    // Replace variables in the package from the next environment
                    List<Variable> nextEnvironmentVariables =
                        controller.DtapController.CurrentEnvironment.Variables.Where(v => v.ParentId == Package.Id).ToList();

                    CallBackHandler.DtapController.ReplaceVariablesFromNextEnv(nextEnvironmentVariables);
                }
            }
            var packageSettingsView = new PackageSettingsView(_environment, (UiDtapPackageTrackObject)TrackObject) { Dock = DockStyle.Fill };
            packageSettingsView.Changed += VariableGroupControlOnChanged;

            // Remove old ones
            foreach (PackageSettingsView control in contentsPanel.Controls)
            {
                // Each old control is unhooked and disposed, so a replaced view no longer raises
                // Changed into this page. Every control in the panel is cast to
                // PackageSettingsView.
                control.Changed -= VariableGroupControlOnChanged;
                control.Dispose();
            }

            contentsPanel.SuspendLayout();
            contentsPanel.Controls.Clear();
            contentsPanel.Controls.Add(packageSettingsView);
            contentsPanel.ResumeLayout();

            HideLoadingLabel();

            // The new view is placed behind the loading panel before that panel is hidden.
            packageSettingsView.SendToBack();
            panelLoading.Visible = false;
        }

        private void VariableGroupControlOnChanged(object sender, EventArgs eventArgs)
        {
            // Any change in the settings control is reported to the wizard controller.
            CallBack();
        }

        #endregion methods
    }
}
