/*
 * User control that shows one package's variables as a group of variable controls, built in the
 * Load handler from the environment passed in. Edits from those controls are recorded in the
 * package track object's Changes list with original and modified values, raise Changed unless a
 * setup pass is running, and re-run width equalisation across the visible controls. BeginSetup and
 * EndSetup bracket the build so that building controls is not reported as a user change. Disposal
 * removes the Load handler and the per-control handlers before disposing the child controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraviDor.UI.Controls.AMWizards.DtapWizControllers;
using BraviDor.UI.Controls.VariableControls;
using BraviDor.UI.Entities;
using BraviDor.Data;
using Telerik.WinControls.Primitives;

namespace BraviDor.UI.Controls.AMWizards.DtapWizViews
{
    public class PackageSettingsView : UserControl, ICustomControl, IDisposable
    {
        /// <summary>
        /// Casts the track object to UiDtapTrackObject&lt;Package&gt;, so any other kind of track
        /// object throws InvalidCastException when the id is read.
        /// </summary>
        private System.Guid PackageId => ((UiDtapTrackObject<Package>)this._packageTrackObject).AmObject.Id;
        private readonly UiDtapTrackObject _packageTrackObject;
        private readonly BraviDor.Data.Environment _environment;
        /// <summary>
        /// Stays null until OnLoad finds at least one variable; the methods that read it run only
        /// from handlers attached after it is set, and Dispose uses a null-conditional call.
        /// </summary>
        protected List<Control> _controls;
        /// <summary>
        /// True between BeginSetup and EndSetup; while set, OnChanged reports no change.
        /// </summary>
        private bool _isSetup;
        private bool disposed = false;

        #region Construction

        protected PackageSettingsView()
        {
            this.InitializeComponent();
            this.SetUpVisualElements();
        }

        private void SetUpVisualElements()
        {
            this.panelContent.Text = WizardMessages.DtapViewsPackageSettings_PanelContentText;
            ((Telerik.WinControls.UI.RadPanelElement)this.panelContent.GetChildAt(0)).Text = WizardMessages.DtapViewsPackageSettings_PanelContentText;
        }

        public PackageSettingsView(BraviDor.Data.Environment environment, UiDtapPackageTrackObject packageTrackObject) : this()
        {
            this._packageTrackObject = packageTrackObject;
            this._environment = environment;

            this.Load += this.OnLoad;
        }

        /// <summary>
        /// Builds the variable controls once the control loads; panelContent's layout is suspended
        /// so the group is added in one pass.
        /// </summary>
        private void OnLoad(object sender, EventArgs eventArgs)
        {

            this.DoubleBuffered = true;

            this.BeginSetup();

            this.panelContent.SuspendLayout();
            this.panelContent.Controls.Clear();
            // show variables of this package
            var variableControls = this._environment.GetVariables(packageId: this.PackageId).OrderBy(var => var.DisplayOrderNumber == 0 ? int.MaxValue : var.DisplayOrderNumber).ThenBy(var => var.FriendlyName).Where(var => var.ParentId == this.PackageId).Select(AMControlsFactory.CreateVariableControl).ToList();
            // With no variables, panelContent gets no children and shows its no-settings text.
            if (variableControls.Count > 0)
            {
                //highlight changed controls
                foreach (var variableControlOfChangedVariable in this._packageTrackObject.Changes.Select(change => variableControls.FirstOrDefault(c => c.Value.Id == change.Id)).Where(variableControlOfChangedVariable => variableControlOfChangedVariable != null))
                {
                    // A change whose variable has no control here is skipped, so reopening a
                    // package marks only the controls of variables edited earlier.
                    variableControlOfChangedVariable.SetModifiedStyle(true);
                }
                this._controls = variableControls.Cast<Control>().ToList();

                var variableGroupControl = new VariableGroupControl<AbstractVariableControl>()
                    {Dock = DockStyle.Fill, ParentType = this.GetType()};
                // Handlers are attached while the setup flag is still set, so any change raised
                // while the group is built does not reach Changed.
                foreach (var control in this._controls)
                {
                    this.AttachEvents(control);
                    variableGroupControl.AddControl((AbstractVariableControl)control, ((AbstractVariableControl)control).Value);
                }
                this.panelContent.Controls.Add(variableGroupControl);
            }

            this.EndSetup();
            this.panelContent.ResumeLayout();
        }

        #endregion

        #region Events

        public event EventHandler Changed;
        protected void OnChanged(EventArgs e)
        {
            // IsChanged is set on every call, so a change arriving during setup resets it to
            // false.
            this.IsChanged = !this._isSetup;
            if (this.Changed != null && !this._isSetup)
            {
                this.Changed(this, e);
            }
        }

        #endregion

        #region Properties

        public bool IsChanged { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// The flag is not counted: one EndSetup clears it regardless of how many BeginSetup calls
        /// came before.
        /// </summary>
        public void BeginSetup()
        {
            this._isSetup = true;
        }

        public void EndSetup()
        {
            this._isSetup = false;
        }

        #region ICustomControl

        /// <summary>
        /// The ICustomControl members have no body here; edits reach the track object through
        /// TrackChanges instead.
        /// </summary>
        public void Save()
        {
        }

        public void Revert()
        {
        }

        #endregion

        #endregion

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new ToolTip(this.components);
            this.panelContainer = new Telerik.WinControls.UI.RadPanel();
            this.panelContent = new Telerik.WinControls.UI.RadPanel();
            ((System.ComponentModel.ISupportInitialize)(this.panelContainer)).BeginInit();
            this.panelContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
            this.SuspendLayout();
            // 
            // panelContainer
            // 
            this.panelContainer.AllowDrop = true;
            this.panelContainer.Controls.Add(this.panelContent);
            this.panelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContainer.Location = new System.Drawing.Point(0, 0);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Padding = new System.Windows.Forms.Padding(1);
            this.panelContainer.Size = new System.Drawing.Size(676, 528);
            this.panelContainer.TabIndex = 0;
            this.panelContainer.GetChildAt(0).Padding = new System.Windows.Forms.Padding(1);
            ((BorderPrimitive)this.panelContainer.GetChildAt(0).GetChildAt(1)).Width = 0F;


            this.panelContent.AllowDrop = true;
            this.panelContent.AutoScroll = true;
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContent.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.panelContent.Location = new System.Drawing.Point(1, 1);
            this.panelContent.Name = "panelContent";
            this.panelContent.Padding = new System.Windows.Forms.Padding(1);
            this.panelContent.Size = new System.Drawing.Size(674, 526);
            this.panelContent.TabIndex = 5;
            this.panelContent.Text = "This package does not contain any settings";
            this.panelContent.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            ((Telerik.WinControls.UI.RadPanelElement)this.panelContent.GetChildAt(0)).Text = "This package does not contain any settings";
            this.panelContent.GetChildAt(0).Padding = new System.Windows.Forms.Padding(1);
            ((BorderPrimitive)this.panelContent.GetChildAt(0).GetChildAt(1)).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // PackageSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelContainer);
            this.Name = "PackageSettingsView";
            this.Size = new System.Drawing.Size(676, 528);
            ((System.ComponentModel.ISupportInitialize)(this.panelContainer)).EndInit();
            this.panelContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
            this.ResumeLayout(false);

        }

        #region event handlers

        /// <summary>
        /// Every control passed in must implement ICustomControl or the cast throws; DetachEvents
        /// has to remove exactly these two handlers.
        /// </summary>
        protected void AttachEvents(Control control)
        {
            control.SizeChanged += this.ControlSizeChanged;
            ((ICustomControl)control).Changed += this.VariableControlChanged;
        }
        protected void DetachEvents(Control control)
        {
            control.SizeChanged -= this.ControlSizeChanged;
            ((ICustomControl)control).Changed -= this.VariableControlChanged;
        }

        /// <summary>
        /// Changed is raised before the edit is recorded, so its handlers see the Changes list as
        /// it was before this edit.
        /// </summary>
        private void VariableControlChanged(object sender, EventArgs e)
        {
            this.OnChanged(e);

            this.TrackVariableControlChanges(sender);

            this.EqualizeWidth();
        }

        /// <summary>
        /// Track changes of variables, so changes can be analyzed an re-evaluated on subsequent environments
        /// CAREFULL!!! overwrite this method if the subject does not inherit from UiDtapTrackObject
        /// </summary>
        /// <param name="sender">Sender should be a VariableControl</param>
        protected void TrackVariableControlChanges(object sender)
        {
            var changingControl = (IDtapChangeProvider)sender;
            this.TrackChanges(changingControl);
        }

        /// <summary>
        /// The value is read before DoBinding, so it is the one the variable held before the
        /// control's edit was bound. OriginalValue is stored only when the first change for that
        /// variable Id is recorded, and later edits update only ModifiedValue: editing "a" to "b"
        /// and then to "c" leaves OriginalValue "a" and ModifiedValue "c".
        /// </summary>
        protected virtual void TrackChanges(IDtapChangeProvider changingControl)
        {
            var originalValue = changingControl.Value.Value.ToString();

            var trackObjectChange = this._packageTrackObject.Changes.FirstOrDefault(c => c.Id == changingControl.Value.Id);
            if (trackObjectChange == null)
            {
                trackObjectChange = new UiDtapTrackObjectChange(changingControl.Value.Id, changingControl.Value.FriendlyName)
                {
                    OriginalValue = originalValue
                };
                this._packageTrackObject.Changes.Add(trackObjectChange);
            }

            changingControl.DoBinding();
            var modifiedValue = changingControl.Value.Value.ToString();
            trackObjectChange.ModifiedValue = modifiedValue;
        }

        protected void ControlSizeChanged(object sender, EventArgs e)
        {
            this.EqualizeWidth();
        }

        /// <summary>
        /// Sets each visible control's MinimumWidth to the largest PreferedWidth among them and its
        /// MaximumWidth to half the panel width; preferred widths 120 and 200 in a 600-wide panel
        /// give a minimum of 200 and a maximum of 300. Each visible control must implement
        /// IWidthEqualization.
        /// </summary>
        protected void EqualizeWidth()
        {
            var visibleControlWithHighestWidthComfiguration = this._controls.Where(cont => cont.Visible);
            if (visibleControlWithHighestWidthComfiguration.Any())
            {
                var newWidth = visibleControlWithHighestWidthComfiguration.Cast<IWidthEqualization>().Max(cont => cont.PreferedWidth);
                foreach (var control in this._controls.Where(cont => cont.Visible).Cast<IWidthEqualization>())
                {
                    control.MaximumWidth = this.panelContent.Width / 2;
                    control.MinimumWidth = newWidth;
                }
            }
        }


        #endregion
        /// <summary>
        /// Explicit interface implementation: calls Dispose(true) and then removes the instance
        /// from finalization.
        /// </summary>
        void IDisposable.Dispose()
        {
            // Dispose of the object. 
            this.Dispose(true);
            // Use GC.SuppressFinalize to take this object off the  
            // finalization queue  and prevent finalization code  
            // for this object from executing a second time .
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The finalizer passes false, so no managed handlers or controls are touched.
        /// </summary>
        ~PackageSettingsView()
        {
            this.Dispose(false);
        }
        /// <summary>
        /// The disposed flag turns repeated calls into no-ops; the child controls are handed to
        /// DisposeCollectionOfControls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // remove postponed call
                    this.Load -= this.OnLoad;

                    // unbind all events !
                    this._controls?.ForEach(this.DetachEvents);

                    // let's dispose of the controls as well
                    Entities.DisposeMethodsClass.DisposeCollectionOfControls(this.Controls);
                }

                if (disposing && this.components != null)
                {
                    this.components.Dispose();
                }

                base.Dispose(disposing);
            }
            // Set outside the check, after base.Dispose, so a second call skips all cleanup,
            // including the base call.
            this.disposed = true;
        }

        private ToolTip toolTip1;
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadPanel panelContainer;
        protected Telerik.WinControls.UI.RadPanel panelContent;
    }
}
