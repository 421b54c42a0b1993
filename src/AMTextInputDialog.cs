using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BraviDor.UI.Data;
using Telerik.WinControls;

namespace BraviDor.UI.Controls
{
    ///<summary>
    /// Input dialog window with single <see cref="Telerik.WinControls.UI.RadTextBox"/> input. Used for new components naming.
    ///</summary>
    public partial class AMTextInputDialog : AMDialog
    {
        ///<summary>
        /// List of existing names of the components to avoid duplication.
        ///</summary>
        protected List<string> listOfNames;
        ///<summary>
        /// Main window title text.
        ///</summary>
        protected string titleText;

        /// <summary>
        /// Set only by the rename constructor; when false, the OK handler checks only for empty
        /// text and skips the duplicate check against listOfNames.
        /// </summary>
        private readonly bool renameToggle;

        ///<summary>
        /// Value of the initial input text.
        ///</summary>
        protected string initialString;

        ///<returns>
        /// Entered input string.
        ///</returns>
        public string ReturnString
        {
            // Returns the raw text, untrimmed, although ValidateName trims spaces before checking
            // it.
            get { return inputTextBox.Text; }
        }

        ///<summary>
        /// Ok button value setter.
        ///</summary>
        public string OkButtonText
        {
            set
            {
                ButtonOkText = value;
            }
        }

        ///<summary>
        /// Enable unchanged user input.
        ///</summary>
        public bool AllowUnchangedText
        {
            set
            {
                if (value)
                {
                    // A fresh GUID never matches typed text, so the unchanged-text shortcut in the
                    // OK handler never fires and an unchanged name goes through the normal checks.
                    initialString = Guid.NewGuid().ToString();
                }
            }
        }

        ///<summary>
        /// Main window title setter.
        ///</summary>
        public string TitleText
        {
            set
            {
                Text = value;
            }
        }

        /// <summary>
        /// This constructor leaves listOfNames null and renameToggle false, so ValidateName is
        /// never reached from it.
        /// </summary>
        public AMTextInputDialog()
        {
            InitializeComponent();
            ButtonOkClick += TextImputDialogButtonOkClick;
        }

        ///<param name="nameList">
        /// List of existing names of the components to avoid duplication.
        ///</param>
        ///<param name="entityName">
        /// Current name of the entity to be renamed.
        ///</param>
        ///<param name="titleText">
        /// Main window title text.
        ///</param>
        public AMTextInputDialog(string titleText, string entityName, IEnumerable<string> nameList)
        {
            InitializeComponent();
            // Copied into a new list, so later changes to the caller's sequence do not affect the
            // duplicate check.
            listOfNames = new List<string>(nameList);
            this.titleText = titleText;
            //Dialog title
            Text = titleText;
            //The text which will be showed in TextBox.
            initialString = entityName;
            ButtonOkText = "Rename";
            //To Identify rename operation caused.
            renameToggle = true;
            ButtonOkClick += TextImputDialogButtonOkClick;

            // Check name if we asking for a Package name
            if (titleText == "Package name")
            {
                // The live package-name check is attached only when the title is exactly this
                // string.
                inputTextBox.TextChanged += InputTextBoxOnTextChanged;
            }

            this.inputTextBox.SelectAll();
            // Sized from the entity name, which must not be null because CalculateFormWidth reads
            // its Length.
            ClientSize = new System.Drawing.Size(CalculateFormWidth(entityName), 90);
            // In case of regular rename -> puts previous name into the input text box.
            inputTextBox.Text = entityName;
        }

        /// <summary>
        /// Estimates 7 pixels per character and clamps the result to 192..800; for example, 20
        /// characters gives 140, which becomes 192, and 50 characters gives 350.
        /// </summary>
        private static int CalculateFormWidth(string inputName)
        {
            if (inputName.Length == 0)
            {
                return 192;
            }
            // 1 letter = 7 pixels
            var s = inputName.Length * 7;
            if (s <= 192)
            {
                return 192;
            }
            if (s > 800)
            {
                return 800;
            }
            return s;
        }

        private void InputTextBoxOnTextChanged(object sender, EventArgs eventArgs)
        {
            // Runs on every keystroke; OK stays disabled until the name passes again.
            if (!UIDataController.Controller.Manager.ValidatePackageName(inputTextBox.Text))
            {
                ButtonOkEnabled = false;
                toolTip.ToolTipIcon = ToolTipIcon.Warning;
                toolTip.ToolTipTitle = @"Warning:";
                toolTip.Show(String.Format("Package name cannot contain any of the following characters: /\\[]:;|=+*?<>@\"", Array.Empty<object>()), inputTextBox, 0, 20, 5000);
            }
            else
            {
                ButtonOkEnabled = true;
            }
        }

        ///<summary>
        /// OK (confirmation) button click.
        ///</summary>
        private void TextImputDialogButtonOkClick(object sender, EventArgs e)
        {
            // The case-insensitive match comes first so that a case-only change is returned as OK
            // without the duplicate check, because the list would still hold the old name in other
            // casing.
            if (inputTextBox.Text.Equals(initialString, StringComparison.OrdinalIgnoreCase))
            {
                // An exact match means nothing changed and is reported as Cancel; a case-only
                // difference is reported as OK.
                DialogResult = inputTextBox.Text == initialString ? DialogResult.Cancel : DialogResult.OK;
                Close();
                return;
            }

            if (!renameToggle)
            {
                // Only null or empty text is rejected here; text made of spaces only passes.
                if (string.IsNullOrEmpty(inputTextBox.Text))
                {
                    RadMessageBox.Show("Please enter text", @"Empty text field", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
                else
                {
                    DialogResult = DialogResult.OK;
                    Close();    
                }
            }
            else
            {
                // Validate if included in list and dismiss operation if it's true
                if (ValidateName())
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        private void AMTextInputDialogLoad(object sender, EventArgs e)
        {
            inputTextBox.Select();
        }
        
        /// <summary>
        /// Trims spaces only, not other whitespace, before the empty and duplicate checks, and
        /// shows an error box on failure.
        /// </summary>
        private bool ValidateName()
        {
            var overratedNameResult = true;
            if (string.IsNullOrEmpty(inputTextBox.Text.TrimEnd(' ').TrimStart(' ')))
            {
                RadMessageBox.Show(titleText + @" name cannot be empty", @"Empty " + titleText + @"name", MessageBoxButtons.OK, RadMessageIcon.Error);
                overratedNameResult = false;
            }
            else if (listOfNames.Any(n => n.Equals(inputTextBox.Text.TrimEnd(' ').TrimStart(' '), StringComparison.OrdinalIgnoreCase)))
            {
                RadMessageBox.Show(titleText + @" with this name already exists", @"Existing " + titleText + @" name", MessageBoxButtons.OK, RadMessageIcon.Error);
                overratedNameResult = false;
            }
            return overratedNameResult;
        }
    }
}
