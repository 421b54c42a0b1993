/*
 * Edits an ActionItem through a fixed name, description and enabled field plus one generated
 * variable control per item variable in panelContent. Setting Value fills the fields and rebuilds
 * the variable controls; reading Value calls DoBinding, which writes the edits back into the same
 * held object. Edits in any field or variable control reach Changed through OnChanged, which is
 * held back between BeginSetup and EndSetup. Save and Revert pass on to every child
 * ICustomControl, and Revert also restores the fixed fields from the held item.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using AM.Data.Types;
using BraviDor.Data;
using BraviDor.UI.Controls.SettingValueControls;
using BraviDor.UI.Entities;
using BraviDor.UI.Controls.VariableControls;
using System.Collections.Generic;
using Telerik.WinControls.Primitives;

namespace BraviDor.UI.Controls.ActionSetControls
{
    public partial class ActionItemView : UserControl, ICustomControl, IDisposable
    {
        private ActionItem value;
        /// <summary>
        /// Given to each variable control as PreferedWidth; EqualizeWidth then uses the largest
        /// PreferedWidth as the common minimum width.
        /// </summary>
        private const int variableControlNamePreferedWidth = 100;
        private bool isSetup;
        private bool disposed;

        public ActionItemView()
        {
            InitializeComponent();
            // The designer already hooks this event to VariableControlChanged, so toggling the
            // flag raises both Changed and ActionItemEnableChanged.
            boolControlEnabled.Changed += BoolControlEnabledChanged;
            textBoxName.LostFocus += TextBoxNameOnLostFocus;
        }

        public ActionItem OriginalActionItem
        {
            get { return value; }
        }

        public ActionItem Value
        {
            // Reading Value has the side effect of copying the current field and variable control
            // contents into the held ActionItem, which OriginalActionItem returns as the same
            // object.
            get
            {
                if (value != null)
                    DoBinding();

                return value;
            }
            set
            {
                // While setup is on, the text and flag assignments below still fire their change
                // events, but OnChanged only clears IsChanged and raises nothing.
                BeginSetup();

                this.value = value;
                panelContent.Controls.DisposeCollectionOfControls();

                var hasPending = false;
                if (value != null)
                {
                    textBoxName.Text = value.Name;
                    textBoxDescription.Text = value.Description;
                    boolControlEnabled.Value = value.Enabled;

                    if (!value.Variables.Any()) labelPropeties.Visible = false;

                    foreach (var dictionaryElementControl in value.Variables.Select(actionItemVariable =>
                                                                               AMControlsFactory.
                                                                                   CreateVariableControl(
                                                                                       actionItemVariable,
                                                                                       filterButtonVisible: false)))
                    {
                        dictionaryElementControl.PreferedWidth = variableControlNamePreferedWidth;
                        dictionaryElementControl.Changed += VariableControlChanged;
                        dictionaryElementControl.SizeChanged += VariableControlSizeChanged;
                        panelContent.Controls.Add(dictionaryElementControl);
                        // Variables that already carry unsaved edits are shown as modified, and
                        // hasPending is set so that a single Changed is raised after EndSetup.
                        dictionaryElementControl.SetModifiedStyle(dictionaryElementControl.Value.HasPendingChanges);
                        if (dictionaryElementControl.Value.HasPendingChanges)
                            hasPending = true;

                        dictionaryElementControl.BringToFront();
                    }
                }
                
                EndSetup();

                // Raised only after EndSetup, so IsChanged becomes true and listeners learn that
                // the loaded item has pending edits.
                if (hasPending)
                    OnChanged(EventArgs.Empty);
            }
        }

        private void VariableControlSizeChanged(object sender, EventArgs e)
        {
            EqualizeWidth();
        }

        private void VariableControlChanged(object sender, EventArgs e)
        {
            OnChanged(e);
        }

        /// <summary>
        /// Expects value to be non-null; the Value getter checks this before calling.
        /// </summary>
        public void DoBinding()
        {
            value.Name = textBoxName.Text;
            value.Description = textBoxDescription.Text;
            value.Enabled = boolControlEnabled.Value;

            foreach (var customControl in panelContent.Controls.Cast<Control>().Where(cont => cont is AbstractVariableControl).Cast<AbstractVariableControl>())
            {
                customControl.DoBinding();
            }
        }

        private void BoolControlEnabledChanged(object sender, EventArgs e)
        {
            ActionItemEnabled(e);
        }

        public event EventHandler ActionItemEnableChanged;

        private void ActionItemEnabled(EventArgs e)
        {
            if (ActionItemEnableChanged != null)
                ActionItemEnableChanged(this, e);
        }

        public event EventHandler Changed;

        private void OnChanged(EventArgs e)
        {
            // A change during setup clears IsChanged rather than leaving it as it was.
            IsChanged = !isSetup;
            if (Changed != null && !isSetup)
                Changed(this, e);
        }

        public bool IsChanged { get; set; }

        public void BeginSetup()
        {
            isSetup = true;
        }

        public void EndSetup()
        {
            isSetup = false;
        }

        /// <summary>
        /// Clears the pending mark and the modified style only on variable controls whose Save has
        /// already run; the name, description and enabled fields are written only by DoBinding.
        /// </summary>
        public void Save()
        {
            foreach (var customControl in panelContent.Controls.Cast<Control>().Where(cont => cont is ICustomControl).Cast<ICustomControl>())
            {
                customControl.Save();

                var control = customControl as AbstractVariableControl;
                if (control != null && control.Value != null && control.Value.HasPendingChanges)
                {
                    control.SetModifiedStyle(false);
                    control.Value.HasPendingChanges = false;
                }
            }

            IsChanged = false;
        }

        public void Revert()
        {
            if (IsChanged)
            {
                foreach (var customControl in panelContent.Controls.Cast<Control>().Where(cont => cont is ICustomControl).Cast<ICustomControl>())
                {
                    customControl.Revert();
                }

                // These assignments fire the field change events again, which set IsChanged and
                // raise Changed, so the reset below must come after them.
                if (value != null)
                {
                    boolControlEnabled.Value = value.Enabled;
                    textBoxName.Text = value.Name;
                    textBoxDescription.Text = value.Description;
                }

                IsChanged = false;
            }
        }

        /// <summary>
        /// For example, with panelContent 400 wide and PreferedWidth values of 100 and 120, every
        /// control gets MaximumWidth 200 and MinimumWidth 120.
        /// </summary>
        private void EqualizeWidth()
        {
            IEnumerable<Control> variableControls =
                panelContent.Controls.Cast<Control>().Where(cont => cont is IWidthEqualization);
            // Materialises the filtered query once so that Any, Max and the loop do not each
            // enumerate the controls again.
            IList<Control> list = variableControls as IList<Control> ?? variableControls.ToList();
            if (list.Any())
            {
                var maxWidth = list.Cast<IWidthEqualization>().Max(cont => cont.PreferedWidth);
                foreach (var wids in list.Cast<IWidthEqualization>())
                {
                    wids.MaximumWidth = panelContent.Width / 2;
                    wids.MinimumWidth = maxWidth;
                }
            }
        }

        public event EventHandler TextBoxNameFocusLost;

        private void TextBoxLoseFocus(EventArgs e)
        {
            if (TextBoxNameFocusLost != null)
                TextBoxNameFocusLost(this, e);
        }

        private void TextBoxNameOnLostFocus(object sender, EventArgs eventArgs)
        {
            TextBoxLoseFocus(eventArgs);
        }

        void IDisposable.Dispose()
        {
            Dispose(true /* notify subclasses that Dispose(bool) got called first */);
            GC.SuppressFinalize(this /* instructs GC not to bother calling
                                 destructor, as we have taken care of the cleanup already */);
        }

        ~ActionItemView()        // Destructor
        {
            Dispose(false);
        }

        protected override void Dispose(bool disposing)
        {
            // The disposed flag makes repeat calls do nothing, whether they come from
            // IDisposable.Dispose or the finalizer.
            if (!disposed)
            {
                if (disposing)
                {
                    // Unhooks the handlers set in the designer and the constructor before the
                    // child controls are disposed.
                    textBoxDescription.TextChanged -= VariableControlChanged;
                    boolControlEnabled.Changed -= VariableControlChanged;
                    textBoxName.TextChanged -= VariableControlChanged;
                    boolControlEnabled.Changed -= BoolControlEnabledChanged;

                    // Child controls are touched only when disposing is true.
                    base.Controls.DisposeCollectionOfControls();

                    if (components != null)
                        components.Dispose();
                }

                base.Dispose(disposing);
            }
            disposed = true;
        }
    }
}
