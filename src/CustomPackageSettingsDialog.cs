/*
 * Lets the user add a private variable (custom setting) to a Package, or edit one that exists.
 * Each of the two private constructors sets up one mode. In add mode the type drop-down swaps in a
 * matching value editor, and each accepted entry is passed to
 * CustomPackageSettingsView.AddNewVariableControl. In edit mode the type picker is hidden, the
 * Variable setter loads the existing variable, and the same object is returned, updated, when the
 * dialog closes with OK. Name checks run on every keystroke and set two flags that EnableAddButton
 * combines into the OK button state. The OK click handlers then run ValidateValues again, and add
 * mode also runs ValidateFields.
 */
#region using
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Controls.SettingValueControls;
using BraviDor.UI.Data;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using BraviDor.Data.Types;
#endregion

namespace BraviDor.UI.Controls
{
    public partial class CustomPackageSettingsDialog : AMDialog
    {
        #region Fields
        /// <summary>
        /// Must be set before Load and before any validation runs, since almost every check reads
        /// Package.PrivateVariables or Package.Id.
        /// </summary>
        public Package Package;
        /// <summary>
        /// Receives each new variable in add mode; it stays null in edit mode.
        /// </summary>
        private CustomPackageSettingsView CustomPackageSettingsView;
        #endregion

        #region Constructor
        /// <summary>
        /// Add-mode constructor. The selection handler is attached before the data source is bound,
        /// so binding, which selects the first type, can build the first value editor.
        /// </summary>
        private CustomPackageSettingsDialog()
        {
            InitializeComponent();
            comboBoxType.SelectedIndexChanged += ComboBoxTypeSelectedIndexChanged;
            // Items are the ValueTypes enum values; ComboBoxTypeSelectedIndexChanged casts each
            // SelectedItem.Value back to ValueTypes.
            comboBoxType.DataSource = Enum.GetValues(typeof(ValueTypes));
            textBoxLongName.TextChanged += TextBoxLongNameTextChanged;
            ButtonOkClick += ButtonAddClick;
            ButtonCancelClick += ButtonCloselClick;
            ButtonOkText = "Add";
            ButtonCancelText = "Close";
        }

        /// <summary>
        /// Add-mode entry point; any added variables reach the caller only through
        /// customPackageSettingsView.
        /// </summary>
        public static void ShowDialog(Package package, CustomPackageSettingsView customPackageSettingsView)
        {
            // The object initializer runs after the constructor, so neither Package nor the view
            // can be used inside the constructor.
            var dialog = new CustomPackageSettingsDialog { Package = package, CustomPackageSettingsView = customPackageSettingsView };
            dialog.ShowDialog();
            // A WinForms form shown modally is not disposed when it closes, so it is disposed
            // here.
            dialog.Dispose();
        }

        /// <summary>
        /// Rebuilds the value editor each time the setting type changes, discarding any value typed
        /// into the previous editor.
        /// </summary>
        private void ComboBoxTypeSelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            var comboBox = (RadDropDownList)sender;
            panelValue.Controls.Clear();
            var control = AMControlsFactory.CreateSettingsValueControl((ValueTypes)comboBox.SelectedItem.Value);
            valueControl = (IValueControl)control;
            // File and folder values are matched by full type name and stamped with the owning
            // package's Id.
            if (valueControl.Type.FullName == "BraviDor.Data.Types.ImportedFile")
            {
                ((ImportedFile)valueControl.Value).PackageGuid = Package.Id;

            }
            if (valueControl.Type.FullName == "BraviDor.Data.Types.ImportedFolder")
            {
                ((ImportedFolder)valueControl.Value).PackageGuid = Package.Id;

            }
            panelValue.Controls.Add(control);
        }

        #region settingDialog
        /// <summary>
        /// Builds the Display Group list from the groups of environment variables whose ParentId is
        /// this package, joined with the package's private variables, then deduplicated and sorted.
        /// For example, groups "", "Net" and "Alpha" become "Alpha", "Net", and the general group
        /// is then inserted at the top.
        /// </summary>
        private void CustomPackageSettingsDialogLoad(object sender, EventArgs e)
        {
            if (Package != null)
            {
                List<string> list = UIDataController.Controller.Environment.Variables.Where(v => v.ParentId == Package.Id)
                    .Select(v => v.VariableDisplayGroup)
                    .Union(Package.PrivateVariables.Select(v => v.VariableDisplayGroup))
                    .Distinct()
                    .OrderBy(g => g)
                    .ToList();
                // An empty group is how a variable in the general group is stored (see
                // ButtonAddClick), so it is shown as the general entry instead.
                if (list.Contains(""))
                {
                    list.Remove("");
                }
                if (list.All(gr => gr != Messages.GeneralDisplayGroup))
                {
                    list.Insert(0, Messages.GeneralDisplayGroup);
                }
                else
                {
                    list.Remove(list.FirstOrDefault(itm => itm == Messages.GeneralDisplayGroup));
                    list.Insert(0, Messages.GeneralDisplayGroup);
                }
                dropDownGroup.DataSource = list;
                // In edit mode the initializer has already set variable, so its group is applied
                // again after the list is bound, with "" shown as the general group.
                if (variable != null)
                {
                    dropDownGroup.Text = variable.VariableDisplayGroup.Equals("") ? Messages.GeneralDisplayGroup : variable.VariableDisplayGroup;
                }
            }
            comboBoxType.Select();
        }

        /// <summary>
        /// Case-insensitive duplicate check of both names against the package's private variables
        /// only. On the first clash it shows a tooltip, updates the OK button and returns to the
        /// General tab.
        /// </summary>
        private bool ValidateFields()
        {
            if (Package.PrivateVariables.Any(v => string.Equals(v.FriendlyName, textBoxLongName.Text, StringComparison.OrdinalIgnoreCase)) && !string.IsNullOrEmpty(textBoxLongName.Text))
            {
                longTextBoxAllowsAdd = false;
                toolTip.Show(string.Format("Variable display name is already in use in {0}.", Package.Name), textBoxLongName, 0, -21, toolTipDisplayTime);
                EnableAddButton();
                pageViewSettings.SelectedPage = pageViewSettings.Pages[0];
                return false;
            }
            if (Package.PrivateVariables.Any(v => string.Equals(v.Name, textBoxShortName.Text, StringComparison.OrdinalIgnoreCase)) && !string.IsNullOrEmpty(textBoxShortName.Text))
            {
                longTextBoxAllowsAdd = false;
                toolTip.Show(string.Format("Variable name is already in use in {0}.", Package.Name), textBoxShortName, 0, -21, toolTipDisplayTime);
                EnableAddButton();
                pageViewSettings.SelectedPage = pageViewSettings.Pages[0];
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs the blank and space checks, then the duplicate checks, and stops if no value editor
        /// exists yet. Only then does it build a private-scope variable.
        /// </summary>
        private void ButtonAddClick(object sender, EventArgs e)
        {
            if (!ValidateValues()) return;
            if (!ValidateFields()) return;
            if (valueControl == null) return;
            var newVariable = new Variable(Package.Id, VariableScope.Private)
            {
                Type = valueControl.Type,
                Value = valueControl.Value,
                Name = textBoxShortName.Text,
                FriendlyName = textBoxLongName.Text,
                Description = textBoxDescription.Text,
                VariableDisplayGroup = dropDownGroup.Text.Equals(Messages.GeneralDisplayGroup, StringComparison.CurrentCultureIgnoreCase) ? "" : dropDownGroup.Text,
                DisplayOrderNumber = Convert.ToInt32(radSpinEditorDisplayOrder.Value)
            };
            // The value is stamped with the package Id a second time, now on the variable's own
            // value.
            if (newVariable.Type.FullName == "BraviDor.Data.Types.ImportedFile")
            {
                ((ImportedFile)newVariable.Value).PackageGuid = Package.Id;

            }
            if (newVariable.Type.FullName == "BraviDor.Data.Types.ImportedFolder")
            {
                ((ImportedFolder)newVariable.Value).PackageGuid = Package.Id;

            }

            CustomPackageSettingsView.AddNewVariableControl(newVariable);

        }

        private void ButtonCloselClick(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #endregion

        #region Fields
        /// <summary>
        /// The editor currently in panelValue. It is replaced on a type change or by the Variable
        /// setter, and read by ButtonAddClick and the Variable getter.
        /// </summary>
        private IValueControl valueControl;
        /// <summary>
        /// The two flags are ANDed by EnableAddButton. Both start false, so OK stays disabled until
        /// both text checks have passed.
        /// </summary>
        private bool longTextBoxAllowsAdd;
        private bool shortTextBoxAllowsAdd;


        /// <summary>
        /// The variable being edited; it stays null in add mode.
        /// </summary>
        private Variable variable;
        private bool EditMode = false;
        /// <summary>
        /// Tooltip duration in milliseconds, so 5000 shows each warning for five seconds.
        /// </summary>
        private const short toolTipDisplayTime = 5000;

        #endregion
        #region Constructor
        /// <summary>
        /// Edit-mode constructor. The bool only selects this overload, and EditMode is set to true
        /// whatever its value. It hides the type picker and spacer, moves the name fields up and
        /// shortens the form.
        /// </summary>
        private CustomPackageSettingsDialog(bool Edit)
        {
            InitializeComponent();
            comboBoxType.Visible = false;
            radLabel4.Visible = false;
            panelSpacer.Visible = false;


            EditMode = true;
            textBoxLongName.TextChanged += TextBoxLongNameTextChanged;
            ButtonOkClick += ButtonSaveClick;
            ButtonOkText = "Save";
            Text = "Edit Custom Setting";
            panelMainControls.Location = new Point(0, 15);
            Height = 245;
        }
        #endregion

        #region Methods

        #region editingDialog
        /// <summary>
        /// Edit-mode entry point. On OK it returns the Variable getter's result, which is the same
        /// instance that was passed in, now updated; otherwise it returns null.
        /// </summary>
        public static Variable ShowDialog(Package package, Variable variable)
        {
            var dialog = new CustomPackageSettingsDialog(true) { Package = package, Variable = variable };
            var result = dialog.ShowDialog() == DialogResult.OK ? dialog.Variable : null;
            dialog.Dispose();
            return result;
        }

        /// <summary>
        /// The getter copies the current field and editor contents back into the stored variable.
        /// The setter loads that variable into the fields and builds an editor from its existing
        /// value.
        /// </summary>
        public Variable Variable
        {
            get
            {
                variable.Value = valueControl.Value;
                variable.Name = textBoxShortName.Text;
                variable.FriendlyName = textBoxLongName.Text;

                variable.Description = textBoxDescription.Text;
                // As when adding, choosing the general group stores an empty string.
                variable.VariableDisplayGroup = dropDownGroup.Text.Equals(Messages.GeneralDisplayGroup, StringComparison.CurrentCultureIgnoreCase) ? "" : dropDownGroup.Text;
                variable.DisplayOrderNumber = Convert.ToInt32(radSpinEditorDisplayOrder.Value);
                return variable;
            }
            private set
            {
                variable = value;
                textBoxShortName.Text = variable.Name;
                textBoxLongName.Text = variable.FriendlyName;

                textBoxDescription.Text = variable.Description;
                dropDownGroup.Text = variable.VariableDisplayGroup;
                radSpinEditorDisplayOrder.Value = variable.DisplayOrderNumber;
                panelValue.Controls.Clear();
                var control = AMControlsFactory.CreateSettingsValueControl(variable.Value);
                // List value editors are made editable when an existing list is being edited.
                var linkeditor = control as ListSettingValueControl;
                if (linkeditor != null)
                {
                    linkeditor.Editable = true;
                }

                valueControl = (IValueControl)control;
                panelValue.Controls.Add(control);

            }
        }

        /// <summary>
        /// Save checks only for blank names and spaces. Duplicate names are blocked by the
        /// text-change flags, which disable the OK button.
        /// </summary>
        private void ButtonSaveClick(object sender, EventArgs e)
        {
            if (ValidateValues())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        #endregion

        #region eventhandlers
        /// <summary>
        /// Rechecks the short name on each edit. A clash with a package variable or a Windows
        /// environment variable clears shortTextBoxAllowsAdd. It then reruns the long-name check so
        /// that both flags are current before the OK state is set.
        /// </summary>
        private void TextBoxShortNameTextChanged(object sender, EventArgs e)
        {
            Variable foundVariable = FindShortNamedVariable(textBoxShortName.Text);
            // If the name is not in any variables environment or custom settings allow updation. Can be added.
            if (foundVariable == null)
            {
                toolTip.Hide(textBoxShortName);
                shortTextBoxAllowsAdd = true;
            }
            else // if name is available in ANY of the custom settings or SYSTEM environment prevent adding.
            {
                shortTextBoxAllowsAdd = false;
                if (Package.PrivateVariables.Any(v => string.Equals(v.Name, textBoxShortName.Text, StringComparison.OrdinalIgnoreCase)) || UIDataController.Controller.Environment.Variables.Any(v => v.ParentId == Package.Id && string.Equals(v.Name, textBoxShortName.Text, StringComparison.OrdinalIgnoreCase)))
                {

                    if (!string.IsNullOrEmpty(textBoxShortName.Text))
                    {
                        toolTip.Show(string.Format("Variable named {0} is already in use on {1} {2}.", foundVariable.Name, Package.GetType().Name.ToLower(), Package.Name), textBoxShortName, 0, -21, toolTipDisplayTime);
                    }
                }
            }
            // Checks the process environment. For example, typing PATH is rejected because Windows
            // already defines that name.
            if (System.Environment.GetEnvironmentVariable(textBoxShortName.Text) != null)
            {
                shortTextBoxAllowsAdd = false;
                toolTip.Show(string.Format("Variable name {0} is already in use by Windows.", textBoxShortName.Text), textBoxShortName, 0, -21, toolTipDisplayTime);
            }
            TextBoxLongNameTextChanged(sender, e);
            EnableAddButton();
        }
        #endregion

        #region custompackagelogic
        /// <summary>
        /// Returns true only when both names are non-empty and the short name has no space. For
        /// example, a short name of "my path" fails. Every failure message is anchored to the
        /// short-name box and switches back to the General tab.
        /// </summary>
        private bool ValidateValues()
        {
            bool nonsPaceInShortName = false;
            toolTip.Hide(textBoxShortName);
            nonsPaceInShortName = !string.IsNullOrEmpty(textBoxLongName.Text) && !string.IsNullOrEmpty(textBoxShortName.Text) && !textBoxShortName.Text.Contains(" ");
            if (string.IsNullOrEmpty(textBoxLongName.Text))
            {
                toolTip.Show(string.Format("You cannot leave the Display name field blank. Please enter a display name"), textBoxShortName, 0, -21, toolTipDisplayTime);
                pageViewSettings.SelectedPage = pageViewSettings.Pages[0];
                return nonsPaceInShortName;
            }
            if (string.IsNullOrEmpty(textBoxShortName.Text))
            {
                toolTip.Show(string.Format("You cannot leave the Variable Name field blank. Please enter a Variable Name"), textBoxShortName, 0, -21, toolTipDisplayTime);
                pageViewSettings.SelectedPage = pageViewSettings.Pages[0];
                return nonsPaceInShortName;
            }
            if (textBoxShortName.Text.Contains(" "))
            {
                toolTip.Show(string.Format("Variable Name cannot contain spaces, please remove spaces"), textBoxShortName, 0, -21, toolTipDisplayTime);
                pageViewSettings.SelectedPage = pageViewSettings.Pages[0];
                return nonsPaceInShortName;
            }
            return nonsPaceInShortName;
        }

        /// <summary>
        /// Flags a display name used by another private variable, ignoring case. In edit mode the
        /// variable being edited is excluded by Id, so keeping its own name is allowed. An empty
        /// name never counts as a duplicate.
        /// </summary>
        private void TextBoxLongNameTextChanged(object sender, EventArgs e)
        {
            if (EditMode)
            {
                if (Package.PrivateVariables.Any(v => (string.Equals(v.FriendlyName, textBoxLongName.Text, StringComparison.OrdinalIgnoreCase) && v.Id != variable.Id)) && !string.IsNullOrEmpty(textBoxLongName.Text))
                {
                    // Show tooltip warning and prevent 'Save'
                    longTextBoxAllowsAdd = false;
                    toolTip.Show(string.Format("Variable display name is already in use in {0}.", Package.Name), textBoxLongName, 0, -21, toolTipDisplayTime);
                }
                else
                {
                    toolTip.Hide(textBoxLongName);
                    // Update allowed as its not in usage
                    longTextBoxAllowsAdd = true;
                }
                EnableAddButton();
            }
            else
            {
                if (Package.PrivateVariables.Any(v => string.Equals(v.FriendlyName, textBoxLongName.Text, StringComparison.OrdinalIgnoreCase)) && !string.IsNullOrEmpty(textBoxLongName.Text))
                {
                    // Show tooltip warning and prevent 'Save'
                    longTextBoxAllowsAdd = false;
                    toolTip.Show(string.Format("Variable display name is already in use in {0}.", Package.Name), textBoxLongName, 0, -21, toolTipDisplayTime);

                }
                else
                {
                    toolTip.Hide(textBoxLongName);
                    // Update allowed as its not in usage
                    longTextBoxAllowsAdd = true;
                }
                EnableAddButton();
            }
        }
        #endregion
        /// <summary>
        /// Searches the package's private variables first, then environment variables whose
        /// ParentId is this package. In edit mode it skips the edited variable's Id, and it returns
        /// null when nothing matches.
        /// </summary>
        private Variable FindShortNamedVariable(string text)
        {
            Variable foundVariable = null;
            if (EditMode)
            {
                foundVariable = Package.PrivateVariables.FirstOrDefault(v => (v.Id != variable.Id) && (string.Equals(v.Name, text, StringComparison.OrdinalIgnoreCase)))
                                ?? UIDataController.Controller.Environment.Variables.FirstOrDefault(v => (v.Id != variable.Id) && (v.ParentId == Package.Id && string.Equals(v.Name, text, StringComparison.OrdinalIgnoreCase)));

            }
            else
            {
                foundVariable = Package.PrivateVariables.FirstOrDefault(v => (string.Equals(v.Name, text, StringComparison.OrdinalIgnoreCase)))
                                ?? UIDataController.Controller.Environment.Variables.FirstOrDefault(v => (v.ParentId == Package.Id && string.Equals(v.Name, text, StringComparison.OrdinalIgnoreCase)));
            }
            return foundVariable;
        }
        /// <summary>
        /// OK is enabled only while both the display name and the variable name have passed their
        /// latest checks.
        /// </summary>
        private void EnableAddButton()
        {
            ButtonOkEnabled = (longTextBoxAllowsAdd && shortTextBoxAllowsAdd) ? true : false;
        }

        #endregion
    }
}
