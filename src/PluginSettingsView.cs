namespace BraviDor.UI.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using BraviDor.Data;
    using BraviDor.UI.Controls.Utilities;
    using BraviDor.UI.Controls.VariableControls;
    using BraviDor.UI.Data;
    using BraviDor.UI.Entities;

    /// <summary>
    /// This class represents a view of an Plugin
    /// </summary>
    public partial class PluginSettingsView : UserControl, ICustomControl, IDisposable
    {
        #region Private constants

        /// <summary>
        /// Fixed at construction; only variables whose ParentId matches it are shown when Value is
        /// set.
        /// </summary>
        private readonly Guid pluginId;

        #endregion

        #region Private state

        /// <summary>
        /// The plugin component that is being displayed
        /// </summary>
        private Plugin value;

        /// <summary>
        /// A boolean value indicating the setup state of the control
        /// </summary>
        private bool isSetup;

        /// <summary>
        /// A collection of AbstractVariableControl objects
        /// </summary>
        private List<Control> controls;

        private bool disposed;

        #endregion

        #region Public methods

        /// <summary>
        /// Gets or sets the plugin presented by this view
        /// </summary>
        public Plugin Value
        {
            get
            {
                return this.value;
            }
            set
            {
                // Setup mode stops the change events raised while children are created and filled
                // from marking the view dirty.
                this.BeginSetup();

                this.value = value;

                // The old child controls are removed but not disposed here, and their event
                // handlers are left attached.
                this.panelContent.Controls.Clear();

                // Sorting happens before filtering, which gives the same order. A display order of
                // 0 means unordered and goes last, e.g. orders 2, 0, 5 become 2, 5, 0. Only
                // plugin-scoped variables not in the exclusion list are kept, matched on both Id
                // and ParentId.
                this.controls =
                    UIDataController.Controller.Environment.GetVariables(Guid.Empty, Guid.Empty, value.Id, Guid.Empty, Guid.Empty)
                        .OrderBy(var => var.DisplayOrderNumber == 0 ? int.MaxValue : var.DisplayOrderNumber).ThenBy(var => var.FriendlyName)
                        .Where(
                            var => var.ParentId == this.pluginId && var.VariableScope == VariableScope.Plugin && !ExclusionSettings.VariableExclusionList.Any(
                                x => x.Id == var.Id && x.ParentId == var.ParentId))
                        .Select(AMControlsFactory.CreateVariableControl)
                        .Cast<Control>()
                        .ToList();

                VariableGroupControl<AbstractVariableControl> builder = new VariableGroupControl<AbstractVariableControl>
                {
                    Dock = DockStyle.Fill,
                    ParentType = typeof(PluginSettingsView),
                };
                // Group names are resolved with the collection-package separation strategy, with
                // the builder's default group name as fallback.
                builder.SetGroupNameResolutionStrategy(new CollectionPackageGroupNameSeparationResolver(builder.DefaultVariableGroupName));

                foreach (Control control in this.controls)
                {
                    this.AttachEvents(control);
                    builder.AddControl((AbstractVariableControl)control, ((AbstractVariableControl)control).Value);
                }

                this.panelContent.Controls.Add(builder);

                this.EndSetup();
            }
        }

        #endregion

        #region Construction and finalization

        /// <summary>
        /// Initializes a new instance of the PluginSettingsView class
        /// </summary>
        /// <param name="pluginId">
        /// The plugin id to associate with the view
        /// </param>
        public PluginSettingsView(Guid pluginId)
        {
            this.InitializeComponent();

            this.pluginId = pluginId;
        }

        /// <summary>
        /// Releases all resources used by this object
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases all resources used by this object
        /// </summary>
        /// <seealso cref="Dispose()"/>
        ~PluginSettingsView()
        {
            this.Dispose(false);
        }

        #endregion

        #region ICustomControl

        /// <summary>
        /// An event raised when the control changes
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// Raises the Changed event
        /// </summary>
        /// <param name="e">An EventArgs object</param>
        private void OnChanged(EventArgs e)
        {
            // Outside setup any child change sets IsChanged; inside setup it clears it.
            this.IsChanged = !this.isSetup;
            if (this.Changed != null && !this.isSetup)
            {
                this.Changed(this, e);
            }
        }

        /// <summary>
        /// Gets or sets a boolean value indicating if the value has changed
        /// </summary>
        public bool IsChanged { get; set; }

        /// <summary>
        /// Prepares the control for display
        /// </summary>
        public void BeginSetup()
        {
            this.isSetup = true;
        }

        /// <summary>
        /// Concludes the setup process of the control
        /// </summary>
        public void EndSetup()
        {
            this.isSetup = false;
        }

        /// <summary>
        /// Saves modifications made to the control
        /// </summary>
        public void Save()
        {
            // Does nothing unless a change was recorded, so a clean view never calls child Save.
            if (this.IsChanged)
            {
                foreach (Control cont in this.controls)
                {
                    ((ICustomControl)cont).Save();
                }

                this.EqualizeWidth();
                this.IsChanged = false;
            }
        }

        public void Revert()
        {
            if (this.IsChanged)
            {
                foreach (Control cont in this.controls)
                {
                    ((ICustomControl)cont).Revert();
                }

                this.EqualizeWidth();
                this.IsChanged = false;
            }
        }

        private void AttachEvents(Control control)
        {
            control.SizeChanged += this.ControlSizeChanged;
            ((ICustomControl)control).Changed += this.SettingViewChanged;
        }

        private void DetachEvents(Control control)
        {
            control.SizeChanged -= this.ControlSizeChanged;
            ((ICustomControl)control).Changed -= this.SettingViewChanged;
        }

        private void SettingViewChanged(object sender, EventArgs e)
        {
            this.OnChanged(e);
            this.EqualizeWidth();
        }

        private void ControlSizeChanged(object sender, EventArgs e)
        {
            this.EqualizeWidth();
        }

        private void EqualizeWidth()
        {
            // Unlike the package view there is no null check, so this throws if called before
            // Value has been set.
            IEnumerable<Control> controls = this.controls.Where(cont => cont.Visible);
            if (controls.Any())
            {
                var width = controls.Cast<IWidthEqualization>().Max(cont => cont.PreferedWidth);

                // Visible children must implement IWidthEqualization. They all get the widest
                // preferred width as minimum and half the panel width as maximum, e.g. 662 gives
                // 331.
                foreach (IWidthEqualization cont in this.controls.Where(cont => cont.Visible).Cast<IWidthEqualization>())
                {
                    cont.MaximumWidth = this.panelContent.Width / 2;
                    cont.MinimumWidth = width;
                }
            }
        }

        // Microsoft's recommended Dispose pattern:
        // http://msdn.microsoft.com/en-us/library/b1yfkh5e%28v=vs.80%29.aspx
        // http://www.codeproject.com/Articles/126752/Disposable-Types-Implementing-IDisposable-Part-II

        /// <summary>
        /// Releases the unmanaged resources used by this control and its child controls and optionally
        /// releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// (true) to release both managed and unmanaged resources; (false) to release only unmanaged
        /// resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The flag guards against running the cleanup more than once.
            if (!disposed)
                // this flag is just so we don't bother doing this again if
                // called more than once
            {
                // Events are detached before each child is disposed so a disposing child cannot
                // call back into this view. This loop is skipped until Value has set controls.
                if (disposing)
                {
                    if (this.controls != null)
                    {
                        foreach (Control control in this.controls)
                        {
                            this.DetachEvents(control);
                            control.Dispose();
                        }

                        this.controls.Clear();
                    }

                    // The content panel's children are disposed first, then this control's own
                    // children, which include that panel.
                    this.panelContent.Controls.DisposeCollectionOfControls();
                    this.Controls.DisposeCollectionOfControls();
                }

                if (disposing && this.components != null)
                {
                    this.components.Dispose();
                }

                // The base is called only on the first pass, so repeated calls never reach it
                // again.
                base.Dispose(disposing);
            }

            // Mark the flag as disposed, so it will not be disposed again.
            this.disposed = true;
        }

        #endregion
    }
}
