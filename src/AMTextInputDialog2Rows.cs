/*
 * Collects a new layer name and a security group in two text boxes, reusing the inherited dialog's
 * OK click handling and tooltip. Each box's TextChanged handler recomputes its own pass flag and
 * then calls EnableOkButton, which enables OK only when both flags are true. Both flags start
 * false and the security box starts empty, so OK stays disabled until the user enters a non-blank
 * group and an acceptable name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BraviDor.UI.Controls
{
    ///<summary>
    /// Input dialog window with two <see cref="Telerik.WinControls.UI.RadTextBox"/> inputs. Used for <see cref="Data.Entities.TargetUser"/> naming and <see cref="Data.Entities.TargetUser"/> security group setting.
    ///</summary>
    public partial class AMTextInputDialog2Rows : AMTextInputDialog
    {
        /// <summary>
        /// Set only by InputTextBoxOnTextChanged; false until the name passes every check there.
        /// </summary>
        private bool inputTextBoxAllowsOk;
        /// <summary>
        /// Set only by SecurityGroupTextBoxOnTextChanged; stays false until the security box is
        /// edited to non-blank text.
        /// </summary>
        private bool securityTextBoxAllowsOk;

        ///<summary>
        /// First control setter.
        ///</summary>
        public string FirstTextBoxCaption
        {
            set
            {
                firstLabel.Text = value;
            }
        }

        ///<summary>
        /// Second control setter.
        ///</summary>
        public string SecondTextBoxCaption
        {
            set
            {
                secondLabel.Text = value;
            }
        }

        ///<returns>
        /// Entered input string of the second input control.
        ///</returns>
        public string ReturnStringSecond
        {
            get { return securityGroupTextBox.Text; }
        }

        public AMTextInputDialog2Rows()
        {
            // No TextChanged handlers are attached here, so neither box is validated and
            // listOfNames stays unset.
            InitializeComponent();
        }

        ///<param name="nameList">
        /// List of existing names of the components to avoid duplication.
        ///</param>
        ///<param name="entityName">
        /// Is it the same as initialString.
        ///</param>
        public AMTextInputDialog2Rows(string entityName, IEnumerable<string> nameList)
        {
            InitializeComponent();
            // Copied so the duplicate check below works on this dialog's own list.
            listOfNames = new List<string>(nameList);
            initialString = entityName;
            ButtonOkText = "Add";
            // Starts disabled because both pass flags start false.
            ButtonOkEnabled = false;

            securityGroupTextBox.TextChanged += SecurityGroupTextBoxOnTextChanged;
            // Subscribed before the text is set below, so the initial name goes through
            // validation.
            inputTextBox.TextChanged += InputTextBoxOnTextChanged;

            this.inputTextBox.SelectAll();
            
            // When this changes the box's text, the handler runs; the starting name either matches
            // a listed name or equals initialString, so the name flag stays false until the user
            // types something different.
            inputTextBox.Text = entityName;
        }

        private void InputTextBoxOnTextChanged(object sender, EventArgs eventArgs)
        {
            // Checks run in this order, so a listed name reports a duplicate before any other
            // warning. Trimming removes only spaces: "  Layer " matches a listed "layer" ignoring
            // case, while a tab-padded name does not.
            if (listOfNames.Any(n => n.Equals(inputTextBox.Text.TrimEnd(' ').TrimStart(' '), StringComparison.OrdinalIgnoreCase)))
            {
                inputTextBoxAllowsOk = false;
                toolTip.ToolTipIcon = ToolTipIcon.Warning;
                toolTip.ToolTipTitle = @"Warning:";
                toolTip.Show(@"User targeted layer with this name already exists", inputTextBox, 0, 20, 2000);
            }
            else if (string.IsNullOrEmpty(inputTextBox.Text.TrimEnd(' ').TrimStart(' ')))
            {
                inputTextBoxAllowsOk = false;
                toolTip.ToolTipIcon = ToolTipIcon.Warning;
                toolTip.ToolTipTitle = @"Warning:";
                toolTip.Show(@"User targeted layer name field cannot be empty", inputTextBox, 0, 20, 2000);
            }
            else if (string.Equals(inputTextBox.Text.TrimEnd(' ').TrimStart(' '), initialString, StringComparison.OrdinalIgnoreCase))
            {
                // Reached when the trimmed text equals the starting name ignoring case, e.g.
                // "Layer1 " for an initial "layer1".
                inputTextBoxAllowsOk = false;
                toolTip.ToolTipIcon = ToolTipIcon.Warning;
                toolTip.ToolTipTitle = @"Warning:";
                toolTip.Show(@"Please enter a new name for User targeted layer", inputTextBox, 0, 20, 2000);
            }
            else
            {
                inputTextBoxAllowsOk = true;
            }
            EnableOkButton();
            
        }

        /// <summary>
        /// <see cref="Controls.AMTextInputDialog.ButtonOkEnabled"/> is calculated. 
        /// <remarks>
        /// <see cref="Telerik.WinControls.UI.RadButtonElement"/> has <see cref="Telerik.WinControls.Enumerations.ButtonState"/>.ButtonDisabled
        /// for some cases and <see cref="Telerik.WinControls.UI.RadButtonElement"/>.ButtonState cannot be assumed.
        /// </remarks>
        /// </summary>
        private void EnableOkButton()
        {
            // For example, a valid new name with an empty security group gives true && false, so
            // OK stays disabled.
            ButtonOkEnabled = inputTextBoxAllowsOk && securityTextBoxAllowsOk;
        }

        private void SecurityGroupTextBoxOnTextChanged(object sender, EventArgs e)
        {
            // Only spaces count as blank here, and the group is not compared against any list.
            if (string.IsNullOrEmpty(securityGroupTextBox.Text.TrimEnd(' ').TrimStart(' ')))
            {
                securityTextBoxAllowsOk = false;
                toolTip.ToolTipIcon = ToolTipIcon.Warning;
                toolTip.ToolTipTitle = @"Warning:";
                toolTip.Show(@"User targeted layer security group field cannot be empty", securityGroupTextBox, 0, 20, 2000);
            }
            else
            {
                securityTextBoxAllowsOk = true;
            }
            EnableOkButton();
        }
    }
}
