/*
 * Lets the user pick a variable reference after typing "%%" in a text box, then puts the chosen
 * name, wrapped in percent signs, in place of the two percent signs. The constructor fills a tree
 * of groups (Generic, System, Package and Plugins), and each node's Tag holds the List<Variable>
 * that the right-hand list shows when the node is selected. The same variables are also gathered
 * in allVariables, so the filter box can search every group at once through a "Search result" node
 * that exists only while the filter has text.
 */
using BraviDor.Data;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.VariableControls;
using BraviDor.UI.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMDialogs
{
    public class VariableBrowserDialog : RadForm
    {
        /// <summary>
        /// CheckForDialog reads the text before the caret in two-character steps, so it relies on
        /// this marker being exactly two characters long.
        /// </summary>
        private const string DialogShortCut = "%%";
        /// <summary>
        /// Every variable from every group, kept as one flat list for the filter search.
        /// </summary>
        private List<Variable> allVariables;
        /// <summary>
        /// Created once and reused: it is inserted at the top of the tree while the filter has text
        /// and removed when the filter is cleared.
        /// </summary>
        private RadTreeNode searchResultsNode;

        private System.ComponentModel.IContainer components;
        private SplitContainer SplitContainerMain;
        private RadTreeView LeftTreeView;
        private RadListView ListView;
        private RadButton btnCancel;
        private RadButton btnSelect;
        private RadTextBox textBoxFilter;

        /// <summary>
        /// A key of "am_logpath" gives "%am_logpath%"; the value needs a selected item, and both OK
        /// paths check for one first.
        /// </summary>
        public string SelectedVariable => String.Format("%{0}%", ListView.SelectedItem.Key);


        public VariableBrowserDialog(Package package, Variable variableToExclude)
        {
            InitializeComponent();

            FormElement.TitleBar.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;

            searchResultsNode = new RadTreeNode("Search result") { Image = Properties.Resources.magnify_view };
            allVariables = new List<Variable>();
            // Package variables load after the defaults so that, when there are any, the Package
            // node becomes the initial selection instead of Generic.
            LoadDefaultVariables();
            LoadPackageVariables(package, variableToExclude);
            LoadGlobalPluginsVariables();
            ListView.MouseDoubleClick += ListView_MouseDoubleClick;
            KeyPreview = true;
        }

        /// <summary>
        /// Opens the dialog only when the two characters just before the caret are "%%"; for
        /// example, with the text "dir %%" and the caret at 6, Substring(4, 2) is "%%".
        /// </summary>
        public static void CheckForDialog(RadTextBox radTextBox, AbstractVariableControl abstractVariableControl)
        {
            if (!radTextBox.Text.Contains(DialogShortCut))
            {
                return;
            }

            if (radTextBox.SelectionStart < 2)
            {
                return;
            }

            if (radTextBox.Text.Substring(radTextBox.SelectionStart - 2, 2) != DialogShortCut)
            {
                return;
            }

            var location = radTextBox.PointToScreen(Point.Empty);
            // Offsets the dialog 23 pixels down so it opens just below the top edge of the text
            // box.
            location.Y += 23;

            var selectedMenuItem = AMMenuController.Controller.GetSelectedMenuItem();
            if (selectedMenuItem != null)
            {
                switch (selectedMenuItem.ContentType)
                {
                    case "Package":
                        // The variable being edited is passed on as the one to leave out of the
                        // package group.
                        var currentVariable = (abstractVariableControl != null) ? UIDataController.Controller.Environment.GetVariable(abstractVariableControl.Value.Id, abstractVariableControl.Value.ParentId) : null;
                        var variableBrowserDialog = new VariableBrowserDialog((Package)selectedMenuItem.Tag, currentVariable) { StartPosition = FormStartPosition.Manual, Location = location };
                        if (variableBrowserDialog.ShowDialog() == DialogResult.OK)
                        {
                            // Removes the two "%%" characters before the caret and inserts the
                            // reference there: "dir %%|rest" becomes "dir %am_logpath%rest".
                            radTextBox.Text = radTextBox.Text.Substring(0, radTextBox.SelectionStart - 2) + variableBrowserDialog.SelectedVariable + radTextBox.Text.Substring(radTextBox.SelectionStart);
                            // The caret goes after the last occurrence of the inserted reference
                            // in the text.
                            radTextBox.SelectionStart = radTextBox.Text.LastIndexOf(variableBrowserDialog.SelectedVariable) + variableBrowserDialog.SelectedVariable.Length;
                        }
                        break;

                    case "Collection":
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Adds two groups: the fixed built-in names, and one entry for each environment variable
        /// of the running process.
        /// </summary>
        private void LoadDefaultVariables()
        {
            var defaultCommonVariables = new List<Variable>()
            {
                new Variable() { FriendlyName = "Package name", Name = "am_pkg_name" },
                new Variable() { FriendlyName = "Package category", Name = "am_pkg_category" },
                new Variable() { FriendlyName = "AM central root path", Name = "am_files" },
                new Variable() { FriendlyName = "Environment files path", Name = "am_env_files" },
                new Variable() { FriendlyName = "Environment prefix", Name = "am_env_prefix" },
                new Variable() { FriendlyName = "Logpath", Name = "am_logpath" },
                new Variable() { FriendlyName = "Workfolder", Name = "am_workfolder" },
                new Variable() { FriendlyName = "Event name", Name = "am_evt_name" },
                new Variable() { FriendlyName = "Context", Name = "am_context" },
                new Variable() { FriendlyName = "Collection name", Name = "am_col_name" },
                new Variable() { FriendlyName = "Collection path (including parent collections)", Name = "am_col_path" },
                new Variable() { FriendlyName = "Collection id", Name = "am_col_id" },
                new Variable() { FriendlyName = "Collection type", Name = "am_col_type" },
                new Variable() { FriendlyName = "ActionSet name", Name = "am_as_name" },
                new Variable() { FriendlyName = "ActionItem name", Name = "am_ai_name" },
            };

            // Environment variables have no separate display name, so the key serves as both name
            // and friendly name.
            var systemEnvironmentVariables =
                System.Environment
                .GetEnvironmentVariables()
                .Cast<DictionaryEntry>()
                .Select(systemEnvironmentVariable =>
                    new Variable()
                    {
                        FriendlyName = systemEnvironmentVariable.Key.ToString(),
                        Name = systemEnvironmentVariable.Key.ToString()
                    })
                .ToList();

            var genericNode = new RadTreeNode("Generic") { Image = Properties.Resources.BrowseDisabled, Tag = defaultCommonVariables };
            var systemNode = new RadTreeNode("System") { Image = Properties.Resources.Environment_manager, Tag = systemEnvironmentVariables };

            allVariables.AddRange(defaultCommonVariables);
            allVariables.AddRange(systemEnvironmentVariables);

            LeftTreeView.Nodes.Add(genericNode);
            LeftTreeView.Nodes.Add(systemNode);

            genericNode.Selected = true;
        }

        /// <summary>
        /// Combines the global variables returned for the package id with the package's private
        /// variables, leaving out the excluded one. When the result is empty, the Package node is
        /// removed instead of being shown without a Tag.
        /// </summary>
        private void LoadPackageVariables(Package package, Variable variableToExclude)
        {
            var packageNode = new RadTreeNode("Package") { Image = Properties.Resources.package_type };
            LeftTreeView.Nodes.Add(packageNode);

            var globalPackageParentVariables = UIDataController.Controller.Environment.GetGlobalVariables(package.Id).Where(var => var != variableToExclude).ToList();
            var localPackageVariables = package.PrivateVariables.Where(var => var != variableToExclude).ToList();

            List<Variable> environmentVariables = new List<Variable>();

            if (globalPackageParentVariables.Count > 0 || localPackageVariables.Count > 0)
            {
                environmentVariables.AddRange(globalPackageParentVariables);
                environmentVariables.AddRange(localPackageVariables);
                allVariables.AddRange(environmentVariables);
                packageNode.Tag = environmentVariables;
            }

            if (environmentVariables.Any())
            {
                LeftTreeView.SelectedNode = packageNode;
            }
            else
            {
                LeftTreeView.Nodes.Remove(packageNode);
            }
        }

        /// <summary>
        /// Each plugin that has at least one global variable gets a child node. The Plugins parent
        /// node always holds the combined list, so selecting it lists the variables of every
        /// plugin, and an empty list when there are none.
        /// </summary>
        private void LoadGlobalPluginsVariables()
        {
            var pluginsNode = new RadTreeNode("Plugins") { Image = Properties.Resources.visible_plugin };

            var availablePlugins = UIDataController.Controller.Environment.Plugins;

            var plugingVariables = new List<Variable>();

            foreach (var plugin in availablePlugins)
            {
                var pluginNode = new RadTreeNode(plugin.Name) { Image = plugin.GetIcon() };

                var globalPluginVariables = UIDataController.Controller.Environment.GetGlobalVariables(plugin.Id);

                if (globalPluginVariables.Count > 0)
                {
                    pluginNode.Tag = globalPluginVariables;
                    pluginsNode.Nodes.Add(pluginNode);
                    plugingVariables.AddRange(globalPluginVariables);
                }
            }

            allVariables.AddRange(plugingVariables);
            pluginsNode.Tag = plugingVariables;

            LeftTreeView.Nodes.Add(pluginsNode);
        }

        /// <summary>
        /// Rebuilds the right-hand list from the node's Tag, sorted by friendly name and keyed by
        /// variable name, and preselects the first item. A node without a Tag leaves the list
        /// empty.
        /// </summary>
        private void LeftTreeView_SelectedNodeChanged(object sender, RadTreeViewEventArgs e)
        {
            ListView.Items.Clear();
            var variables = (List<Variable>)e.Node.Tag;
            if (variables != null)
            {
                foreach (var variable in variables.OrderBy(var => var.FriendlyName).ToList())
                {
                    var item = new ListViewDataItem(variable.FriendlyName) { Key = variable.Name };
                    ListView.Items.Add(item);
                }

                if (ListView.Items.Any())
                {
                    ListView.SelectedItem = ListView.Items[0];
                }
            }
        }

        /// <summary>
        /// Enter also comes here because this button is the form's AcceptButton, so the dialog can
        /// only close with OK while an item is selected.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            if (ListView.SelectedItem != null)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                AMMessageBox.ShowWarningMessage("Please atleast one variable from the dialog");
            }
        }

        private void ListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (ListView.SelectedItem == null)
            {
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Matches the filter text, ignoring case, against both Name and FriendlyName, so "log"
        /// finds both "am_logpath" and "Logpath". Emptying the filter removes the result node and
        /// selects the first node in the tree.
        /// </summary>
        private void textBoxFilter_TextChanged(object sender, EventArgs e)
        {
            if (textBoxFilter.Text != "" && allVariables.Any())
            {
                ListView.Items.Clear();
    
                if (!LeftTreeView.Nodes.Contains(searchResultsNode))
                {
                    LeftTreeView.Nodes.Insert(0, searchResultsNode);
                }

                // Selecting the node fires SelectedNodeChanged while its Tag still holds the
                // previous results, so the list is cleared again before the new matches are added.
                LeftTreeView.SelectedNode = searchResultsNode;
                ListView.Items.Clear();
                
                var searcResult = allVariables.Where(var => var.Name.ToLower().Contains(textBoxFilter.Text.ToLower()) || var.FriendlyName.ToLower().Contains(textBoxFilter.Text.ToLower())).OrderBy(var => var.FriendlyName).ToList();
                searchResultsNode.Tag = searcResult;

                foreach (var variable in searcResult)
                {
                    var item = new ListViewDataItem(variable.FriendlyName) { Key = variable.Name };
                    ListView.Items.Add(item);
                }

                if (ListView.Items.Any())
                {
                    ListView.SelectedItem = ListView.Items[0];
                    return;
                }
            }
            else if (LeftTreeView.Nodes.Contains(searchResultsNode))
            {
                LeftTreeView.Nodes.Remove(searchResultsNode);
                LeftTreeView.SelectedNode = LeftTreeView.Nodes.FirstOrDefault();
            }
        }

        /// <summary>
        /// Puts focus in the filter box so the user can type right away after the dialog opens.
        /// </summary>
        private void VariableBrowserDialog_Load(object sender, EventArgs e)
        {
            textBoxFilter.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the filter box, the split tree and list, and the two buttons, and wires their
        /// events. Select is the AcceptButton and Cancel is the CancelButton, so Enter and Escape
        /// go through them.
        /// </summary>
        private void InitializeComponent()
        {
            this.SplitContainerMain = new SplitContainer();
            this.LeftTreeView = new RadTreeView();
            this.ListView = new RadListView();
            this.btnCancel = new RadButton();
            this.btnSelect = new RadButton();
            this.textBoxFilter = new RadTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainerMain)).BeginInit();
            this.SplitContainerMain.Panel1.SuspendLayout();
            this.SplitContainerMain.Panel2.SuspendLayout();
            this.SplitContainerMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LeftTreeView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ListView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // SplitContainerMain
            // 
            this.SplitContainerMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.SplitContainerMain.Location = new Point(1, 29);
            this.SplitContainerMain.Name = "SplitContainerMain";
            this.SplitContainerMain.Panel1.Controls.Add(this.LeftTreeView);
            this.SplitContainerMain.Panel2.Controls.Add(this.ListView);
            this.SplitContainerMain.Size = new Size(314, 137);
            this.SplitContainerMain.SplitterDistance = 152;
            this.SplitContainerMain.TabIndex = 1;
            this.SplitContainerMain.TabStop = false;
            // 
            // LeftTreeView
            // 
            this.LeftTreeView.Dock = DockStyle.Fill;
            this.LeftTreeView.Location = new Point(0, 0);
            this.LeftTreeView.Name = "LeftTreeView";
            this.LeftTreeView.Size = new Size(152, 137);
            this.LeftTreeView.SpacingBetweenNodes = -1;
            this.LeftTreeView.TabIndex = 1;
            this.LeftTreeView.Text = "radTreeView1";
            this.LeftTreeView.SelectedNodeChanged += new RadTreeView.RadTreeViewEventHandler(this.LeftTreeView_SelectedNodeChanged);
            // 
            // ListView
            // 
            this.ListView.AllowEdit = false;
            this.ListView.AllowRemove = false;
            this.ListView.Dock = DockStyle.Fill;
            this.ListView.Location = new Point(0, 0);
            this.ListView.Name = "ListView";
            this.ListView.Size = new Size(158, 137);
            this.ListView.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(250, 171);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(65, 24);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSelect.Location = new Point(179, 171);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new Size(65, 24);
            this.btnSelect.TabIndex = 2;
            this.btnSelect.Text = "Select";
            this.btnSelect.Click += new EventHandler(this.btnSelect_Click);
            // 
            // textBoxFilter
            // 
            this.textBoxFilter.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxFilter.Location = new Point(1, 5);
            this.textBoxFilter.Name = "textBoxFilter";
            this.textBoxFilter.NullText = "Type here to filter";
            this.textBoxFilter.Size = new Size(314, 20);
            this.textBoxFilter.TabIndex = 0;
            this.textBoxFilter.TextChanged += new EventHandler(this.textBoxFilter_TextChanged);
            // 
            // VariableBrowserDialog
            // 
            this.AcceptButton = this.btnSelect;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.BackColor = Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(316, 198);
            this.Controls.Add(this.textBoxFilter);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.SplitContainerMain);
            this.Name = "VariableBrowserDialog";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "Variable Browser Form";
            this.ThemeName = "ControlDefault";
            this.Load += new EventHandler(this.VariableBrowserDialog_Load);
            this.SplitContainerMain.Panel1.ResumeLayout(false);
            this.SplitContainerMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainerMain)).EndInit();
            this.SplitContainerMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LeftTreeView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ListView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
