namespace BraviDor.UI.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using BraviDor.Data;
    using BraviDor.UI.Controls.AMControllers.AMControllerInterfaces;
    using BraviDor.UI.Data;
    using Telerik.WinControls.UI;

    /// <summary>
    /// Shows the computer names read from a CSV file, each with whether it can be imported, and
    /// adds the ticked ones to the environment through AddComputerAction. The computers added are
    /// handed to the receiver in one call.
    /// </summary>
    public class ImportComputerListDialog : AMDialog
    {
        private const string StatusReady = "Ready";
        private const string StatusInvalidName = "Invalid name";
        private const string StatusExists = "Already exists";
        private const string StatusDuplicate = "Listed twice";

        private readonly IMultipleComputerReceiver _receiver;
        private RadLabel labelFile;
        private ListView listViewComputers;
        private ColumnHeader columnName;
        private ColumnHeader columnStatus;
        private RadLabel labelCount;

        private ImportComputerListDialog()
        {
            InitializeComponent();
            ButtonOkText = "Import";
            ButtonOkClick += ButtonImportClick;
        }

        /// <param name="fileName">The CSV file the names were read from, shown as the source.</param>
        /// <param name="computerNames">The names, in file order.</param>
        /// <param name="receiver">Gets the computers that were added.</param>
        public ImportComputerListDialog(string fileName, List<string> computerNames, IMultipleComputerReceiver receiver)
            : this()
        {
            _receiver = receiver;
            labelFile.Text = "Computers in " + Path.GetFileName(fileName) + ":";
            FillList(computerNames ?? new List<string>());
        }

        /// <summary>
        /// Adds one computer to the environment; it throws when the computer cannot be added.
        /// </summary>
        public GenerateComputersForm.AddComputer AddComputerAction { get; set; }

        /// <summary>
        /// A name can be imported when it is a valid computer name that the environment and the
        /// earlier lines of the file do not have yet (compared without regard to case). Only those
        /// rows are ticked and can be ticked.
        /// </summary>
        private void FillList(IEnumerable<string> computerNames)
        {
            var existingNames = new HashSet<string>(
                UIDataController.Controller.Environment.Computers.Select(c => c.Name),
                StringComparer.OrdinalIgnoreCase);
            var listedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            listViewComputers.BeginUpdate();
            foreach (var name in computerNames.Select(n => n.Trim()))
            {
                string status;
                if (!ValidateComputerName(name))
                {
                    status = StatusInvalidName;
                }
                else if (existingNames.Contains(name))
                {
                    status = StatusExists;
                }
                else if (!listedNames.Add(name))
                {
                    status = StatusDuplicate;
                }
                else
                {
                    status = StatusReady;
                }

                var item = new ListViewItem(new[] { name, status }) { Tag = status == StatusReady };
                item.Checked = status == StatusReady;
                if (status != StatusReady)
                {
                    item.ForeColor = Color.Gray;
                }
                listViewComputers.Items.Add(item);
            }
            listViewComputers.EndUpdate();
            UpdateCount();
        }

        /// <summary>
        /// Same rule as the other computer dialogs: a DNS host name whose dot-separated labels have
        /// at most 15 characters.
        /// </summary>
        private static bool ValidateComputerName(string computerName)
        {
            var labelsAreValid = computerName.Split('.').Aggregate(true, (current, token) => current && token.Length <= 15);

            return Uri.CheckHostName(computerName) == UriHostNameType.Dns && !string.IsNullOrEmpty(computerName) && labelsAreValid;
        }

        private void ListViewComputersItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Rows that cannot be imported keep their empty box.
            if (!(bool)listViewComputers.Items[e.Index].Tag)
            {
                e.NewValue = CheckState.Unchecked;
            }
        }

        private void ListViewComputersItemChecked(object sender, ItemCheckedEventArgs e)
        {
            UpdateCount();
        }

        private void UpdateCount()
        {
            var count = listViewComputers.CheckedItems.Count;
            labelCount.Text = string.Format("{0} of {1} computers will be imported.", count, listViewComputers.Items.Count);
            ButtonOkEnabled = count > 0;
        }

        /// <summary>
        /// Adds the ticked computers one by one, unassigned. A computer that cannot be added is
        /// skipped and reported at the end; the others are still handed to the receiver.
        /// </summary>
        private void ButtonImportClick(object sender, EventArgs e)
        {
            var added = new List<Computer>();
            var errors = new List<string>();
            Cursor = Cursors.WaitCursor;
            try
            {
                foreach (ListViewItem item in listViewComputers.CheckedItems)
                {
                    var computer = new Computer { Id = Guid.NewGuid(), Name = item.Text, CollectionId = Guid.Empty };
                    try
                    {
                        AddComputerAction?.Invoke(computer);
                        added.Add(computer);
                    }
                    catch (Exception ex)
                    {
                        errors.Add(computer.Name + ": " + ex.Message);
                    }
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            if (added.Any())
            {
                _receiver?.AddMultipleComputers(added);
            }

            if (errors.Any())
            {
                AMMessageBox.ShowErrorMessage(this, "Some computers could not be imported:" + System.Environment.NewLine + string.Join(System.Environment.NewLine, errors));
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            labelFile = new RadLabel();
            listViewComputers = new ListView();
            columnName = new ColumnHeader();
            columnStatus = new ColumnHeader();
            labelCount = new RadLabel();
            ((System.ComponentModel.ISupportInitialize)panelContent).BeginInit();
            panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)labelFile).BeginInit();
            ((System.ComponentModel.ISupportInitialize)labelCount).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // panelContent
            // 
            // Sized to its final size before the anchored controls are added, so the anchors keep
            // their own sizes.
            panelContent.Size = new Size(400, 368);
            panelContent.Controls.Add(labelCount);
            panelContent.Controls.Add(listViewComputers);
            panelContent.Controls.Add(labelFile);
            // 
            // labelFile
            // 
            labelFile.Location = new Point(12, 10);
            labelFile.Name = "labelFile";
            labelFile.Size = new Size(300, 18);
            labelFile.TabIndex = 0;
            labelFile.Text = "Computers:";
            // 
            // listViewComputers
            // 
            listViewComputers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listViewComputers.CheckBoxes = true;
            listViewComputers.Columns.AddRange(new[] { columnName, columnStatus });
            listViewComputers.FullRowSelect = true;
            listViewComputers.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listViewComputers.Location = new Point(12, 34);
            listViewComputers.Name = "listViewComputers";
            listViewComputers.Size = new Size(376, 300);
            listViewComputers.TabIndex = 1;
            listViewComputers.UseCompatibleStateImageBehavior = false;
            listViewComputers.View = View.Details;
            listViewComputers.ItemCheck += ListViewComputersItemCheck;
            listViewComputers.ItemChecked += ListViewComputersItemChecked;
            // 
            // columnName
            // 
            columnName.Text = "Computer name";
            columnName.Width = 220;
            // 
            // columnStatus
            // 
            columnStatus.Text = "Status";
            columnStatus.Width = 130;
            // 
            // labelCount
            // 
            labelCount.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            labelCount.Location = new Point(12, 340);
            labelCount.Name = "labelCount";
            labelCount.Size = new Size(300, 18);
            labelCount.TabIndex = 2;
            // 
            // ImportComputerListDialog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            ClientSize = new Size(400, 400);
            Name = "ImportComputerListDialog";
            RootElement.ApplyShapeToControl = true;
            Text = "Import computers";
            ((System.ComponentModel.ISupportInitialize)panelContent).EndInit();
            panelContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)labelFile).EndInit();
            ((System.ComponentModel.ISupportInitialize)labelCount).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}
