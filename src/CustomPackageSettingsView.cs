using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data;
using BraviDor.UI.Entities;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// The package's own (custom) settings: its global and private variables, one
    /// <see cref="PackageCustomSettingDecorator"/> each, grouped by display group. "Add setting"
    /// opens <see cref="CustomPackageSettingsDialog"/>, which hands every new variable back through
    /// <see cref="AddNewVariableControl"/>. Additions, edits, removals and global toggles are
    /// stored on Save and undone on Revert.
    /// </summary>
    public class CustomPackageSettingsView : UserControl, ICustomControl, IDisposable
    {
        #region Fields

        /// <summary>
        /// The package whose settings are shown.
        /// </summary>
        private Package _value;

        /// <summary>
        /// One decorator per shown variable; null until the first load has finished.
        /// </summary>
        private List<PackageCustomSettingDecorator> _controls;

        /// <summary>
        /// Decorators of variables added since the last save; Revert takes them away again.
        /// </summary>
        private readonly List<PackageCustomSettingDecorator> _addedControls = new List<PackageCustomSettingDecorator>();

        private VariableGroupControl<PackageCustomSettingDecorator> _groupControl;

        private bool _isSetup;

        private bool _disposed;

        private IContainer components;
        private RadPanel panelContainer;
        private RadPanel panelHeader;
        private RadButton buttonAdd;
        private RadPanel panelContent;
        private ToolTip toolTip;

        #endregion

        #region Constructor

        public CustomPackageSettingsView()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The package whose settings are shown; setting it (re)loads the list.
        /// </summary>
        [Browsable(false)]
        public Package Value
        {
            get => _value;
            set
            {
                _value = value;
                // Settings can be added once the rows are there.
                buttonAdd.Enabled = false;
                if (value != null)
                {
                    LoadData();
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds one decorator per variable of the package. The list is gathered off the UI
        /// thread; the controls are made back on it.
        /// </summary>
        private async void LoadData()
        {
            var package = _value;
            BeginSetup();
            try
            {
                var variables = await Task.Run(() => GetPackageVariables(package));

                // A package set again while the list was gathered wins.
                if (!ReferenceEquals(package, _value) || _disposed)
                {
                    return;
                }

                ClearControls();

                _controls = new List<PackageCustomSettingDecorator>();
                _groupControl = new VariableGroupControl<PackageCustomSettingDecorator>
                {
                    Dock = DockStyle.Fill,
                    ParentType = GetType()
                };

                foreach (var variable in variables)
                {
                    var decorator = AMControlsFactory.CreatePackageCustomSettingDecorator(variable);
                    AttachEvents(decorator);
                    _controls.Add(decorator);
                    _groupControl.AddControl(decorator, variable);
                }

                panelContent.Controls.Add(_groupControl);
                EqualizeWidth();
                buttonAdd.Enabled = true;
            }
            catch (Exception ex)
            {
                AMMessageBox.ShowErrorMessage(ex);
            }
            finally
            {
                EndSetup();
            }
        }

        /// <summary>
        /// The package's global variables followed by its private ones, ordered by display order
        /// (0, unordered, last) and then by friendly name.
        /// </summary>
        private static List<Variable> GetPackageVariables(Package package)
        {
            var globals = UIDataController.Controller.Environment.Variables.Where(v => v.ParentId == package.Id);
            var privates = package.PrivateVariables ?? new List<Variable>();

            return globals.Concat(privates)
                          .OrderBy(v => v.DisplayOrderNumber == 0 ? int.MaxValue : v.DisplayOrderNumber)
                          .ThenBy(v => v.FriendlyName)
                          .ToList();
        }

        /// <summary>
        /// Shows a variable made in <see cref="CustomPackageSettingsDialog"/>. It is stored with the
        /// next Save (a new private variable of the package) and dropped by Revert.
        /// </summary>
        public void AddNewVariableControl(Variable newVariable)
        {
            if (newVariable == null || _groupControl == null)
            {
                return;
            }

            var decorator = AMControlsFactory.CreatePackageCustomSettingDecorator(newVariable);
            AttachEvents(decorator);

            // Both flags are needed: the decorator saves only when changed, and it hands the save
            // on to its variable control, which stores the variable only when changed itself.
            decorator.VariableControl.IsChanged = true;
            decorator.SetChangedAppearance();

            _controls.Add(decorator);
            _addedControls.Add(decorator);
            _groupControl.AddControl(decorator, newVariable);
            _groupControl.UpdateControls();
            EqualizeWidth();

            OnChanged(EventArgs.Empty);
        }

        private void ButtonAddClick(object sender, EventArgs e)
        {
            if (_value == null)
            {
                return;
            }

            CustomPackageSettingsDialog.ShowDialog(_value, this);
        }

        private void AttachEvents(PackageCustomSettingDecorator decorator)
        {
            decorator.Changed += DecoratorChanged;
            decorator.SizeChanged += DecoratorSizeChanged;
        }

        private void DetachEvents(PackageCustomSettingDecorator decorator)
        {
            decorator.Changed -= DecoratorChanged;
            decorator.SizeChanged -= DecoratorSizeChanged;
        }

        private void DecoratorChanged(object sender, EventArgs e)
        {
            OnChanged(e);
            EqualizeWidth();
        }

        private void DecoratorSizeChanged(object sender, EventArgs e)
        {
            EqualizeWidth();
        }

        /// <summary>
        /// Takes a decorator out of the view for good (a removed variable once saved, an added
        /// one once reverted).
        /// </summary>
        private void RemoveDecorator(PackageCustomSettingDecorator decorator)
        {
            DetachEvents(decorator);
            _controls.Remove(decorator);
            _addedControls.Remove(decorator);
            _groupControl.RemoveControl(decorator.VariableControl.Value);
            decorator.Dispose();
        }

        /// <summary>
        /// Gives every visible row the widest preferred width of them, at most half the view.
        /// </summary>
        private void EqualizeWidth()
        {
            if (_controls == null)
            {
                return;
            }

            var visible = _controls.Where(c => c.Visible).Cast<IWidthEqualization>().ToList();
            if (!visible.Any())
            {
                return;
            }

            var width = visible.Max(c => c.PreferedWidth);
            foreach (var control in visible)
            {
                control.MaximumWidth = panelContent.Width / 2;
                control.MinimumWidth = width;
            }
        }

        private void ClearControls()
        {
            if (_controls != null)
            {
                foreach (var decorator in _controls)
                {
                    DetachEvents(decorator);
                }
            }

            _addedControls.Clear();
            _controls = null;
            _groupControl = null;
            panelContent.Controls.DisposeCollectionOfControls();
        }

        #endregion

        #region ICustomControl

        public event EventHandler Changed;

        private void OnChanged(EventArgs e)
        {
            // Changes made while the rows are being filled are not edits.
            IsChanged = !_isSetup;
            if (Changed != null && !_isSetup)
            {
                Changed(this, e);
            }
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

        /// <summary>
        /// Stores every changed row; rows removed by the user are taken away once their variable
        /// is deleted.
        /// </summary>
        public void Save()
        {
            if (!IsChanged || _controls == null)
            {
                return;
            }

            foreach (var decorator in _controls.ToList())
            {
                var removed = decorator.MarkedForDeletion && decorator.IsChanged;
                decorator.Save();
                if (removed)
                {
                    RemoveDecorator(decorator);
                }
            }

            _addedControls.Clear();
            _groupControl.UpdateControls();
            EqualizeWidth();
            IsChanged = false;
        }

        /// <summary>
        /// Puts every row back as it was stored and takes away the rows added since.
        /// </summary>
        public void Revert()
        {
            if (!IsChanged || _controls == null)
            {
                return;
            }

            BeginSetup();
            foreach (var decorator in _addedControls.ToList())
            {
                RemoveDecorator(decorator);
            }

            foreach (var decorator in _controls)
            {
                decorator.Revert();
            }

            _groupControl.UpdateControls();
            EqualizeWidth();
            EndSetup();
            IsChanged = false;
        }

        #endregion

        #region IDisposable

        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    buttonAdd.Click -= ButtonAddClick;
                    ClearControls();
                    components?.Dispose();
                }

                base.Dispose(disposing);
            }

            _disposed = true;
        }

        #endregion

        #region Designer

        private void InitializeComponent()
        {
            this.components = new Container();
            this.panelContainer = new RadPanel();
            this.panelContent = new RadPanel();
            this.panelHeader = new RadPanel();
            this.buttonAdd = new RadButton();
            this.toolTip = new ToolTip(this.components);
            ((ISupportInitialize)(this.panelContainer)).BeginInit();
            this.panelContainer.SuspendLayout();
            ((ISupportInitialize)(this.panelContent)).BeginInit();
            ((ISupportInitialize)(this.panelHeader)).BeginInit();
            this.panelHeader.SuspendLayout();
            ((ISupportInitialize)(this.buttonAdd)).BeginInit();
            this.SuspendLayout();
            // 
            // panelContainer
            // 
            this.panelContainer.Controls.Add(this.panelContent);
            this.panelContainer.Controls.Add(this.panelHeader);
            this.panelContainer.Dock = DockStyle.Fill;
            this.panelContainer.Location = new Point(0, 0);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Padding = new Padding(1);
            this.panelContainer.Size = new Size(662, 489);
            this.panelContainer.TabIndex = 0;
            (this.panelContainer.GetChildAt(0).GetChildAt(1)).Visibility = ElementVisibility.Collapsed;
            // 
            // panelContent
            // 
            this.panelContent.AutoScroll = true;
            this.panelContent.Dock = DockStyle.Fill;
            this.panelContent.Location = new Point(1, 44);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new Size(660, 444);
            this.panelContent.TabIndex = 1;
            (this.panelContent.GetChildAt(0).GetChildAt(1)).Visibility = ElementVisibility.Collapsed;
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.buttonAdd);
            this.panelHeader.Dock = DockStyle.Top;
            this.panelHeader.Location = new Point(1, 1);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new Size(660, 43);
            this.panelHeader.TabIndex = 0;
            (this.panelHeader.GetChildAt(0).GetChildAt(1)).Visibility = ElementVisibility.Collapsed;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Enabled = false;
            this.buttonAdd.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(186)));
            this.buttonAdd.Image = Resources.add;
            this.buttonAdd.ImageAlignment = ContentAlignment.MiddleLeft;
            this.buttonAdd.Location = new Point(6, 10);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new Size(110, 24);
            this.buttonAdd.TabIndex = 0;
            this.buttonAdd.Text = "Add setting";
            this.buttonAdd.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.toolTip.SetToolTip(this.buttonAdd, "Add a custom setting to this package");
            this.buttonAdd.Click += new EventHandler(this.ButtonAddClick);
            // 
            // CustomPackageSettingsView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.BackColor = Color.White;
            this.Controls.Add(this.panelContainer);
            this.Name = "CustomPackageSettingsView";
            this.Size = new Size(662, 489);
            ((ISupportInitialize)(this.panelContainer)).EndInit();
            this.panelContainer.ResumeLayout(false);
            ((ISupportInitialize)(this.panelContent)).EndInit();
            ((ISupportInitialize)(this.panelHeader)).EndInit();
            this.panelHeader.ResumeLayout(false);
            ((ISupportInitialize)(this.buttonAdd)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
