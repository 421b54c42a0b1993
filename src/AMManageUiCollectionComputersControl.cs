/*
 * Edits which computers belong to a UiCollection and keeps every change pending in memory instead
 * of writing it anywhere. New computers collect in AddedComputers, and deletions of existing ones
 * collect in RemovedComputerIds. Assignments go both into the collection's Computers list and into
 * a private _assignedComputers record. The available list is rebuilt from the environment's
 * computers minus removed and assigned ones, plus added ones. The up/down buttons reorder the
 * assigned list and Collection.Computers in step. Callers must set AddedComputers,
 * RemovedComputerIds and Collection before the base control loads data, because this class never
 * creates them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data;
using BraviDor.UI.Data.Blueprints;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Supplies the base manage-computers control with collection-specific data sources, validation
    /// and ordering.
    /// </summary>
    public class AMManageUiCollectionComputersControl : AMManageComputersControl
    {
        /// <summary>
        /// Setting this also copies the collection's Id and Name into the base CollectionId and
        /// CollectionName properties.
        /// </summary>
        private UiCollection _collection;
        /// <summary>
        /// UiComputer wrappers assigned during this editing session; they are excluded from the
        /// available list and count as taken names in ValidateComputer.
        /// </summary>
        private readonly List<UiComputer> _assignedComputers = new List<UiComputer>();

        private IContainer components;
        private Panel panelOrdering;
        private RadButton buttonUp;
        private RadButton buttonDown;

        public UiCollection Collection
        {
            get { return _collection; }

            set
            {
                _collection = value;

                // Assigning null leaves the previous CollectionId and CollectionName untouched.
                if (Collection != null)
                {
                    CollectionId = _collection.Id;
                    CollectionName = _collection.Name;
                }
            }
        }

        /// <summary>
        /// Computers created in this session but not yet part of the environment; never initialized
        /// here, so it must be assigned before AddComputer, DeleteComputer or GetAvailableComputers
        /// run.
        /// </summary>
        public List<Computer> AddedComputers { get; set; }

        /// <summary>
        /// Ids of environment computers marked for deletion; they are hidden from the available
        /// list and their names may be reused.
        /// </summary>
        public List<Guid> RemovedComputerIds { get; set; }

        #region Init

        public AMManageUiCollectionComputersControl()
        {
            InitializeComponent();

            buttonUp.Click += ButtonUpOnClick;
            buttonDown.Click += ButtonDownOnClick;
        }

        public void ReloadData()
        {
            // Re-runs the control's load handler with empty arguments so the lists are rebuilt
            // from the current pending state.
            OnLoad(this, EventArgs.Empty);
        }

        public void ResetData()
        {
            // Only forgets the session record; entries already added to Collection.Computers stay
            // there.
            _assignedComputers.Clear();
        }

        #endregion

        protected override List<Computer> GetAvailableComputers()
        {
            // At design time an empty list is returned without touching UIDataController.
            if (DesignMode)
            {
                return new List<Computer>();
            }

            // Example: the environment has A, B and C, B is in RemovedComputerIds, C is in
            // _assignedComputers, and AddedComputers holds D and C; the result is A and D, ordered
            // by name.
            return UIDataController.Controller.Environment.GetComputers(Guid.Empty)
                .Where(c => !RemovedComputerIds.Contains(c.Id) && _assignedComputers.FirstOrDefault(pc => pc.Computer.Id == c.Id) == null)
                .Union(AddedComputers.Where(added => _assignedComputers.FirstOrDefault(assigned => assigned.Computer.Id == added.Id) == null))
                .OrderBy(c => c.Name)
                .ToList();
        }

        protected override List<Computer> GetCollectionComputers()
        {
            // A null collection or a null Computers list yields an empty list rather than null.
            if (Collection != null && Collection.Computers != null)
            {
                return Collection.Computers.Select(c => c.Computer).ToList();
            }

            return new List<Computer>();
        }

        protected override void AddComputer(Computer computer)
        {
            // Validation runs first, so a duplicate name throws before anything is added.
            ValidateComputer(computer);
            AddedComputers.Add(computer);
        }

        protected override void ValidateComputer(Computer computer)
        {
            // Names are compared ordinal and case-insensitively, so "pc1" collides with "PC1".
            // Environment computers marked removed are skipped, and a null computer always passes.
            if (computer != null &&
                (UIDataController.Controller.Environment.Computers.Where(c => !RemovedComputerIds.Contains(c.Id)).Any(c => String.Equals(c.Name, computer.Name, StringComparison.OrdinalIgnoreCase)) ||
                DataSourceAvailableComputers.Any(c => String.Equals(c.Name, computer.Name, StringComparison.OrdinalIgnoreCase)) ||
                DataSourceAssignedComputers.Any(c => String.Equals(c.Name, computer.Name, StringComparison.OrdinalIgnoreCase)) ||
                _assignedComputers.Any(c => String.Equals(c.Computer.Name, computer.Name, StringComparison.OrdinalIgnoreCase))))
            {
                throw new Exception("Computer with the specified name already exists.");
            }
        }

        /// <summary>
        /// A non-empty id assigns the computer to the collection, and Guid.Empty unassigns it;
        /// nothing happens when Collection is null.
        /// </summary>
        protected override void SetParentIdForComputer(Computer computer, Guid id)
        {
            if (Collection != null)
            {
                if (Collection.Computers == null)
                {
                    // Created lazily so the first assignment to a collection without a list still
                    // works.
                    Collection.Computers = new List<UiComputer>();
                }

                if (id != Guid.Empty)
                {
                    // A new wrapper is created for each assignment and tracked in both lists so
                    // later lookups and exclusions see it.
                    var pc = new UiComputer(computer);
                    pc.Computer.CollectionId = id;

                    Collection.Computers.Add(pc);
                    _assignedComputers.Add(pc);
                }
                else
                {
                    // The wrapper is found by Computer.Id, because the passed computer is not the
                    // wrapper object stored in the list.
                    var pc = Collection.Computers.FirstOrDefault(c => c.Computer.Id == computer.Id);
                    pc.Computer.CollectionId = id;

                    Collection.Computers.Remove(pc);
#pragma warning disable 252,253
                    _assignedComputers.Remove(pc);
#pragma warning restore 252,253
                }
            }
        }

        protected override void DeleteComputer(Guid id)
        {
            // A computer that exists only in AddedComputers is simply dropped from it and never
            // recorded in RemovedComputerIds.
            var added = AddedComputers.FirstOrDefault(c => c.Id == id);
            if (added != null)
            {
                AddedComputers.Remove(added);
            }
            else
            {
                RemovedComputerIds.Add(id);
            }
        }

        protected override void SetButtonState()
        {
            base.SetButtonState();

            // The buttons are enabled for any selected row, including the first and last;
            // ChangeComputerOrder ignores moves past either end.
            bool assignedEnabled = AssignedComputersListControlSelectedIndex == -1 ? false : true;

            buttonUp.Enabled = assignedEnabled;
            buttonDown.Enabled = assignedEnabled;
        }

        #region Events

        private void ButtonUpOnClick(object sender, EventArgs eventArgs)
        {
            // Example: with row 0 selected, newIndex is -1, so no move happens.
            ChangeComputerOrder(AssignedComputersListControlSelectedIndex, AssignedComputersListControlSelectedIndex - 1);
        }

        private void ButtonDownOnClick(object sender, EventArgs eventArgs)
        {
            ChangeComputerOrder(AssignedComputersListControlSelectedIndex, AssignedComputersListControlSelectedIndex + 1);
        }
        #endregion

        /// <summary>
        /// Moves by removing and then reinserting at newIndex; for [A,B,C] moving 2 to 1, removing
        /// C gives [A,B] and inserting at 1 gives [A,C,B]. The same move is applied to
        /// Collection.Computers at the same index, and the selection follows the moved row.
        /// </summary>
        private void ChangeComputerOrder(int currentIndex, int newIndex)
        {
            if (currentIndex >= 0 && currentIndex < DataSourceAssignedComputers.Count &&
                newIndex >= 0 && newIndex < DataSourceAssignedComputers.Count)
            {
                // The update bracket keeps the list control from redrawing between the remove and
                // the insert.
                BeginUpdateAssignedComputersListControl();

                var computer = DataSourceAssignedComputers[currentIndex];
                DataSourceAssignedComputers.Remove(computer);
                DataSourceAssignedComputers.Insert(newIndex, computer);

                var uiComputer = Collection.Computers.FirstOrDefault(c => c.Computer.Id == computer.Id);
                if (uiComputer != null)
                {
                    Collection.Computers.Remove(uiComputer);
                    Collection.Computers.Insert(newIndex, uiComputer);
                }
                
                AssignedComputersListControlSelectedIndex = newIndex;
                EndUpdateAssignedComputersListControl();
            }
        }

        /// <summary>
        /// Releases designer components before the base control disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds a narrow right-docked panel holding the up and down arrow buttons beside the
        /// inherited panel1. The child indexes are set so that panel1 ends up in front of
        /// panelOrdering.
        /// </summary>
        private void InitializeComponent()
        {
            panelOrdering = new Panel();
            buttonDown = new RadButton();
            buttonUp = new RadButton();
            panelOrdering.SuspendLayout();
            ((ISupportInitialize)buttonDown).BeginInit();
            ((ISupportInitialize)buttonUp).BeginInit();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Size = new Size(504, 329);
            // 
            // panelOrdering
            // 
            panelOrdering.Controls.Add(buttonDown);
            panelOrdering.Controls.Add(buttonUp);
            panelOrdering.Dock = DockStyle.Right;
            panelOrdering.Location = new Point(504, 0);
            panelOrdering.Name = "panelOrdering";
            panelOrdering.Size = new Size(31, 329);
            panelOrdering.TabIndex = 0;
            // 
            // buttonDown
            // 
            buttonDown.Anchor = AnchorStyles.None;
            buttonDown.Image = Resources.arrow_down;
            buttonDown.ImageAlignment = ContentAlignment.MiddleCenter;
            buttonDown.Location = new Point(0, 196);
            buttonDown.Name = "buttonDown";
            buttonDown.Size = new Size(25, 25);
            buttonDown.TabIndex = 1;
            // 
            // buttonUp
            // 
            buttonUp.Anchor = AnchorStyles.None;
            buttonUp.Image = Resources.arrow_up;
            buttonUp.ImageAlignment = ContentAlignment.MiddleCenter;
            buttonUp.Location = new Point(0, 165);
            buttonUp.Name = "buttonUp";
            buttonUp.Size = new Size(25, 25);
            buttonUp.TabIndex = 0;
            // 
            // AMManageUiCollectionComputersControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            Controls.Add(panelOrdering);
            Name = "AMManageUiCollectionComputersControl";
            Controls.SetChildIndex(panelOrdering, 0);
            Controls.SetChildIndex(panel1, 0);
            panelOrdering.ResumeLayout(false);
            ((ISupportInitialize)buttonDown).EndInit();
            ((ISupportInitialize)buttonUp).EndInit();
            ResumeLayout(false);
        }
    }
}
