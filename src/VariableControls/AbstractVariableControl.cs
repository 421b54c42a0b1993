/*
 * Base row control for editing one variable: a name label on the left, an editor in panelContent,
 * and a filter button on the right, with a filtered-value view swapped in when the variable has
 * filters. Subclasses fill panelContent, load the variable between BeginSetup and EndSetup,
 * forward their editor's change events to OnChanged, and override DoBinding and DoRefresh.
 * OnChanged marks the row changed and bold; Save then calls DoBinding before persisting. The
 * control also reports widths so rows can line up their name columns, and can turn known
 * environment-variable paths into %NAME% form.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.Data.BusinessObjects;
using BraviDor.Data.WellKnown;
using BraviDor.Licensing.AMLicenseReader.Exceptions;
using BraviDor.UI.Controls.AMWizards.DtapWizControllers;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Controls.SettingValueControls;
using BraviDor.UI.Entities;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Font = System.Drawing.Font;
using FontStyle = System.Drawing.FontStyle;
using ContentAlignment = System.Drawing.ContentAlignment;
using Control=System.Windows.Forms.Control;

namespace BraviDor.UI.Controls.VariableControls
{
    public partial class AbstractVariableControl : UserControl, ICustomControl, IWidthEqualization, IDisposable, IDtapChangeProvider
    {
        protected const string NotConfigured = "Not configured";
        private const int MaximumSingleLineTooltipLength = 50;
        /// <summary>
        /// While true, OnChanged treats editor changes as loading rather than edits, so IsChanged
        /// stays false and Changed is not raised.
        /// </summary>
        protected bool IsSetup;
        private IVariable value;
        protected object OriginalValue;

        /// <summary>
        /// Static, so every instance shares them; both are reset whenever any row gets a new Value
        /// or raises Changed.
        /// </summary>
        protected static bool AllowAll;
        protected static bool DenyAll;

        /// <summary>
        /// If theme is simple than don't do any special themed rendring
        /// </summary>
        public bool LightWeight { get; set; }

        protected RadButton ButtonFilter
        {
            get { return buttonFilters; }
            set { buttonFilters = value; }
        }

        private bool _multiline;
        /// <summary>
        /// True moves the label text to the top left with 5 pixels of top padding for tall rows;
        /// false restores middle-left with no padding.
        /// </summary>
        protected bool Multiline
        {
            get { return _multiline; }
            set
            {
                _multiline = value;
                if (_multiline)
                {
                    labelFriendlyName.TextAlignment = ContentAlignment.TopLeft;    
                    labelFriendlyName.Padding = new Padding(0, 5, 0, 0);
                } else
                {
                    labelFriendlyName.TextAlignment = ContentAlignment.MiddleLeft;
                    labelFriendlyName.Padding = new Padding(0, 0, 0, 0);
                }
            }
        }

        public RadLabel FriendlyLabel
        {
            get
            {
                return labelFriendlyName;
            }
        }

        /// <summary>
        /// Visible means panelControls is a direct child of this control; the setter adds or
        /// removes the panel rather than toggling Visible, and it skips adding when the panel is
        /// already there.
        /// </summary>
        public bool IsFilterButtonVisible
        {
            get
            {
                return
                    Controls.Find(panelControls.Name, false)
                        .Length != 0;
            }
            set { SetFilterButtonVisible(value); }
        }

        private void SetFilterButtonVisible(bool visible)
        {
            if (visible)
            {
                if (Controls.Find(panelControls.Name, false)
                        .Length == 0)
                {
                    Controls.Add(panelControls);
                }
            }
            else
            {
                Controls.Remove(panelControls);
            }
        }

        public AbstractVariableControl()
        {
            InitializeComponent();
            PreferedWidth = 192;
            buttonFilters.Image = Resources.Filter;

            // Turns off the default disabled painting, so the disabled look comes from the
            // FilterDisabled image that Enabled sets.
            panelControls.RootElement.UseDefaultDisabledPaint = false;

            VisibleChanged += AbstractVariableControlVisibleChanged;
        }

        private void AbstractVariableControlVisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                SetFilteredVariableMessage();
            }
        }

        public virtual IVariable Value
        {
            get
            {
                return value;
            }
            // The value must not be null, because FriendlyName is read first; the label shows
            // FriendlyName, or Name when that is empty.
            set
            {
                this.value = value;
                labelFriendlyName.Text = string.IsNullOrEmpty(value.FriendlyName)
                                             ? value.Name
                                             : value.FriendlyName;
                if (!(value is ActionItemVariable))
                    toolTip1.ToolTipTitle = "%" + value.Name + "%";
                toolTip1.AutoPopDelay = 32767;
                // An empty description shows a stock message; otherwise the description goes
                // through AMString.BreakLongString with a limit of 50.
                toolTip1.SetToolTip(labelFriendlyName,
                           string.IsNullOrEmpty(value.Description)
                            ? Messages.Variable_NoDescription
                            : AMString.BreakLongString(value.Description, MaximumSingleLineTooltipLength));
                SetFilteredVariableMessage();
                AllowAll = false;
                DenyAll = false;
            }
        }

        public CollectionOverridenVariableState ExactChanges()
        {
            return CollectionOverridenVariableState.Unknown;
        }

        public virtual void DoOverride()
        {
        }

        public virtual void UndoOverride()
        {
        }

        /// <summary>
        /// Fires when value of the control changes
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always), Browsable(true)]
        public new event EventHandler Changed;

        /// <summary>
        /// IsChanged is set to the inverse of IsSetup, so a change during setup also clears it.
        /// Bold is applied only on a real change. The event, HasPendingChanges and the reset of the
        /// shared flags happen only when Changed has at least one subscriber.
        /// </summary>
        protected void OnChanged(EventArgs e)
        {
            IsChanged = !IsSetup;
            if (IsChanged)
                SetModifiedStyle(IsChanged);
            if (Changed != null && !IsSetup)
            {
                Changed(this, e);
                Value.HasPendingChanges = true;
                AllowAll = false;
                DenyAll = false;
            }
        }

        public bool IsChanged { get; set; }

        /// <summary>
        /// BeginSetup and EndSetup bracket loading a value into the editor, as the subclass Value
        /// setters do, so events raised by that load are not counted as edits.
        /// </summary>
        public void BeginSetup()
        {
            IsSetup = true;
        }

        public void EndSetup()
        {
            IsSetup = false;
        }

        /// <summary>
        /// Does nothing unless IsChanged. DoBinding must first copy the editor into Value, because
        /// the UIVariable wrapper saves Value; after that the flag and bold style are cleared.
        /// </summary>
        public virtual void Save()
        {
            if (IsChanged)
            {
                DoBinding();   
                new UIVariable(Value).Save();
                IsChanged = false;
                SetModifiedStyle(false);
            }
        }

        public virtual void Revert()
        {
            if (IsChanged)
            {
                IsChanged = false;
                SetModifiedStyle(false);
            }
        }

        /// <summary>
        /// Subclasses override this to copy the editor into Value.Value; the base throws, so
        /// calling Save on a changed base instance fails.
        /// </summary>
        public virtual void DoBinding()
        {
            throw new NotImplementedException("Do Binding needs to be overriden in order to save.");
        }

        private bool enabled;
        /// <summary>
        /// Hides Control.Enabled: the row itself is left alone while both panels and the filtered
        /// view are toggled and the button gets the matching image. The getter returns false until
        /// the property is first set.
        /// </summary>
        public new virtual bool Enabled
        {
            get
            {
                return enabled;
            }

            set
            {
                enabled = value;
                if (!value)
                {
                    panelContent.Enabled = false;
                    panelControls.Enabled = false;
                    filteredSettingValueControl.Enabled = false;
                    buttonFilters.Image = Resources.FilterDisabled;
                } else
                {
                    panelContent.Enabled = true;
                    panelControls.Enabled = true;
                    filteredSettingValueControl.Enabled = true;
                    buttonFilters.Image = Resources.Filter;
                }
            }
        }

        /// <summary>
        /// Both views are docked to the same area, so only one is shown: the filtered view when the
        /// variable has at least one filter, otherwise the editor. With no value, the editor is
        /// shown.
        /// </summary>
        private void SetFilteredVariableMessage()
        {
            var variableHasFilter = value != null && value.VariableFilters != null && value.VariableFilters.Count > 0;
            panelContent.Visible = !variableHasFilter;
            filteredSettingValueControl.Visible = variableHasFilter;
        }

        #region IWidthEqualization Members

        internal int PreferedWidth { get; set; }

        int minimumWidth = 182;
        int maximumWidth = 182;

        int IWidthEqualization.MinimumWidth
        {
            get { return minimumWidth; }
            set
            {
                minimumWidth = value;
                // panelName takes the smaller of the two widths and keeps its height. Example:
                // minimum 150 and maximum 182 give 150; minimum 200 and maximum 182 give 182.
                panelName.Size = minimumWidth < maximumWidth
                                        ? new System.Drawing.Size(minimumWidth, panelName.Size.Height)
                                        : new System.Drawing.Size(maximumWidth, panelName.Size.Height);
            }
        }

        int IWidthEqualization.MaximumWidth
        {
            get { return maximumWidth; }
            set
            {
                maximumWidth = value;
                panelName.Size = minimumWidth < maximumWidth
                                        ? new System.Drawing.Size(minimumWidth, panelName.Size.Height)
                                        : new System.Drawing.Size(maximumWidth, panelName.Size.Height);
            }
        }

        int IWidthEqualization.PreferedWidth
        {
            get
            {
                // Measured label text width plus 5 pixels, used only if it is wider than
                // PreferedWidth. Example: text 210 wide gives 215; text 100 wide gives the default
                // 192.
                var requiredWidth = TextRenderer.MeasureText(labelFriendlyName.Text, labelFriendlyName.Font).Width + 5;
                return requiredWidth > PreferedWidth ? requiredWidth : PreferedWidth;
            }
        }

        #endregion

        internal void ButtonFiltersClick(object sender, EventArgs e)
        {
            try
            {
                // The dialog receives the current variable as Setting. On OK the editor is
                // reloaded from Value, the row is marked changed and the view is swapped if
                // needed; a licensing exception shows an error instead.
                using (var scopedVariableOverride = new FilterBuilderDialog(LightWeight) {Setting = value})
                {
                    if (scopedVariableOverride.ShowDialog() == DialogResult.OK)
                    {
                        DoRefresh(); // just refresh current value so user could start edit modification value
                        OnChanged(e);
                        SetFilteredVariableMessage();
                    }
                }
            }
            catch (AmLicenseException ex)
            {
                AMMessageBox.ShowErrorMessage(Messages.NotLicensedExceptionMessage);
                return;
            }
        }

        /// <summary>
        /// Reloads the editor from Value; the filter dialog path calls it, so subclasses must
        /// override it because the base throws.
        /// </summary>
        protected virtual void DoRefresh()
        {
            throw new NotImplementedException("Do Refresh needs to be overriden in order to use filters.");
        }

        /// <summary>
        /// Replaces paths in str with %NAME% when an environment variable holds that exact path and
        /// it is an existing directory. Example: with DATA set to C:\Data, C:\Data\file becomes
        /// %DATA%\file.
        /// </summary>
        internal static string CollapseEnvironmentVariable(string str)
        {
            var protectedVaribaleNames = System.Collections.Specialized.CollectionsUtil.CreateCaseInsensitiveHashtable();
            protectedVaribaleNames.Add("windir", null);
            protectedVaribaleNames.Add("path", null);
            protectedVaribaleNames.Add("am_files", null);
            protectedVaribaleNames.Add("am_env_files", null);
            var pathNames = System.Collections.Specialized.CollectionsUtil.CreateCaseInsensitiveHashtable();

            // Reads process, user and machine variables in turn, mapping value to name
            // case-insensitively; machine values equal to SYSTEM and values of one character or
            // fewer are skipped.
            foreach(EnvironmentVariableTarget item in Enum.GetValues(typeof(EnvironmentVariableTarget)))
                foreach (System.Collections.DictionaryEntry env in System.Environment.GetEnvironmentVariables(item))
                {
                    if(item == EnvironmentVariableTarget.Machine && ((string)env.Value) == "SYSTEM")
                        continue;

                    if (((string)env.Value).Length > 1)
                    {
                        // The first unprotected name seen for a value wins. If the same value
                        // later appears under a different unprotected name, the entry is dropped
                        // so an ambiguous path is not collapsed; the same name seen again keeps
                        // it.
                        if (!pathNames.ContainsKey((string)env.Value)) // check duplicates;
                        {
                            if(!protectedVaribaleNames.ContainsKey((string)env.Key))
                            pathNames.Add((string)env.Value, (string)env.Key);
                        }
                        else if(String.CompareOrdinal((string)env.Key,(string)pathNames[env.Value])!=0 && !protectedVaribaleNames.ContainsKey(env.Key))// replacements shoudl be it the same string ignore it
                            pathNames.Remove(env.Value);// duplicate so do not use it;
                    }
                }

            // For each start index i, j grows from 0, so the longest substring starting at i is
            // tried first.
            for (int i = 0; i < str.Length; i++)
                for (int j = 0; j < str.Length - i; j++)
                    {
                        string piece = str.Substring(i, str.Length - i - j);

                        if (pathNames.ContainsKey(piece) && System.IO.Directory.Exists(piece))
                        {
                            // Replace rewrites every occurrence in str. The index then skips the
                            // inserted %NAME% token (name length plus 2, counting the loop's
                            // increment), and break restarts the scan after it.
                            str = str.Replace(piece, "%" + (string)(pathNames[piece]) + "%");
                            i += ((string)pathNames[piece]).Length + 1; // start from next string;
                            break;
                        }
                    }

            return str;
        }

        #region IDisposable Members

        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~AbstractVariableControl()
        {
            Dispose(false);
        }

        private bool disposed;

        /// <summary>
        /// Runs only once. Handlers are detached and child controls disposed only when disposing is
        /// true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Handlers are detached and the children of panelContent, panelName and this
                    // control are disposed before components and the base class.
                    this.VisibleChanged -= new System.EventHandler(this.AbstractVariableControlVisibleChanged);
                    this.buttonFilters.Click -= new System.EventHandler(this.ButtonFiltersClick);
                    DisposeMethodsClass.DisposeCollectionOfControls(panelContent.Controls);
                    DisposeMethodsClass.DisposeCollectionOfControls(panelName.Controls);
                    DisposeMethodsClass.DisposeCollectionOfControls(this.Controls);
                }

                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            disposed = true;
        }

        #endregion

        /// <summary>
        /// Acts only when the requested state differs from the current one, so repeated calls do
        /// not rebuild fonts.
        /// </summary>
        public void SetModifiedStyle(bool bold)
        {
            if (this.modifiedStyle != bold)
            {
                this.modifiedStyle = bold;
                var style = bold ? FontStyle.Bold : FontStyle.Regular;
                SetControlModifiedStyle(this.labelFriendlyName, style);
                SetControlModifiedStyle(this.panelContent, style);
                SetControlModifiedStyle(this.filteredSettingValueControl, style);
            }
        }

        /// <summary>
        /// Recurses down to leaf controls and gives each a new Font with the style, while
        /// containers keep their own font; bolding panelContent bolds the editors inside it, not
        /// the panel itself.
        /// </summary>
        private void SetControlModifiedStyle(Control control, FontStyle fontStyle)
        {
            if (control.Controls.Count > 0)
            {
                foreach (Control ctrl in control.Controls)
                {
                    SetControlModifiedStyle(ctrl, fontStyle);
                }
            }
            else
            {
                control.Font = new Font(control.Font, fontStyle);
            }
        }

        private bool modifiedStyle;
    }
}
