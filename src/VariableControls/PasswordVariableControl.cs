/*
 * Row for a password variable: loads the variable's value as an AMPassword into the password
 * editor and forwards the editor's Changed event to OnChanged. OriginalValue holds the loaded
 * value for Revert and is updated on each DoBinding.
 */
using System;
using BraviDor.UI.Controls.SettingValueControls;
using BraviDor.Data.Types;
using BraviDor.UI.Controls.Properties;
using BraviDor.Data.WellKnown;
using Messages=BraviDor.UI.Controls.Properties.Messages;

namespace BraviDor.UI.Controls.VariableControls
{
    /// <summary>
    /// Password variable control
    /// </summary>
    public partial class PasswordVariableControl : AbstractVariableControl
    {
        public PasswordVariableControl()
        {
            InitializeComponent();
            passwordValue.Changed += PasswordValueOnChanged;
        }

        private void PasswordValueOnChanged(object sender, EventArgs e)
        {
            OnChanged(e);
        }
        
        public override BraviDor.Data.IVariable Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // Setup mode keeps the editor's change events from marking the row changed while
                // it loads; a value that is not an AMPassword fails the cast.
                BeginSetup();
                base.Value = value;
                if (value != null)
                {
                    passwordValue.Value = (AMPassword)value.Value;
                    OriginalValue = value.Value;
                }
                EndSetup();
            }
        }

        public override void DoBinding()
        {
            Value.Value = passwordValue.Value;
            OriginalValue = Value.Value;
        }

        protected override void DoRefresh()
        {
            passwordValue.Value = (AMPassword)Value.Value;
        }

        /// <summary>
        /// Puts OriginalValue back into both the variable and the editor, then the base clears the
        /// flag and bold style.
        /// </summary>
        public override void Revert()
        {
            if (IsChanged)
            {
                Value.Value = OriginalValue;
                passwordValue.Value = (AMPassword) OriginalValue;
            }
            base.Revert();
        }

    }
}
