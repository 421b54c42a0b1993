/*
 * Edits a string setting in one text box, and reading Value copies the box text into the held
 * field. The setter shows a new value with the change handler detached. As a result, only user
 * edits raise Changed and run the variable dialog check. Losing focus raises FocusLost, and Enter
 * sends Tab so focus moves on.
 */
using System;
using System.Windows.Forms;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Controls.VariableControls;
using BraviDor.UI.Entities;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.SettingValueControls
{
    public class StringSettingValueControl : UserControl, IValueControl, IDisposable
    {
        /// <summary>
        /// Holds the last assigned or last bound text. It stays null while the box is empty and
        /// nothing was assigned.
        /// </summary>
        private string value;
        private bool disposed;

        private System.ComponentModel.IContainer components;
        private RadTextBox textBoxValue;

        /// <summary>
        /// This property is write-only. Setting it false disables the box, which blocks typing into
        /// it.
        /// </summary>
        public bool TextBoxEditable
        {
            set
            {
                textBoxValue.Enabled = value;                
            }
        }

        public StringSettingValueControl()
        {
            InitializeComponent();
            textBoxValue.LostFocus += TextBoxValueLostFocus;            
        }

        private void TextBoxValueLostFocus(object sender, EventArgs e)
        {
            OnLoseFocus(e);
        }    

        public string Value
        {
            get
            {
                // A null value stays null only while the box is empty. For example, if Value was
                // never set and "abc" is typed, Value returns "abc".
                if (value != null || textBoxValue.Text.Length > 0)
                {
                    DoBinding();
                }
                return value;
            }
            set
            {
                this.value = value;
                // Detaching the handler keeps a programmatic set from raising Changed or running
                // the dialog check.
                textBoxValue.TextChanged -= TextBoxValueTextChanged;
                textBoxValue.Text = value;
                textBoxValue.TextChanged += TextBoxValueTextChanged;
            }
        }

        public event EventHandler FocusLost;
        public void OnLoseFocus(EventArgs e)
        {
            if (FocusLost != null)
            {
                FocusLost(this, e);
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

        private void DoBinding()
        {
            value = textBoxValue.Text;
        }

        private void TextBoxValueTextChanged(object sender, EventArgs e)
        {
            // The check runs only while this control has a parent. It receives the grandparent as
            // an AbstractVariableControl, or null when the grandparent is missing or of another
            // type.
            if (Parent != null)
            {
                var control = Parent.Parent as AbstractVariableControl;
                VariableBrowserDialog.CheckForDialog(textBoxValue, control);
            }

            OnChanged(e);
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
                return typeof (string);
            }
        }

        bool IValueControl.IsEmpty
        {
            get
            {
                // Reads through Value, so text typed into a box whose value was null still counts.
                // An empty box is empty.
                return string.IsNullOrEmpty(Value);
            }
        }

        #endregion

        private void TextBoxValueKeyDown(object sender, KeyEventArgs e)
        {
            // Enter acts like Tab: focus moves to the next control, which also raises FocusLost.
            if (e.KeyCode == Keys.Enter)
            {
                SendKeys.Send("{TAB}");
            }
        }

        #region Disposing

        ~StringSettingValueControl()
        {
            Dispose(false);
        }

        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected override void Dispose(bool disposing)
        {
            // The disposed flag stops the managed cleanup from running twice. The finalizer passes
            // false and skips it.
            if (!disposed)
            {

                if (disposing)
                {
                    // LostFocus is detached before the children are disposed, so their teardown
                    // cannot raise FocusLost.
                    textBoxValue.LostFocus -= TextBoxValueLostFocus;

                    DisposeMethodsClass.DisposeCollectionOfControls(Controls);

                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
            }
            disposed = true;
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            textBoxValue = new RadTextBox();
            ((System.ComponentModel.ISupportInitialize)(textBoxValue)).BeginInit();
            SuspendLayout();
            // 
            // textBoxValue
            // 
            textBoxValue.AutoSize = false;
            textBoxValue.Dock = System.Windows.Forms.DockStyle.Fill;
            textBoxValue.Location = new System.Drawing.Point(0, 1);
            textBoxValue.MaximumSize = new System.Drawing.Size(0, 22);
            textBoxValue.Name = "textBoxValue";
            textBoxValue.RootElement.MaxSize = new System.Drawing.Size(0, 22);
            textBoxValue.Size = new System.Drawing.Size(357, 22);
            textBoxValue.TabIndex = 0;
            textBoxValue.TextChanged += TextBoxValueTextChanged;
            textBoxValue.KeyDown += TextBoxValueKeyDown;
            // 
            // StringSettingValueControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            BackColor = System.Drawing.Color.White;
            Controls.Add(textBoxValue);
            Name = "StringSettingValueControl";
            Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            Size = new System.Drawing.Size(357, 26);
            ((System.ComponentModel.ISupportInitialize)(textBoxValue)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
