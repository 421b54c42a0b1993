/*
 * Lets the user build a pool of available computers (typed in, generated, imported from a CSV file
 * or picked from Active Directory) and move them between an available list and an assigned list
 * for the collection identified by CollectionId. Storage is left to subclasses through virtual
 * hooks that the base leaves empty. OnLoad calls LoadData, which wraps the hook results in two
 * BindingLists and binds them. Later adds and moves change those lists in place and rebind them.
 * The _programmaticSelection flag makes SetButtonState skip work while selections are cleared in
 * code, so the buttons are recomputed only once afterwards.
 */
namespace BraviDor.UI.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using BraviDor.Data;
    using BraviDor.Data.Exceptions;
    using BraviDor.UI.Common.Commands;
    using BraviDor.UI.Controls.AMControllers.AMControllerInterfaces;
    using BraviDor.UI.Controls.AMDialogs;
    using BraviDor.UI.Data;
    using CubicOrange.Windows.Forms.ActiveDirectory;
    using Telerik.WinControls;
    using Telerik.WinControls.UI;
    using Telerik.WinControls.UI.Data;
    using ActiveDirectoryObject = BraviDor.Data.Types.ActiveDirectoryObject;

    public abstract partial class AMManageComputersControl : UserControl, IMultipleComputerReceiver
    {
        #region Fields

        /// <summary>
        /// Rebuilt from the hooks on every LoadData; adds, imports and moves append to these lists
        /// in place, so they must not be null when those paths run.
        /// </summary>
        protected BindingList<Computer> DataSourceAvailableComputers;
        protected BindingList<Computer> DataSourceAssignedComputers;

        private readonly ToolTip _toolTip1;
        /// <summary>
        /// Set for the length of a text-box add so that clearing the text box (which raises
        /// TextChanged with empty, invalid text) does not pop up the warning tooltip.
        /// </summary>
        private bool _isAdding;
        /// <summary>
        /// While true, SetButtonState returns at once, so clearing both selections in code does not
        /// recompute the buttons halfway through; the caller recomputes them afterwards.
        /// </summary>
        private bool _programmaticSelection; // this is used to check if the selected index of the listbox is changed programatically

        #endregion Fields

        #region Properties

        public Guid CollectionId { get; set; }
        public string CollectionName { get; set; }

        protected int AssignedComputersListControlSelectedIndex
        {
            // Reports -1 when the list control is null, matching the list's own "no selection"
            // value; the setter has no such guard.
            get => assignedComputersListControl?.SelectedIndex ?? -1;

            set => assignedComputersListControl.SelectedIndex = value;
        }

        #endregion Properties

        #region Constructors

        protected AMManageComputersControl()
        {
            // Must run first, because every control used below is created inside
            // InitializeComponent.
            InitializeComponent();

            // Set the add button's enabled flag to false until the textbox has input
            buttonAddToList.Enabled = false;

            // Pass control to processor on form load
            Load += OnLoad;

            // Set initial focus to the textbox the first time the form is loaded
            textBoxComputerName.Select();

            // Event handlers
            textBoxComputerName.TextChanged += TextBoxComputerNameOnTextChanged;
            textBoxComputerName.KeyDown += TextBoxComputerNameOnKeyDown;
            assignedComputersListControl.SelectedIndexChanged += AssignedComputersListControlOnSelectedIndexChanged;
            availableComputersListControl.SelectedIndexChanged += AvailableComputersListControlOnSelectedIndexChanged;
            availableComputersListControl.KeyDown += AvailableComputersListControlOnKeyDown;
            assignedComputersListControl.KeyDown += AssignedComputersListControlOnKeyDown;

            // Created before SetUpToolTips, which needs it; the text-box handler later reuses the
            // same tooltip for its validation warning.
            _toolTip1 = new ToolTip();
            SetUpToolTips();
        }
        #endregion Constructors

        #region Virtual Methods

        /// <summary>
        /// The base does nothing. Callers rely on an exception thrown here stopping the add before
        /// the computer reaches the list: ButtonAddToListOnClick catches any exception, and the AD
        /// import catches ObjectAlreadyExistsException for each item.
        /// </summary>
        protected virtual void AddComputer(Computer computer)
        {
        }

        /// <summary>
        /// The base returns an empty list, so LoadData leaves the available list unbound.
        /// </summary>
        protected virtual List<Computer> GetAvailableComputers()
        {
            return new List<Computer>();
        }

        protected virtual List<Computer> GetCollectionComputers()
        {
            return new List<Computer>();
        }

        protected virtual void DeleteComputer(Guid id)
        {
        }

        protected virtual void ValidateComputer(Computer computer)
        {
        }
        #endregion Virtual Methods

        private void SetUpToolTips()
        {
            _toolTip1.SetToolTip(buttonAddToList, "Add a computer to the environment.");
            _toolTip1.SetToolTip(buttonRemove, "Remove selected computers from the environment.");
            _toolTip1.SetToolTip(buttonGenerate, "Auto-generate computers for the environment.");
            _toolTip1.SetToolTip(buttonImportComputers, "Import computers from a CSV file into the environment.");
            _toolTip1.SetToolTip(buttonImportFromAd, "Import computers from AD into the environment.");
            _toolTip1.SetToolTip(moveLeftButton, "Unassign selected computers");
            _toolTip1.SetToolTip(moveLeftAllButton, "Unassign all computers of the collection");
            _toolTip1.SetToolTip(moveRightButton, "Assign selected computers to the collection");
            _toolTip1.SetToolTip(moveRightAllButton, "Assign all available computers to the collection");
        }

        #region Data Loading

        /// <summary>
        /// Rebuilds both lists from the hooks. DataSource is assigned only when a list has entries;
        /// an empty one is bound later, when an add, import or move reassigns DataSource.
        /// </summary>
        protected void LoadData()
        {
            availableComputersListControl.Items.Clear();
            DataSourceAvailableComputers = new BindingList<Computer>(GetAvailableComputers());

            if (DataSourceAvailableComputers.Count > 0)
            {
                availableComputersListControl.DataSource = DataSourceAvailableComputers;
            }

            assignedComputersListControl.Items.Clear();
            DataSourceAssignedComputers = new BindingList<Computer>(GetCollectionComputers());

            if (DataSourceAssignedComputers.Count > 0)
            {
                assignedComputersListControl.DataSource = DataSourceAssignedComputers;
            }

            SetButtonState();
        }

        /// <summary>
        /// AddComputer runs first, so if it throws, the binding list and the text box stay
        /// unchanged. Clearing the text then raises TextChanged, which disables the add button
        /// again. Reassigning DataSource binds the list even if it was empty at load. The selection
        /// is cleared under the flag, and then the new entry is selected with the flag off, so that
        /// change does update the buttons.
        /// </summary>
        private void AddComputerToEnvironmentAndListControl(Computer computer)
        {
            AddComputer(computer);
            DataSourceAvailableComputers.Add(computer);

            //remove name from input text box after successful add
            textBoxComputerName.Text = "";

            availableComputersListControl.DataSource = DataSourceAvailableComputers;

            // After the computer has been added, we unselect the selected item(s) and once again select the computer that was added
            this._programmaticSelection = true;
            availableComputersListControl.SelectedItem = null;
            this._programmaticSelection = false;

            availableComputersListControl.SelectedIndex = availableComputersListControl.Items.IndexOf(computer.Name);
        }

        /// <summary>
        /// This method is used to enable or disable buttons based on selection changes made in the list controls.
        /// </summary>
        protected virtual void SetButtonState()
        {
            // Example: three available computers, none selected, and an empty assigned list.
            // Remove and ">" are disabled, ">>" is enabled, and "<" and "<<" are disabled.
            if (_programmaticSelection)
            {
                return;
            }
            var selection = availableComputersListControl.SelectedIndex != -1;

            buttonRemove.Enabled = selection;
            moveRightButton.Enabled = selection;

            selection = assignedComputersListControl.SelectedIndex != -1;

            moveLeftButton.Enabled = selection;

            moveLeftAllButton.Enabled = assignedComputersListControl.Items.Any();
            moveRightAllButton.Enabled = availableComputersListControl.Items.Any();
        }

        /// <summary>
        /// With toAssign true, items move from the available list to the assigned list and get
        /// CollectionId; with false they move back and get Guid.Empty. Callers pass a copy made
        /// with ToList, so removing entries from Items inside the loop does not change the sequence
        /// being walked. Both selections are cleared at the end.
        /// </summary>
        protected virtual void MoveComputers(List<RadListDataItem> computers, bool toAssign)
        {
            if (toAssign)
            {
                foreach (var radListDataItem in computers)
                {
                    availableComputersListControl.Items.Remove(radListDataItem);

                    var cdig = (Computer)radListDataItem.DataBoundItem;
                    DataSourceAssignedComputers.Add(cdig);

                    SetParentIdForComputer(cdig, CollectionId);
                }

                // Reassigned so the target list is bound even if it was empty and unbound when
                // loaded.
                assignedComputersListControl.DataSource = DataSourceAssignedComputers;
            }
            else
            {
                foreach (var radListDataItem in computers)
                {
                    assignedComputersListControl.Items.Remove(radListDataItem);

                    var cdig = (Computer)radListDataItem.DataBoundItem;
                    DataSourceAvailableComputers.Add(cdig);

                    SetParentIdForComputer(cdig, Guid.Empty);
                }

                availableComputersListControl.DataSource = DataSourceAvailableComputers;
            }

            ResetListControlSelections();
        }

        /// <summary>
        /// Both selections are cleared with the flag set, so neither SelectedIndexChanged event
        /// recomputes the buttons; they are then recomputed once against the final state.
        /// </summary>
        private void ResetListControlSelections()
        {
            _programmaticSelection = true;
            availableComputersListControl.SelectedItem = null;
            assignedComputersListControl.SelectedItem = null;
            _programmaticSelection = false;

            SetButtonState();
        }

        /// <summary>
        /// Entry point for other code that holds this control as a receiver. It only appends to the
        /// binding list and rebinds it; it does not call the AddComputer hook or change the
        /// selection. LoadData must have run first.
        /// </summary>
        public void AddMultipleComputers(List<Computer> computersList)
        {
            foreach (var computer in computersList)
            {
                DataSourceAvailableComputers.Add(computer);
            }

            availableComputersListControl.DataSource = DataSourceAvailableComputers;
        }
        #endregion Data Loading

        #region Validation

        /// <summary>
        /// This computer name validation method checks that the computer name is a valid DNS host name
        /// and that none of its dot-separated labels is longer than 15 characters.
        /// </summary>
        /// <param name="computerName">computer name to be validated</param>
        /// <returns>boolean value that depicts whether the string is a valid computer name</returns>
        private bool ValidateComputerName(string computerName)
        {
            // Each dot-separated label may be at most 15 characters. Example: "host01.corp.local"
            // splits into labels of 6, 4 and 5 characters, which passes; a single 16-character
            // name fails.
            bool labelsAreValid = computerName.Split('.').Aggregate(
                true, (current, token) => current && token.Length <= 15);

            // Uri.CheckHostName rejects names with spaces or most punctuation. For an empty string
            // it returns Unknown, so empty input is also invalid.
            return Uri.CheckHostName(computerName) == UriHostNameType.Dns && !string.IsNullOrEmpty(computerName) &&
                   labelsAreValid;
        }
        #endregion Validation

        #region Methods

        /// <summary>
        /// The base only changes the in-memory object; subclasses can override this to store the
        /// new owner.
        /// </summary>
        protected virtual void SetParentIdForComputer(Computer computer, Guid id)
        {
            computer.CollectionId = id;
        }

        /// <summary>
        /// Runs only after the user confirms. SelectedItems is copied first, because removing items
        /// changes the selection. Each item's DeleteComputer hook runs before its list entry is
        /// removed, so if the hook throws, that item and every later one stay in the list.
        /// </summary>
        private void DeleteAvailableComputers()
        {
            if (RadMessageBox.Show("Are you sure you want to delete selected items?", "Confirm delete", MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
            {
                foreach (var radListDataItem in availableComputersListControl.SelectedItems.ToList())
                {
                    DeleteComputer(((Computer)radListDataItem.DataBoundItem).Id);
                    availableComputersListControl.Items.Remove(radListDataItem);
                }
            }
        }
        #endregion Methods

        #region Event Processors

        private void AvailableComputersListControlOnSelectedIndexChanged(object sender,
                                                                         PositionChangedEventArgs positionChangedEventArgs)
        {
            SetButtonState();
        }

        private void AssignedComputersListControlOnSelectedIndexChanged(object sender,
                                                                        PositionChangedEventArgs positionChangedEventArgs)
        {
            SetButtonState();
        }

        /// <summary>
        /// The label is set before loading the data. The selection reset afterwards clears whatever
        /// the data binding may have selected and sets the buttons from a clean state.
        /// </summary>
        protected void OnLoad(object sender, EventArgs eventArgs)
        {
            if (!string.IsNullOrEmpty(CollectionName))
            {
                assignedComputersLabel.Text = $"{CollectionName}'s computers:";
            }

            LoadData();

            // Prevent a selection from being made in the ListControl as a result of data binding when computers are loaded into the page
            ResetListControlSelections();
        }

        private void TextBoxComputerNameOnTextChanged(object sender, EventArgs eventArgs)
        {
            bool isValid = ValidateComputerName(textBoxComputerName.Text);
            // Example: entering "my pc" fails the DNS check. Unless an add is in progress, a
            // warning is shown 20 pixels below the box for 60000 ms (60 seconds). A valid name
            // clears the title and icon and hides the warning. The add button always follows the
            // result.
            _toolTip1.ShowAlways = true;

            if (!isValid)
            {
                if (!_isAdding)
                {
                    _toolTip1.ToolTipIcon = ToolTipIcon.Warning;
                    _toolTip1.ToolTipTitle = "Warning:";

                    _toolTip1.Show("Computer names may not be longer than 15 characters and cannot include spaces or any of the following characters: {|}~[\\]^':;<=>?@!\"#$%`()+/.,*&",
                        textBoxComputerName, 0, 20, 60000);
                }
            }
            else
            {
                _toolTip1.ToolTipIcon = ToolTipIcon.None;
                _toolTip1.ToolTipTitle = "";
                _toolTip1.SetToolTip(textBoxComputerName, "");
                _toolTip1.Hide(textBoxComputerName);
            }

            buttonAddToList.Enabled = isValid;
        }

        private void TextBoxComputerNameOnKeyDown(object sender, KeyEventArgs e)
        {
            // Enter with an invalid name is ignored; with a valid name it takes the same path as
            // the add button.
            if (e.KeyCode == Keys.Enter && ValidateComputerName(textBoxComputerName.Text))
            {
                ButtonAddToListOnClick(sender, e);
            }
        }

        private void ButtonAddToListOnClick(object sender, EventArgs e)
        {
            try
            {
                // The flag is cleared on both the success path and the failure path. On failure,
                // the text is cleared while the flag is still set, so no warning appears for the
                // now-empty box.
                _isAdding = true;

                Computer computer = new Computer
                {
                    CollectionId = Guid.Empty,
                    Id = Guid.NewGuid(),
                    Name = textBoxComputerName.Text,
                };

                AddComputerToEnvironmentAndListControl(computer);
                _isAdding = false;
            }
            catch (Exception ex)
            {
                AMMessageBox.ShowErrorMessage(ex);
                textBoxComputerName.Text = "";
                _isAdding = false;
            }
        }

        private void ButtonRemoveOnClick(object sender, EventArgs e)
        {
            // Remove works only on the available list; with nothing selected, a message is shown
            // and nothing is deleted.
            if (availableComputersListControl.SelectedItems.Count == 0)
            {
                RadMessageBox.Show("Select at least one item to remove.", "Remove item", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }

            DeleteAvailableComputers();
        }

        private void ButtonGenerateOnClick(object sender, EventArgs e)
        {
            // The dialog calls the AddComputer hook for each computer it creates. LoadData then
            // reloads both lists from the hooks, so generated computers appear only if
            // GetAvailableComputers returns them.
            using (var generateComputersForm = new GenerateComputersForm { AddComputerAction = AddComputer })
            {
                generateComputersForm.ShowDialog();
            }

            LoadData();
        }

        private void ButtonImportComputersOnClick(object sender, EventArgs e)
        {
            OpenFileDialog f = new OpenFileDialog { Title = "Select CSV File", Filter = "CSV files|*.csv" };
            if (f.ShowDialog() == DialogResult.OK)
            {
                List<string> data = new List<string>();

                try
                {
                    // Only the first element returned by the parser is used as the list of names.
                    var list = CsvParser.Parse(f.FileName, true).FirstOrDefault();

                    if (list != null)
                    {
                        data = list.ToList();
                    }
                }
                catch (System.IO.IOException)
                {
                    AMMessageBox.ShowWarningMessage("File is in use, please close it before selecting");
                }
                catch (Exception)
                {
                    AMMessageBox.ShowWarningMessage("Reading file error, please check your file integrity");
                }

                // Reached with empty data when the file has no records or when reading it failed.
                // In either case no dialog opens.
                if (!data.Any())
                {
                    return;
                }

                // The dialog gets the file name, the parsed names and this control as its
                // receiver, and adds computers through the same AddComputer hook.
                using (var icd = new ImportComputerListDialog(f.FileName, data, this))
                {
                    icd.AddComputerAction = AddComputer;
                    icd.ShowDialog();
                }
            }
        }

        private void ButtonImportFromAdOnClick(object sender, EventArgs e)
        {
            try
            {
                DirectoryObjectPickerDialog dop = new DirectoryObjectPickerDialog
                {
                    AllowedLocations = Locations.JoinedDomain | Locations.EnterpriseDomain | Locations.ExternalDomain,
                    AllowedObjectTypes = CubicOrange.Windows.Forms.ActiveDirectory.ObjectTypes.Computers,
                    MultiSelect = true,
                };

                if (dop.ShowDialog(ParentForm) == DialogResult.OK)
                {
                    // Returns when the picker's first selection has no path, even if other objects
                    // were chosen.
                    if (string.IsNullOrEmpty(dop.SelectedObject.Path))
                    {
                        return;
                    }

                    // One object is reused for the whole loop; only its Path changes for each
                    // selected computer.
                    var adObject = new ActiveDirectoryObject
                    {
                        Path = string.Empty,
                        Types = BraviDor.Data.Plugins.ActiveDirectory.ObjectTypes.Computers
                    };

                    foreach (var obj in dop.SelectedObjects)
                    {
                        try
                        {
                            adObject.Path = obj.Path;

                            // Remove the domain part of entries added as 'domain\computerName'
                            var nameWithDomainFromAD = adObject.GetName();
                            // Example: "CORP\PC01" becomes "PC01". A name without a backslash is
                            // used as is.
                            var name = nameWithDomainFromAD.Contains("\\") ? nameWithDomainFromAD.Split('\\')[1] : nameWithDomainFromAD;

                            // Names that fail validation are skipped without a message.
                            if (ValidateComputerName(name))
                            {
                                Computer computer = new Computer {Id = Guid.NewGuid(), Name = name};
                                AddComputerToEnvironmentAndListControl(computer);
                            }
                        }
                        catch (ObjectAlreadyExistsException ex)
                        {
                            AMMessageBox.ShowErrorMessage(ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AMMessageBox.ShowErrorMessage(ex.Message);
            }
        }

        private void AssignedComputersListControlOnKeyDown(object sender, KeyEventArgs e)
        {
            // In the assigned list, Delete unassigns the selected computers (moves them back to
            // the available list) rather than deleting them. With nothing selected, only the
            // selection reset runs.
            if (e.KeyData == Keys.Delete)
            {
                MoveComputers(assignedComputersListControl.SelectedItems.ToList(), false);
            }
        }

        private void AvailableComputersListControlOnKeyDown(object sender, KeyEventArgs e)
        {
            // In the available list, Delete permanently deletes, after the same confirmation the
            // Remove button asks for.
            if (e.KeyData == Keys.Delete && availableComputersListControl.SelectedItems.Any())
            {
                DeleteAvailableComputers();
            }
        }

        private void MoveLeftButtonOnClick(object sender, EventArgs e)
        {
            MoveComputers(assignedComputersListControl.SelectedItems.ToList(), false);
        }

        private void MoveLeftAllButtonOnClick(object sender, EventArgs e)
        {
            // Copies every item, not just the selected ones, into the list passed to
            // MoveComputers.
            MoveComputers(assignedComputersListControl.Items.ToList(), false);
        }

        private void MoveRightButtonOnClick(object sender, EventArgs e)
        {
            MoveComputers(availableComputersListControl.SelectedItems.ToList(), true);
        }

        private void MoveRightAllButtonOnClick(object sender, EventArgs e)
        {
            // Assigns every available computer, whatever is selected.
            MoveComputers(availableComputersListControl.Items.ToList(), true);
        }

        /// <summary>
        /// Lets subclasses batch changes to the assigned list; each call must be paired with
        /// EndUpdateAssignedComputersListControl.
        /// </summary>
        protected void BeginUpdateAssignedComputersListControl()
        {
            assignedComputersListControl.BeginUpdate();
        }

        protected void EndUpdateAssignedComputersListControl()
        {
            assignedComputersListControl.EndUpdate();
        }

        #endregion Event Processors
    }
}
