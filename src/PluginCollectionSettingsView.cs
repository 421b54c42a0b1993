/*
 * Shows the collection-scope settings of one plugin as a scrollable list of setting decorators,
 * and saves or reverts them as a group. SetValue loads the matching variables on a worker thread,
 * builds one decorator per variable and places them in a VariableGroupControl; AddGroupedVariables
 * can append further groups. Every decorator is tracked in one list, which Save, Revert, the width
 * equalization and the show-default checkbox all walk. A BeginSetup/EndSetup flag keeps change
 * events raised while controls are being built from marking the view as changed.
 */
using AM.Data.WellKnown;
using BraviDor.Data;
using BraviDor.UI.Data;
using BraviDor.UI.Entities;
using CubicOrange.Windows.Forms.ActiveDirectory;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.UI.Controls.Properties;
using Telerik.WinControls;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    public class PluginCollectionSettingsView : UserControl, ICustomControl, IDisposable
    {
        /// <summary>
        /// True between BeginSetup and EndSetup; while set, child change events neither raise
        /// Changed nor leave IsChanged true.
        /// </summary>
        private bool _isSetup;
        /// <summary>
        /// Every decorator created by SetData or AddGroupedVariables, in creation order; null until
        /// one of them has run.
        /// </summary>
        private List<Control> _controls;
        private readonly Guid _pluginId;
        private bool _disposed;
        private System.ComponentModel.IContainer components;
        private RadPanel panelHeader;
        private RadPanel panelContent;
        private ToolTip toolTip1;
        private RadCheckBox checkBoxUnconfigured;

        #region Constructors
        public PluginCollectionSettingsView(Guid pluginId)
        {
            InitializeComponent();
            _pluginId = pluginId;
        }

        /// <summary>
        /// Uses a fixed plugin id when none is passed.
        /// </summary>
        public PluginCollectionSettingsView()
        {
            InitializeComponent();
            _pluginId = new Guid("00000000-0000-0000-0000-000000000002");
        }
        #endregion

        #region Properties
        public Guid PluginId
        {
            get { return _pluginId; }
        }

        public BraviDor.Data.Collection Value { get; private set; }
        #endregion

        #region Setup
        /// <summary>
        /// Value must be set before SetData runs, because the variable query reads Value.Id.
        /// </summary>
        public async Task SetValue(BraviDor.Data.Collection collection)
        {
            Value = collection;
            await SetData();
        }

        /// <summary>
        /// Clears any earlier content and rebuilds the tracked list from scratch, so calling
        /// SetValue again replaces rather than adds groups.
        /// </summary>
        private async Task SetData()
        {
            BeginSetup();
            if (panelContent.Controls.Count > 0)
                DisposeMethodsClass.DisposeCollectionOfControls(panelContent.Controls);
            _controls = new List<Control>();
            // The query runs through Task.Run and is awaited, so control creation below resumes on
            // the captured UI context. A variable is kept only if it belongs to this plugin, has
            // no configuration category, allows overrides at collection scope and is not excluded.
            // An order number of 0 sorts last: orders 3, 0, 1 give 1, 3, then 0, with ties broken
            // by friendly name.
            var variables = await Task.Run(() =>UIDataController.Controller.Environment
                    .GetVariables(Value.Id).Where(var => var.ParentId == _pluginId
                                                         && var.ConfigurationCategory == null
                                                         && UIDataController.Controller.Environment
                                                             .GetVariable(var.Id, var.ParentId).OverrideRules
                                                             .Contains(Scope.Collections)
                                                         && !ExclusionSettings.VariableExclusionList.Any(x =>
                                                             x.Id == var.Id && x.ParentId == var.ParentId))
                    .OrderBy(var => var.DisplayOrderNumber == 0? Int32.MaxValue : var.DisplayOrderNumber ).ThenBy(var => var.FriendlyName).ToList());

            foreach (var pluginVariable in variables)
                _controls.Add(AMControlsFactory.CreateCollectionComponentSettingDecorator(pluginVariable, Value));

            var control = new VariableGroupControl<CollectionComponentSettingDecorator>
            {
                Dock = DockStyle.Fill,
                ParentType = GetType()
            };
            // Events are attached while the setup flag is still set, so any change raised during
            // construction is swallowed by OnChanged.
            foreach (Control control1 in _controls)
            {
                AttachEvents(control1);
                control.AddControl((CollectionComponentSettingDecorator) control1,
                    ((CollectionComponentSettingDecorator) control1).VariableControl.Value);
            }

            panelContent.Controls.Add(control);
            EndSetup();
        }

        /// <summary>
        /// Adds a group of decorators sorted only by friendly name. They are appended to the tracked
        /// list, so Save, Revert, EqualizeWidth and the show-default toggle work on them and on
        /// earlier groups.
        /// </summary>
        public void AddGroupedVariables(IEnumerable<IVariable> groupedVariables, BraviDor.Data.Collection collection)
        {
            BeginSetup();
            var triggersSettingDecorators = groupedVariables
                .OrderBy(var => var.FriendlyName)
                .Select(variable => AMControlsFactory.CreateCollectionComponentSettingDecorator(variable, collection)).Cast<Control>().ToList();
            // Covers a call made before SetData has created the list.
            _controls = _controls ?? new List<Control>();
            _controls.AddRange(triggersSettingDecorators);
            var control = new VariableGroupControl<CollectionComponentSettingDecorator>
            {
                Dock = DockStyle.Fill,
                ParentType = GetType()
            };
            foreach (Control control1 in triggersSettingDecorators)
            {
                AttachEvents(control1);
                control.AddControl((CollectionComponentSettingDecorator) control1,
                    ((CollectionComponentSettingDecorator) control1).VariableControl.Value);
            }

            // Each call adds another group control to the content panel next to those already
            // there.
            panelContent.Controls.Add(control);
            EndSetup();
        }

        /// <summary>
        /// Forwards a child change and re-equalizes widths, since a changed value may alter a
        /// decorator's preferred width.
        /// </summary>
        private void CustomPackageSettingsViewChanged(object sender, EventArgs e)
        {
            OnChanged(e);
            EqualizeWidth();
        }
        #endregion

        #region Changes

        public event EventHandler Changed;

        private void OnChanged(EventArgs e)
        {
            // During setup this resets IsChanged to false instead of leaving an earlier true in
            // place.
            IsChanged = !_isSetup;
            if (Changed != null && !_isSetup)
                Changed(this, e);
        }

        public bool IsChanged { get; set; }

        public void BeginSetup()
        {
            _isSetup = true;
        }

        public void EndSetup()
        {
            _isSetup = false;
        }

        public void Save()
        {
            // Computed before the decorators save, so it reflects their changed state from before
            // this Save. It is true only when one of the three maintenance schedule variables is
            // among the changed decorators.
            var hasBackgroundConfigChange = _controls.OfType<CollectionComponentSettingDecorator>()
                .Any(c => c.IsChanged &&
                          c.Value.ParentId == WellKnown.Plugins.Maintenance.Id &&
                          (c.Value.Id == WellKnown.Plugins.Maintenance.ScheduleVariable.Id ||
                           c.Value.Id == WellKnown.Plugins.Maintenance.ScheduleDaysVariable.Id ||
                           c.Value.Id == WellKnown.Plugins.Maintenance.ScheduleTimeVariable.Id));

            // Decorators are saved only when the view has seen a change outside setup.
            if (IsChanged)
            {
                foreach (Control control in _controls)
                {
                    ((ICustomControl) control).Save();
                }

                EqualizeWidth();
                IsChanged = false;
            }

            // The message is shown even when the view-level IsChanged was false.
            if (hasBackgroundConfigChange)
            {
                AMMessageBox.ShowMessage(this, Messages.PluginCollectionSettingsView_RunBackgroundConfigMessage);
            }
        }

        public void Revert()
        {
            if (IsChanged)
            {
                foreach (Control control in _controls)
                {
                    ((ICustomControl) control).Revert();
                }

                EqualizeWidth();
                IsChanged = false;
            }
        }

        private void AttachEvents(Control control)
        {
            control.SizeChanged += ControlSizeChanged;
            ((ICustomControl) control).Changed += CustomPackageSettingsViewChanged;
        }

        private void DetachEvents(Control control)
        {
            control.SizeChanged -= ControlSizeChanged;
            ((ICustomControl) control).Changed -= CustomPackageSettingsViewChanged;
        }

        private void ControlSizeChanged(object sender, EventArgs e)
        {
            EqualizeWidth();
        }

        /// <summary>
        /// Each tracked control must implement IWidthEqualization, or the casts throw. Visible
        /// controls get the largest preferred width as their minimum and half the panel width as
        /// their maximum: preferred widths 120, 200 and 150 on a 600-pixel panel give each a
        /// minimum of 200 and a maximum of 300. Hidden controls are left as they are.
        /// </summary>
        private void EqualizeWidth()
        {
            if (_controls == null) return;
            var visibleControls = _controls.Where(cont => cont.Visible);
            if (visibleControls.Any())
            {
                var maxWidth = visibleControls.Cast<IWidthEqualization>().Max(cont => cont.PreferedWidth);
                foreach (var control in _controls.Where(cont => cont.Visible).Cast<IWidthEqualization>())
                {
                    control.MaximumWidth = panelContent.Width / 2;
                    control.MinimumWidth = maxWidth;
                }
            }
        }

        #endregion
        
        private void CheckBoxUnconfiguredToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // Checked shows all settings, unchecked only configured ones; this loop relies on
            // every tracked control also being an IPluginSettingsDecorator.
            foreach (IPluginSettingsDecorator control in _controls)
            {
                control.SettingShowMode = checkBoxUnconfigured.Checked ? SettingShowMode.All : SettingShowMode.Configured;
            }

            // nameof on the generic type yields just the type name, so this searches the panel's
            // direct children by that name and refreshes the first one found.
            var variableGroupControls = panelContent.Controls.Find(nameof(VariableGroupControl<MonitoringTypeGenericSetting>), false);
            if (variableGroupControls.Any())
            {
                ((VariableGroupControl<CollectionComponentSettingDecorator>)variableGroupControls[0]).UpdateControls();
            }

            EqualizeWidth();
        }

        #region Dispose

        /// <summary>
        /// Implemented explicitly, so it is reached through an IDisposable reference; it disposes
        /// managed resources and skips the finalizer.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~PluginCollectionSettingsView()
        {
            // Called from the finalizer with false, so event detaching and child disposal are
            // skipped there.
            Dispose(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Handlers are detached from the checkbox and every tracked decorator before
                    // the child controls are disposed.
                    checkBoxUnconfigured.ToggleStateChanged -= CheckBoxUnconfiguredToggleStateChanged;
                    if (_controls != null)
                    {
                        foreach (Control control in _controls)
                        {
                            DetachEvents(control);
                        }
                    }

                    DisposeMethodsClass.DisposeCollectionOfControls(Controls);
                }
                if (disposing && components != null)
                {
                    components.Dispose();
                }

                base.Dispose(disposing);
            }

            // Set after base disposal, so any later call does nothing.
            _disposed = true;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Builds a header docked to the top holding the show-default checkbox, which starts
        /// checked, and a content panel that fills the rest and scrolls; both panels have all
        /// border widths set to zero.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelHeader = new RadPanel();
            this.checkBoxUnconfigured = new RadCheckBox();
            this.panelContent = new RadPanel();
            this.toolTip1 = new ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.panelHeader)).BeginInit();
            this.panelHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxUnconfigured)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.checkBoxUnconfigured);
            this.panelHeader.Dock = DockStyle.Top;
            this.panelHeader.Location = new Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Padding = new Padding(1);
            this.panelHeader.Size = new Size(662, 43);
            this.panelHeader.TabIndex = 2;
            ((RadPanelElement)(this.panelHeader.GetChildAt(0))).Padding = new Padding(1);
            ((BorderPrimitive)(this.panelHeader.GetChildAt(0).GetChildAt(1))).BoxStyle = BorderBoxStyle.FourBorders;
            ((BorderPrimitive)(this.panelHeader.GetChildAt(0).GetChildAt(1))).LeftWidth = 0F;
            ((BorderPrimitive)(this.panelHeader.GetChildAt(0).GetChildAt(1))).TopWidth = 0F;
            ((BorderPrimitive)(this.panelHeader.GetChildAt(0).GetChildAt(1))).RightWidth = 0F;
            ((BorderPrimitive)(this.panelHeader.GetChildAt(0).GetChildAt(1))).BottomWidth = 0F;
            ((BorderPrimitive)(this.panelHeader.GetChildAt(0).GetChildAt(1))).SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
            // 
            // checkBoxUnconfigured
            // 
            this.checkBoxUnconfigured.CheckState = CheckState.Checked;
            this.checkBoxUnconfigured.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(186)));
            this.checkBoxUnconfigured.Location = new Point(7, 12);
            this.checkBoxUnconfigured.Name = "checkBoxUnconfigured";
            this.checkBoxUnconfigured.Size = new Size(138, 19);
            this.checkBoxUnconfigured.TabIndex = 2;
            this.checkBoxUnconfigured.Text = "Show default settings";
            this.checkBoxUnconfigured.ToggleState = ToggleState.On;
            this.checkBoxUnconfigured.ToggleStateChanged += new StateChangedEventHandler(this.CheckBoxUnconfiguredToggleStateChanged);
            // 
            // panelContent
            // 
            this.panelContent.AutoScroll = true;
            this.panelContent.Dock = DockStyle.Fill;
            this.panelContent.Location = new Point(0, 43);
            this.panelContent.Name = "panelContent";
            this.panelContent.Padding = new Padding(1);
            this.panelContent.Size = new Size(662, 446);
            this.panelContent.TabIndex = 3;
            ((RadPanelElement)(this.panelContent.GetChildAt(0))).Padding = new Padding(1);
            ((BorderPrimitive)(this.panelContent.GetChildAt(0).GetChildAt(1))).BoxStyle = BorderBoxStyle.FourBorders;
            ((BorderPrimitive)(this.panelContent.GetChildAt(0).GetChildAt(1))).LeftWidth = 0F;
            ((BorderPrimitive)(this.panelContent.GetChildAt(0).GetChildAt(1))).TopWidth = 0F;
            ((BorderPrimitive)(this.panelContent.GetChildAt(0).GetChildAt(1))).RightWidth = 0F;
            ((BorderPrimitive)(this.panelContent.GetChildAt(0).GetChildAt(1))).BottomWidth = 0F;
            ((BorderPrimitive)(this.panelContent.GetChildAt(0).GetChildAt(1))).SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
            ((BorderPrimitive)(this.panelContent.GetChildAt(0).GetChildAt(1))).ForeColor = SystemColors.Control;
            // 
            // PluginCollectionSettingsView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.BackColor = Color.White;
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.panelHeader);
            this.Name = "PluginCollectionSettingsView";
            this.Size = new Size(662, 489);
            ((System.ComponentModel.ISupportInitialize)(this.panelHeader)).EndInit();
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxUnconfigured)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
