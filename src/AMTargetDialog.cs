/*
 * Lets the user create a Target or edit an existing one; the parameterless constructor starts a
 * new Target with a fresh Guid, while the other edits the given instance in place. The text boxes
 * and the file and folder controls are copied into that Target only when OK is clicked. The OK
 * handler also gives an id to a file or folder that has a path but none, then closes with
 * DialogResult.OK, after which callers read ReturnTarget.
 */
using System;
using BraviDor.Data.Types;

namespace BraviDor.UI.Controls
{
    public partial class AMTargetDialog : AMDialog
    {
        private readonly Target returnTarget;

        public AMTargetDialog()
        {
            InitializeComponent();

            Text = "Add Target";
            ButtonOkEnabled = false;
            // OK stays disabled until NameTextBoxTextChanged sees a non-blank name.
            returnTarget = new Target { Id = Guid.NewGuid() };
            nameTextBox.TextChanged += NameTextBoxTextChanged;
            ButtonOkClick += TargetDialogButtonOkClick;
        }

        /// <summary>
        /// The given target is returned and changed on OK. Fields are filled before TextChanged is
        /// hooked, so loading the name does not run NameTextBoxTextChanged.
        /// </summary>
        public AMTargetDialog(Target targetToEdit)
        {
            returnTarget = targetToEdit;
            InitializeComponent();
            Text = "Edit Target";
            PopulateFields(returnTarget);

            nameTextBox.TextChanged += NameTextBoxTextChanged;
            ButtonOkClick += TargetDialogButtonOkClick;
        }

        public Target ReturnTarget
        {
            get { return returnTarget; }
        }

        /// <summary>
        /// A null file or folder is shown as a new empty object.
        /// </summary>
        private void PopulateFields(Target target)
        {
            nameTextBox.Text = target.Name == string.Empty ? "" : target.Name;
            iconTextBox.Text = target.Icon == string.Empty ? "" : target.Icon;
            startMenuTextBox.Text = target.StartMenuLocation == string.Empty ? "" : target.StartMenuLocation;
            targetFileSettingValueControl1.Value = target.TargetFile ?? new BraviDor.Data.Types.File();
            workDirSettingValueControl.Value = target.Workdir ?? new Folder();
        }

        private void NameTextBoxTextChanged(object sender, EventArgs e)
        {
            // Only spaces are trimmed, so a name of only spaces keeps OK disabled while a tab
            // enables it. The name is stored untrimmed.
            ButtonOkEnabled = !string.IsNullOrEmpty(nameTextBox.Text.TrimEnd(' ').TrimStart(' '));
        }

        private void TargetDialogButtonOkClick(object sender, EventArgs e)
        {
            returnTarget.Name = nameTextBox.Text;
            returnTarget.Icon = iconTextBox.Text;
            returnTarget.StartMenuLocation = startMenuTextBox.Text;
            returnTarget.TargetFile = targetFileSettingValueControl1.Value;

            // Only a file with a path and an empty Guid gets a new id; an existing id is kept.
            if (returnTarget.TargetFile.Path != string.Empty && returnTarget.TargetFile.Id == Guid.Empty)
            {
                returnTarget.TargetFile.Id = Guid.NewGuid();
            }

            returnTarget.Workdir = workDirSettingValueControl.Value;
            if (returnTarget.Workdir.Path != string.Empty && returnTarget.Workdir.Id == Guid.Empty)
            {
                returnTarget.Workdir.Id = Guid.NewGuid();
            }

            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }
    }
}
