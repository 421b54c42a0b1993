/*
 * Gathers values for the imported blueprint's variables through a VariableValuesView hosted in a
 * panel. LoadData marks the page busy, calls the base CallBack and rebuilds the view from the
 * handler's blueprint. It then disposes the panel's previous controls and runs FQDN and IP address
 * resolution on a worker thread behind a loading label. Only after that does it add the view.
 * ValidatePage lets the wizard continue only when the view reports that no unchanged variables
 * remain.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data.Validation;
using BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;
using BraviDor.UI.Data.Blueprints;
using BraviDor.UI.Entities;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views.Import
{
    public class VariableValuesPage : BaseBlueprintWizardPage
    {
        #region  Fields and Properties 
        private VariableValuesView _settingsView;
        /// <summary>
        /// This property reads through to the handler each time, so the view is always built from
        /// the handler's current blueprint.
        /// </summary>
        private AMBlueprint Blueprint => this.CallBackHandler.Blueprint;
        #endregion

        #region  Constructors 
        public VariableValuesPage()
        {
            InitializeComponent();
            this.SetUpVisualElements();
        }

        private void SetUpVisualElements()
        {
            topInfoLabel.Text = WizardMessages.BpImportVariableValuesPage_TopInfoLabel;
        }

        public VariableValuesPage(IBlueprintCallbackHandler callback) : this()
        {
            this.CallBackHandler = callback;
        }
        #endregion

        #region Methods 
        /// <summary>
        /// The method returns to its caller at the await, so the panel stays empty, with only the
        /// loading label shown, until resolution finishes.
        /// </summary>
        public override async void LoadData()
        {
            this.IsBusy = true;
            this.CallBack();
            this.PageDescription = WizardMessages.BpImportVariableValuesPage_PageDescription;

            // A new view is built on every load, and the previous one is removed from the panel and
            // disposed below. The field is set before the await, so ValidatePage has a view to query
            // even while resolution runs.
            _settingsView = new VariableValuesView(this.Blueprint) {Dock = DockStyle.Fill};

            // Layout stays suspended across the await and resumes only after the new view has been
            // added, so the panel is laid out once with its final contents.
            contentsPanel.SuspendLayout();
            // This disposes the view added by any earlier load together with any other controls in
            // the panel, so repeated loads do not build up hidden views.
            DisposeMethodsClass.DisposeCollectionOfControls(contentsPanel.Controls);
            this.ShowLoadingLabel("Resolving FQDN and IP address");
            await Task.Run(
                    () =>
                        {
                            // This call runs off the UI thread while the view's controls were
                            // created on it, so it must not touch those controls.
                            _settingsView.TryResolveFqdnAndIpAddress();
                        });
            this.HideLoadingLabel();
            contentsPanel.Controls.Add(_settingsView);
            contentsPanel.ResumeLayout();
        }

        protected override ValidationResult ValidatePage()
        {
            // Validation succeeds only when the view reports false here. Otherwise the returned
            // result carries the unchanged-variables message.
            if (!_settingsView.UnchangedVariablesRemain)
            {
                return new ValidationResult(true);
            }
            return new ValidationResult(false)
            {
                ValidationMessage =
                    WizardMessages.BpImportVariableValuesPage_UnchangedVariablesRemainValidationMessage
            };
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.topLabelPanel = new Telerik.WinControls.UI.RadPanel();
            this.topInfoLabel = new Telerik.WinControls.UI.RadLabel();
            this.contentsPanel = new Telerik.WinControls.UI.RadPanel();
            ((System.ComponentModel.ISupportInitialize)(this.topLabelPanel)).BeginInit();
            this.topLabelPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.topInfoLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contentsPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // topLabelPanel
            // 
            this.topLabelPanel.Controls.Add(this.topInfoLabel);
            this.topLabelPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topLabelPanel.Location = new System.Drawing.Point(0, 0);
            this.topLabelPanel.Name = "topLabelPanel";
            this.topLabelPanel.Size = new System.Drawing.Size(661, 31);
            this.topLabelPanel.TabIndex = 1;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.topLabelPanel.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // topInfoLabel
            // 
            this.topInfoLabel.ForeColor = System.Drawing.Color.RoyalBlue;
            this.topInfoLabel.Location = new System.Drawing.Point(15, 3);
            this.topInfoLabel.Name = "topInfoLabel";
            this.topInfoLabel.Padding = new System.Windows.Forms.Padding(3);
            this.topInfoLabel.Size = new System.Drawing.Size(151, 24);
            this.topInfoLabel.TabIndex = 0;
            this.topInfoLabel.Text = "Provide values for variables:";
            // 
            // contentsPanel
            // 
            this.contentsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentsPanel.Location = new System.Drawing.Point(0, 31);
            this.contentsPanel.Name = "contentsPanel";
            this.contentsPanel.Padding = new System.Windows.Forms.Padding(3);
            this.contentsPanel.Size = new System.Drawing.Size(661, 358);
            this.contentsPanel.TabIndex = 2;
            ((Telerik.WinControls.UI.RadPanelElement)(this.contentsPanel.GetChildAt(0))).Padding = new System.Windows.Forms.Padding(3);
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.contentsPanel.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // VariableValuesPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.contentsPanel);
            this.Controls.Add(this.topLabelPanel);
            this.Name = "VariableValuesPage";
            this.Size = new System.Drawing.Size(661, 389);
            ((System.ComponentModel.ISupportInitialize)(this.topLabelPanel)).EndInit();
            this.topLabelPanel.ResumeLayout(false);
            this.topLabelPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.topInfoLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contentsPanel)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private Telerik.WinControls.UI.RadPanel topLabelPanel;
        private Telerik.WinControls.UI.RadLabel topInfoLabel;
        private Telerik.WinControls.UI.RadPanel contentsPanel;

        #endregion
    }
}
