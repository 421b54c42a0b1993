/*
 * Edits a password setting through a single masked text box. The Value setter stores a clone and
 * shows its password with the change handler detached. Afterwards, DoBinding copies the box text
 * into that clone on each text change and each read of Value. If no password object is held, the
 * first typed text creates a new one so the entry is kept. The text box follows the control's
 * width whenever the control is resized.
 */
using System;
using System.Windows.Forms;
using BraviDor.Data.Types;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.SettingValueControls
{
    public class PasswordSettingValueControl : UserControl, IValueControl
    {
        /// <summary>
        /// Holds the clone of the last assigned password, one created on typing, or null.
        /// </summary>
        private AMPassword _amPassword;

        private System.ComponentModel.IContainer components;
        private RadTextBox textBoxPassValue;

        public PasswordSettingValueControl()
        {
            InitializeComponent();
            SizeChanged += OnSizeChanged;
            ((System.Windows.Forms.TextBox) textBoxPassValue.TextBoxElement.TextBoxItem.HostedControl).UseSystemPasswordChar = true;
            this.textBoxPassValue.TextChanged += TextBoxPassValueOnTextChanged;
            textBoxPassValue.Width = Width;
        }

        private void TextBoxPassValueOnTextChanged(object sender, EventArgs e)
        {
            // Changed is raised before a password object is created. After a null value, a
            // listener reading Value on the first keystroke therefore still gets null.
            OnChanged(e);
            // Typing into a control that holds no password starts a new one to keep the text.
            if (_amPassword == null)
            {
                _amPassword = new AMPassword();
            }
            DoBinding();
        }

        private void OnSizeChanged(object sender, EventArgs eventArgs)
        {
            // The maximum width follows the control's width while the maximum height is kept, so
            // the box can widen as the control grows.
            textBoxPassValue.MaximumSize = new System.Drawing.Size(Width, textBoxPassValue.MaximumSize.Height);
            textBoxPassValue.Width = Width;
        }

        public AMPassword Value
        {
            get
            {
                DoBinding();
                return _amPassword;
            }
            set
            {
                if (value != null)
                {
                    _amPassword = (AMPassword) value.Clone();
                    // The handler is detached while the text is set, so showing a stored password
                    // raises no Changed event.
                    textBoxPassValue.TextChanged -= TextBoxPassValueOnTextChanged;
                    textBoxPassValue.Text = value.Password;
                    textBoxPassValue.TextChanged += TextBoxPassValueOnTextChanged;
                }
                else
                {
                    // The text box keeps its text here, and Value reads null until the next
                    // keystroke creates a new password object.
                    _amPassword = null;
                }
            }
        }

        public event EventHandler Changed;
        public void OnChanged(EventArgs e)
        {
            if (Changed != null)
            {
                Changed(this, e);
            }
        }

        /// <summary>
        /// Without a held value (until the user types) there is nothing to store the text in.
        /// </summary>
        private void DoBinding()
        {
            if (_amPassword != null)
            {
                _amPassword.Password = textBoxPassValue.Text;
            }
        }

        #region IValueControl interface implementation

        object IValueControl.Value
        {
            get
            {
                return Value;
            }
        }

        Type IValueControl.Type
        {
            get
            {
                return typeof (AMPassword);
            }
        }

        bool IValueControl.IsEmpty
        {
            get
            {
                // Reads through Value, so the current text is bound first. An empty box counts as
                // empty.
                return Value == null || string.IsNullOrEmpty(Value.Password);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            textBoxPassValue = new RadTextBox();
            ((System.ComponentModel.ISupportInitialize)(textBoxPassValue)).BeginInit();
            SuspendLayout();
            // 
            // textBoxPassValue
            // 
            textBoxPassValue.AutoSize = false;
            textBoxPassValue.Dock = System.Windows.Forms.DockStyle.Fill;
            textBoxPassValue.Location = new System.Drawing.Point(0, 1);
            textBoxPassValue.MaximumSize = new System.Drawing.Size(0, 22);
            textBoxPassValue.Name = "textBoxPassValue";
            textBoxPassValue.PasswordChar = '*';
            textBoxPassValue.RootElement.MaxSize = new System.Drawing.Size(0, 22);
            textBoxPassValue.Size = new System.Drawing.Size(326, 22);
            textBoxPassValue.TabIndex = 3;
            // 
            // PasswordSettingValueControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            Controls.Add(textBoxPassValue);
            Name = "PasswordSettingValueControl";
            Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            Size = new System.Drawing.Size(326, 27);
            ((System.ComponentModel.ISupportInitialize)(textBoxPassValue)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
