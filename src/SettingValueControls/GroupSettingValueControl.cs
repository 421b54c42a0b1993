/*
 * Edits a Group through prefix, name and suffix text boxes plus a drop-down of GroupScope names.
 * The Value setter loads a cloned group into the controls, and DoBinding copies the controls back
 * into that clone on prefix, suffix or scope edits and on every Value read. The isSetup flag gates
 * the change handlers, so loading a group raises no Changed event.
 */
using BraviDor.Data.Types;
using BraviDor.Plugins.ActiveDirectory;
using System;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;

namespace BraviDor.UI.Controls.SettingValueControls
{
    public partial class GroupSettingValueControl : UserControl, IValueControl, IDisposable
    {
        public GroupSettingValueControl()
        {
            InitializeComponent();
            // The list holds enum names as strings, so the setter matches items by name and
            // DoBinding parses the selection back with Enum.Parse; it is filled before handlers
            // attach, so the first selection raises nothing.
            this.comboBoxValue.DataSource = Enum.GetNames(typeof(GroupScope));
            this.comboBoxValue.SelectedIndexChanged += new PositionChangedEventHandler(this.ComboBoxValueSelectedIndexChanged);
            this.prefixTextBox.TextChanged += new EventHandler(this.GroupSettingValueControlTextChanged);
            this.suffixTextBox.TextChanged += new EventHandler(this.GroupSettingValueControlTextChanged);
            this.nameTextBox.TextChanged += new EventHandler(this.NameTextBoxTextChanged);
            this.nameTextBox.KeyPress += new KeyPressEventHandler(NameTextBoxKeyPress);
        }

        private readonly char[] illegalChars = "\\/[]:|<>+=;,*?@".ToCharArray();

        private Group value = null;

        /// <summary>
        /// True only after a non-null Value is assigned and until a null one is; while false,
        /// handlers neither raise Changed nor bind, and it starts false.
        /// </summary>
        private bool isSetup;

        public Group Value
        {
            get
            {
                // Reading first copies the current control contents into the held group, so
                // callers get what is on screen; with no group it returns null without touching
                // the controls.
                if (this.value != null)
                {
                    this.DoBinding();
                }
                return this.value;
            }

            set
            {
                if (value != null)
                {
                    this.BeginSetup();
                    // Keeps the result of Clone() rather than the passed instance; all later
                    // bindings write into that object.
                    this.value = (Group)value.Clone();
                    this.prefixTextBox.Text = this.value.Prefix;
                    this.nameTextBox.Text = this.value.Name;
                    this.suffixTextBox.Text = this.value.Suffix;
                    // Selects the entry whose text equals the scope's enum name; if none matches,
                    // the previous selection stays.
                    var item = this.comboBoxValue.Items.FirstOrDefault(i => i.DisplayValue.ToString() == this.value.GroupScope.ToString());
                    if (item != null)
                    {
                        item.Selected = true;
                    }
                    this.EndSetup();
                }
                else
                {
                    // Nothing turns isSetup back on until another non-null group is assigned, so
                    // edits made now raise no Changed event.
                    this.BeginSetup();
                    this.value = null;
                }
            }
        }

        object IValueControl.Value
        {
            get { return this.Value; }
        }

        Type IValueControl.Type
        {
            get { return typeof(Group); }
        }

        bool IValueControl.IsEmpty
        {
            // Goes through the Value getter once, so it also pushes the box text into the group,
            // and reports empty if no group has been set.
            get { Group v = this.Value; return v == null || string.IsNullOrEmpty(v.Name); }
        }

        /// <summary>
        /// Needs a non-null value. An empty name box is not copied: an error box is shown and the
        /// box is refilled with a placeholder, leaving the group's previous Name.
        /// </summary>
        private void DoBinding()
        {
            this.value.Prefix = this.prefixTextBox.Text;
            if (this.nameTextBox.Text.Any())
            {
                this.value.Name = this.nameTextBox.Text;
            }
            else
            {
                RadMessageBox.Show("Name cannot be empty", "Empty name", MessageBoxButtons.OK, RadMessageIcon.Error);
                this.nameTextBox.Text = @"group_name";
            }
            this.value.Suffix = this.suffixTextBox.Text;
            this.value.GroupScope = (GroupScope)Enum.Parse(typeof(GroupScope), this.comboBoxValue.SelectedValue.ToString());
        }

        private void BeginSetup()
        {
            this.isSetup = false;
        }

        private void EndSetup()
        {
            this.isSetup = true;
        }

        public event EventHandler Changed;

        public void OnChanged(EventArgs e)
        {
            if (this.Changed != null)
            {
                this.Changed(this, e);
            }
        }

        private void ComboBoxValueSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.isSetup)
            {
                // Subscribers are told before binding runs; one that reads Value still sees
                // current text because the getter binds again.
                this.OnChanged(e);
                this.DoBinding();
            }
        }

        private void GroupSettingValueControlTextChanged(object sender, EventArgs e)
        {
            if (this.isSetup)
            {
                this.OnChanged(e);
                this.DoBinding();
            }
        }

        private void NameTextBoxTextChanged(object sender, EventArgs e)
        {
            if (this.isSetup)
            {
                // Name edits only raise Changed; the name reaches the group on the next Value read
                // or the next prefix, suffix or scope edit.
                this.OnChanged(e);
            }
        }

        private void NameTextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            // Marking the key handled keeps the character out of the box.
            if (illegalChars.Contains(e.KeyChar))
            {
                e.Handled = true;
                RadMessageBox.Show("Please enter only valid characters.", "Invalid characters", MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            else
            {
                e.Handled = false;
            }
        }

        bool disposed;

        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~GroupSettingValueControl()
        {
            Dispose(false);
        }

        /// <summary>
        /// Runs once, guarded by disposed; from the finalizer it only drops the group, while
        /// Dispose also detaches handlers, disposes child controls and releases components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                value = null;

                if (disposing)
                {
                    comboBoxValue.SelectedIndexChanged -= new PositionChangedEventHandler(this.ComboBoxValueSelectedIndexChanged);
                    prefixTextBox.TextChanged -= new EventHandler(this.GroupSettingValueControlTextChanged);
                    suffixTextBox.TextChanged -= new EventHandler(this.GroupSettingValueControlTextChanged);
                    nameTextBox.TextChanged -= new EventHandler(this.NameTextBoxTextChanged);
                    this.nameTextBox.KeyPress -= new KeyPressEventHandler(NameTextBoxKeyPress);

                    BraviDor.UI.Entities.DisposeMethodsClass.DisposeCollectionOfControls(Controls);
                }

                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            disposed = true;
        }
    }
}
