/*
 * Shows a Telerik tree of package categories, built from the UIDataController environment, in one
 * of three modes picked by the non-default constructors: choosing an existing category for a
 * package, naming a new item under a chosen parent, or checking packages to add while some are
 * shown disabled. The constructors only set mode flags and event hooks. The tree is filled on
 * Load, after callers have had the chance to set ReplaceMode or the initial ids, and the node
 * remembered during filling is selected on Shown. Selection, check and text events keep the OK
 * button's state in step with the mode. The OK click validates before closing with
 * DialogResult.OK, and callers then read the outcome through the properties.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Data;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMDialogs {
    public partial class AMPackageDialog : AMDialog {
        #region Constructors
        public AMPackageDialog () {
            InitializeComponent ();
            panelContent.Padding = new Padding (10);
            AutoScaleDimensions = new SizeF (505, 298);
            MinimumSize = new Size (160, 220);
            FormBorderStyle = FormBorderStyle.Sizable;
            ShowIcon = false;
            // Filling is deferred to Load so that properties assigned after construction, such as
            // ReplaceMode, InitialPackageCategoryId and InitialPackageId, are already in place
            // when the tree is built.
            Load += AMPackageDialogLoad;
        }

        /// <summary>
        /// Category-picking mode: with both flags false, FillTreeView lists top-level categories as
        /// tree roots with no synthetic root node, and there is no name box.
        /// </summary>
        public AMPackageDialog (string packageName) : this () {
            labelSelect.Text = "Select package category for:\n " + packageName;
            needTextBox = false;
            needRootNode = false;
            ButtonOkClick += ButtonAddClick;
            Shown += AMPackageDialogShown;
        }

        /// <summary>
        /// Naming mode: DialogNames sets the title and label, and a value starting with "copy" also
        /// prepares a suggested name. needRootNode decides whether "/Root" can be chosen, which
        /// gives a new category a null parent.
        /// </summary>
        public AMPackageDialog (string display, bool needRootNode) : this () {
            needTextBox = true;
            DialogNames = display;
            RootNodeName = "/Root";
            this.needRootNode = needRootNode;
            ButtonOkClick += ButtonAddClick;
            Shown += AMPackageDialogShown;
        }

        /// <summary>
        /// Checkbox mode: packages appear under their categories with tri-state checkboxes. The
        /// list is copied, so later changes to the caller's list do not change which nodes are
        /// disabled. This is the only constructor that assigns disabledPackages.
        /// </summary>
        public AMPackageDialog (List<Package> disabledPackageList) : this () {
            labelSelect.Text = "Select packages:";
            ButtonOkClick += ButtonAddClick;
            needTextBox = false;
            RootNodeName = "/Root";
            ButtonOkText = "Add";
            Text = "Choose packages to add to layer";
            treeViewParent.NodeCheckedChanged += TreeViewParentNodeCheckedChanged;
            needCheckboxes = true;
            treeViewParent.CheckBoxes = true;
            treeViewParent.TriStateMode = true;
            disabledPackages = new List<Package> (disabledPackageList);
        }
        #endregion

        #region Public Props
        public Package Package {
            get {
                // Always a new object with a fresh Id. The category is null when nothing is
                // selected, or when the selected node is the root or a package, because the "as"
                // cast then yields null.
                var result = new Package {
                    Id = Guid.NewGuid (),
                    PackageCategory = treeViewParent.SelectedNode == null ? null : treeViewParent.SelectedNode.Tag as PackageCategory,
                    Name = textBoxName.Text
                };
                return result;
            }
        }

        public string TextBoxName {
            get { return textBoxName.Text; }
        }

        /// <summary>
        /// Reads SelectedNode without a null check, so a node must be selected before this is read.
        /// </summary>
        public PackageCategory PackageCategory {
            get {
                if (!needTextBox) {
                    return treeViewParent.SelectedNode.Tag as PackageCategory;
                }
                // In naming mode this builds a new category whose parent is the selected node's
                // category. The "/Root" node carries a null Tag, so choosing it gives a top-level
                // category.
                var pcType = new PackageCategory {
                    Id = Guid.NewGuid (),
                    Parent = (treeViewParent.SelectedNode.Tag != null) ? treeViewParent.SelectedNode.Tag as PackageCategory : null,
                    Name = textBoxName.Text
                };
                return pcType;
            }
        }

        public bool ReplaceMode { get; set; }
        public string RootNodeName { get; set; }
        public Guid InitialPackageCategoryId { get; set; }
        public Guid InitialPackageId { get; set; }

        public PackageCategory SelectedPackageCategory {
            get {
                if (treeViewParent.SelectedNode == null) {
                    return null;
                }
                // The root and "Lost and Found" nodes have a null Tag, so they also produce null
                // here.
                return (PackageCategory) treeViewParent.SelectedNode.Tag;
            }
        }

        public List<PackageCategory> CheckedPackageCategories {
            get {
                // Returns null rather than an empty list when nothing is checked.
                if (treeViewParent.CheckedNodes.Count <= 0) {
                    return null;
                }
                // Only Package tags are filtered out, so checked nodes with a null Tag, such as
                // the root or "Lost and Found", pass through the cast as null entries.
                var result = treeViewParent.CheckedNodes.Select(n => n.Tag).Where (t => !(t is Package)).Cast<PackageCategory> ().ToList ();
                return result;
            }
        }

        public List<Package> SelectedPackages {
            get {
                // In ReplaceMode the tree has no checkboxes (see the Load handler), so the result
                // comes from the selected nodes instead of the checked ones.
                if (ReplaceMode) {
                    if (treeViewParent.SelectedNodes.Count <= 0) {
                        return null;
                    }
                    // Keeps only enabled package nodes and drops any package in disabledPackages.
                    // Category nodes and nodes with a null Tag are excluded by the type test.
                    return
                        treeViewParent
                            .SelectedNodes
                            .Where (nod => nod.Enabled && nod.Tag is Package)
                            .Select (n => n.Tag)
                            .Cast<Package> ()
                            .Where (p => !disabledPackages.Contains (p))
                            .ToList ();
                }
                if (treeViewParent.CheckedNodes.Count <= 0) {
                    return null;
                }
                return
                    treeViewParent
                        .CheckedNodes
                        .Where (nod => nod.Enabled && nod.Tag is Package)
                        .Select (n => n.Tag)
                        .Cast<Package> ()
                        .Where (p => !disabledPackages.Contains (p))
                        .ToList ();
            }
        }

        public Guid SelectedPackageCategoryId {
            get {
                if (SelectedPackageCategory != null) {
                    return SelectedPackageCategory.Id;
                }
                // Guid.Empty stands for "no category": nothing is selected, or the root node is
                // selected.
                return Guid.Empty;
            }
        }


        public string DialogNames {
            get { return dialogNames; }
            set {
                // For example, "copy of Alpha" gives the title "Create new copy of Package" and
                // the suggested name "Alpha-Copy". That name is then passed to
                // Naming.GetAvailableName together with a test that reports whether any package
                // already uses a name.
                Text = string.Format ("Create new {0}", value.StartsWith ("copy") ? "copy of Package" : value);
                if (value.StartsWith ("copy")) {
                    suggestedName = value.Replace ("copy of ", "") + "-Copy";
                    suggestedName = Naming.GetAvailableName (suggestedName, name => UIDataController.Controller.Environment.Packages.Any (c => c.Name == name));
                }
                labelSelect.Text = string.Format ("Select Parent Category for \n{0}", value);
                dialogNames = value;
            }
        }

        #endregion

        #region Private methods
        private void FillTreeView () {
            // Updates are batched between BeginUpdate and EndUpdate. ExpandAll runs only after
            // EndUpdate, on the finished tree.
            treeViewParent.BeginUpdate ();
            treeViewParent.Nodes.Clear ();
            // Only category-picking mode takes this branch. Naming and checkbox modes both hang
            // everything under one synthetic root node whose Tag is null.
            if (!needRootNode && !needCheckboxes) {
                FillTreeWIthoutRoot ();
                treeViewParent.ShowLines = true;
                treeViewParent.LineColor = Color.LightSlateGray;
                treeViewParent.LineStyle = TreeLineStyle.Dot;
            } else {
                var rootNode = new RadTreeNode (RootNodeName) {
                    Tag = null
                };
                var populatedRootNode = PopulateTree (rootNode);
                treeViewParent.Nodes.Add (populatedRootNode);
                // The root is still shown in this case, but disabled so it cannot be picked. The
                // checkbox constructor leaves needRootNode false, so its root is always disabled.
                if (!needRootNode) {
                    rootNode.Enabled = false;
                }
                if (!needTextBox) {
                    if (needCheckboxes) {
                        // Packages whose PackageCategory is null have no category node of their
                        // own. PopulateTree skips them, and they are gathered under this extra
                        // node instead.
                        var lostPackagesAdded = UIDataController.Controller.Environment.Packages.Any (pack => pack.PackageCategory == null);
                        if (lostPackagesAdded) {
                            rootNode.Nodes.Add (new RadTreeNode ("Lost and Found") { Tag = null });
                        }
                    }
                }
                if (needCheckboxes) {
                    var packagesAdded = UIDataController.Controller.Environment.Packages.Where (pack => pack.PackageCategory == null).ToList ();
                    if (packagesAdded.Count > 0) {
                        treeViewParent.GetNodeByName ("Lost and Found").Font = new Font ("Segoe UI", 9F, FontStyle.Bold);
                        foreach (var package in packagesAdded) {
                            var packageNode = new RadTreeNode (package.Name) { Tag = package };
                            // Here membership uses the list's Contains, whereas PopulateTree
                            // compares by Id.
                            if (disabledPackages.Contains (package)) {
                                packageNode.Enabled = false;
                            }
                            if (InitialPackageId != Guid.Empty && packageNode.Enabled && InitialPackageId == package.Id) {
                                nodeToSelect = packageNode;
                            }
                            treeViewParent.GetNodeByName ("Lost and Found").Nodes.Add(packageNode);
                        }
                    }
                }
                // Runs after all package nodes exist, so the disabled package nodes can cascade up
                // to their categories.
                DisableCategories (populatedRootNode);
            }
            treeViewParent.EndUpdate ();
            treeViewParent.ExpandAll ();
        }

        /// <summary>
        /// A parent is disabled once every one of its children is disabled. The one-child branch is
        /// the same rule for a parent with a single child. Each parent is checked while its own
        /// children are looped over, before the recursion into a child runs, so a change made
        /// deeper in the tree is not re-checked against the parent above it.
        /// </summary>
        private void DisableCategories (RadTreeNode topNode) {
            foreach (var subNode in topNode.Nodes) {
                if (!subNode.Enabled) {
                    var parent = subNode.Parent;
                    if (parent != null) {
                        if (parent.Nodes.Count > 1) {
                            if (!parent.Nodes.Any (siblingNode => siblingNode.Enabled)) {
                                parent.Enabled = false;
                            }
                        } else {
                            parent.Enabled = false;
                        }
                    }
                }
                if (subNode.Nodes.Count > 0) {
                    DisableCategories (subNode);
                }
            }
        }

        private RadTreeNode PopulateTree (RadTreeNode node) {
            // Categories are matched by comparing the Parent reference with the node's Tag. A Tag
            // of null therefore selects the top-level categories, which is how the root node gets
            // its first level.
            var packageCategories = UIDataController.Controller.Environment.PackageCategories.Where (col => col.Parent == node.Tag);
            foreach (var col in packageCategories) {
                var curNode = new RadTreeNode (col.Name) {
                    Tag = col
                };
                if (needCheckboxes) {
                    curNode.Font = new Font ("Segoe UI", 9F, FontStyle.Bold);
                }
                // Recursion fills the whole subtree before the node is attached. It ends at
                // categories that have no child categories.
                node.Nodes.Add(PopulateTree(curNode));
                if (col.Id == InitialPackageCategoryId) {
                    nodeToSelect = curNode;
                }
            }
            if (needCheckboxes) {
                // Uncategorized packages are excluded here because they go under "Lost and Found".
                var packages = UIDataController.Controller.Environment.Packages.Where (pack => pack.PackageCategory == node.Tag && pack.PackageCategory != null);
                foreach (var package in packages) {
                    var packageNode = new RadTreeNode (package.Name) { Tag = package };
                    if (disabledPackages.Any (p => p.Id == package.Id)) {
                        packageNode.Enabled = false;
                    }
                    // Only an enabled node can become the initial selection, so a disabled package
                    // is never preselected.
                    if (InitialPackageId != Guid.Empty && packageNode.Enabled && InitialPackageId == package.Id) {
                        nodeToSelect = packageNode;
                    }
                    node.Nodes.Add (packageNode);
                }
            }
            return node;
        }

        private void FillTreeWIthoutRoot () {
            // Each top-level category becomes a tree root. Because needCheckboxes is false on this
            // path, PopulateTree adds only categories below it.
            var packageCategories = UIDataController.Controller.Environment.PackageCategories.Where (pack => pack.Parent == null);
            foreach (var pack in packageCategories) {
                var prodCatNode = new RadTreeNode (pack.Name) { Tag = pack };
                treeViewParent.Nodes.Add (prodCatNode);
                if (InitialPackageCategoryId == pack.Id) {
                    nodeToSelect = prodCatNode;
                }
                PopulateTree (prodCatNode);
            }
        }

        private void ReshapeDialog () {
            treeViewParent.CheckBoxes = false;
            // OK starts disabled and is enabled by the text or selection handlers.
            ButtonOkEnabled = false;
            ButtonOkText = "Add";
            labelName = new RadLabel {
                Location = new Point (12, 10),
                Text = string.Format ("Name for {0}:", DialogNames),
                Dock = DockStyle.Top,
                Padding = new Padding(0, 2, 0, 4)
            };
            labelSelect.Padding = new Padding(0, 4, 0, 0);
            Size = new Size (270, 420);
            labelName.TabIndex = 1;
            panelContent.Controls.Add (labelName);
            // Docked controls are laid out by z-order. Sending the label to the back and bringing
            // the tree to the front stacks the top-docked label and text box above the tree, and
            // the fill-docked tree takes the space that is left.
            labelName.SendToBack (); // Needed to show the label properly
            textBoxName = new RadTextBox{
                Size = new Size(240, 23),
                TabIndex = 3,
                Dock = DockStyle.Top
            };
            if (!string.IsNullOrEmpty (suggestedName)) {
                // The text is set before the TextChanged handler is attached, so the suggested
                // name does not enable OK here. OK is enabled later, when the Shown handler
                // selects a node.
                textBoxName.Text = suggestedName;
            }
            panelContent.Controls.Add (textBoxName);
            labelName.SendToBack (); // Needed to show text box properly
            treeViewParent.BringToFront();
            toolTip1 = new ToolTip ();
            toolTip1.SetToolTip (textBoxName, "Type in name here.");
            textBoxName.TextChanged += TextBoxNameTextChanged;
            labelSelect.Location = new Point (12, 57 - 4);
            treeViewParent.Location = new Point (12, 88);
            treeViewParent.Size = new Size (240, 263);
        }

        private bool ValidateName () {
            var needsCheck = true;
            // Only spaces are trimmed, so text made only of spaces counts as empty here, even
            // though TextChanged enables OK for it.
            if (textBoxName.Text.TrimEnd (' ').TrimStart (' ').Length == 0) {
                RadMessageBox.Show (DialogNames + " name cannot be empty", "Empty " + DialogNames + " name", MessageBoxButtons.OK, RadMessageIcon.Error);
                needsCheck = false;
            } else if ((DialogNames == "Package Category") &&
                       (UIDataController.Controller.Environment.PackageCategories.Any (packageCategory => packageCategory.Name == textBoxName.Text.TrimEnd (' ').TrimStart (' ')))) {
                RadMessageBox.Show ("Package category with this name already exists", "Existing Package category name", MessageBoxButtons.OK, RadMessageIcon.Error);
                needsCheck = false;
            } else if (((DialogNames == "Package") || (DialogNames.StartsWith ("copy"))) &&
                       ((GetParentPackages (SelectedPackageCategoryId).Any (pack => pack.Name.Equals (textBoxName.Text.TrimEnd (' ').TrimStart (' '), StringComparison.OrdinalIgnoreCase))) ||
                       GetChildPackages (SelectedPackageCategoryId).Any (pack => pack.Name.Equals (textBoxName.Text.TrimEnd (' ').TrimStart (' '), StringComparison.OrdinalIgnoreCase)))) {
                RadMessageBox.Show ("Package with this name already exists", "Existing Package name", MessageBoxButtons.OK, RadMessageIcon.Error);
                needsCheck = false;
            }
            return needsCheck;
        }

        /// <summary>
        /// Yields the packages in the category itself, then finds that category's parent by
        /// ParentId and recurses. The walk climbs one level per call and ends at a category with no
        /// parent, or at an id that matches no category.
        /// </summary>
        private IEnumerable<Package> GetParentPackages (Guid initialParentGuid) {
            foreach (var package in UIDataController.Controller.Environment.Packages.Where (p => p.PackageCategory != null && p.PackageCategory.Id == initialParentGuid)) {
                yield return package;
            }
            var prCat = UIDataController.Controller.Environment.PackageCategories.FirstOrDefault (pc => pc.Id == initialParentGuid);
            if (prCat != null && prCat.Parent != null) {
                foreach (var prodCategory in UIDataController.Controller.Environment.PackageCategories.Where (pc => pc.Id == prCat.ParentId)) {
                    foreach (var package in GetParentPackages (prodCategory.Id)) {
                        yield return package;
                    }
                }
            }
        }

        /// <summary>
        /// Yields packages in direct child categories of the given id. It then descends through
        /// every category whose parent has that id.
        /// </summary>
        private IEnumerable<Package> GetChildPackages (Guid initialParentGuid) {
            foreach (var package in UIDataController.Controller.Environment.Packages.Where (p => p.PackageCategory != null && p.PackageCategory.ParentId == initialParentGuid)) {
                yield return package;
            }
            // This lookup only tests whether any child category exists. When none does, the
            // recursion stops at this level.
            var prCat = UIDataController.Controller.Environment.PackageCategories.FirstOrDefault (pc => pc.Parent != null && pc.Parent.Id == initialParentGuid);
            if (prCat != null) {
                foreach (var prodCategory in UIDataController.Controller.Environment.PackageCategories.Where (pc => pc.Parent != null && pc.Parent.Id == initialParentGuid)) {
                    foreach (var package in GetChildPackages (prodCategory.Id)) {
                        yield return package;
                    }
                }
            }
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Runs after Load, so nodeToSelect already reflects the initial ids. Setting the selection
        /// here raises SelectedNodeChanged, which Load has already hooked, and that is how OK first
        /// becomes enabled in naming mode when a name is suggested.
        /// </summary>
        private void AMPackageDialogShown (object sender, EventArgs e) {
            if (nodeToSelect != null) {
                treeViewParent.SelectedNode = nodeToSelect;
            } else if (treeViewParent.FindNodes (RootNodeName).FirstOrDefault () != null) {
                treeViewParent.SelectedNode = treeViewParent.FindNodes (RootNodeName).FirstOrDefault ();
            }
            if (needTextBox) {
                textBoxName.Focus ();
            }
        }

        private void TreeViewParentNodeCheckedChanged (object sender, TreeNodeCheckedEventArgs e) {
            // Hooked only by the checkbox constructor.
            ButtonOkEnabled = treeViewParent.CheckedNodes.Count > 0;
        }

        private void AMPackageDialogLoad (object sender, EventArgs e) {
            if (ReplaceMode) {
                // ReplaceMode must be set before the dialog loads. Without checkboxes,
                // SelectedPackages reads the selected nodes.
                treeViewParent.CheckBoxes = false;
            }
            FillTreeView ();
            if (needTextBox) {
                ReshapeDialog ();
            }
            // Hooked after filling, so selection changes made while the tree is built do not reach
            // the handler.
            treeViewParent.SelectedNodeChanged += TreeViewParentSelectedNodeChanged;
            ButtonOkEnabled = false;
        }

        private bool ValidatePackageName (string packageName) {
            // The check runs on the text box's current text through the data manager. A failure
            // shows a warning balloon for 2000 ms just below the box.
            if (!UIDataController.Controller.Manager.ValidatePackageName (textBoxName.Text)) {
                toolTip1.ToolTipIcon = ToolTipIcon.Warning;
                toolTip1.ToolTipTitle = "Warning:";
                toolTip1.Show (string.Format ("Package name cannot contain any of the following characters: /\\[]:;|=+*?<>@\""), textBoxName, 0, 20, 2000);
                return false;
            }
            return true;
        }

        private void TextBoxNameTextChanged (object sender, EventArgs e) {
            var validateName = ValidatePackageName (textBoxName.Text);
            // Any() counts spaces, so text made only of spaces enables OK. ValidateName rejects it
            // when OK is clicked.
            ButtonOkEnabled = textBoxName.Text.Any () && validateName;
            // This is reached only for empty text. When the characters are invalid, the earlier
            // warning is left showing instead of this one.
            if (!ButtonOkEnabled && validateName) {
                toolTip1.ToolTipIcon = ToolTipIcon.Warning;
                toolTip1.ToolTipTitle = "Warning:";
                toolTip1.Show ("Name cannot be empty", textBoxName, 0, 20, 2000);
            }
        }

        private void TreeViewParentSelectedNodeChanged (object sender, RadTreeViewEventArgs e) {
            if (needTextBox) {
                // Naming mode needs both a parent node and some text.
                ButtonOkEnabled = (treeViewParent.SelectedNode != null) && textBoxName.Text.Any ();
            } else if (ReplaceMode) {
                // In ReplaceMode only a package node can be confirmed, not a category.
                ButtonOkEnabled = treeViewParent.SelectedNode != null && treeViewParent.SelectedNode.Tag is Package;
            } else if (needCheckboxes) {
                ButtonOkEnabled = treeViewParent.CheckedNodes.Count > 0;
            } else {
                ButtonOkEnabled = (treeViewParent.SelectedNode != null);
            }
        }

        private void ButtonAddClick (object sender, EventArgs e) {
            // When validation fails, no branch below matches in naming mode, so the dialog stays
            // open after the message box.
            if (needTextBox && ValidateName ()) {
                DialogResult = DialogResult.OK;
                Close ();
            } else if (needCheckboxes && SelectedPackages.Count == 0) {
                RadMessageBox.Show ("Selection contains no Packages", "Select a Package");
            } else if (!needTextBox) {
                DialogResult = DialogResult.OK;
                Close ();
            }
        }
        #endregion

        #region Private props/hields
        /// <summary>
        /// Null unless the checkbox constructor ran.
        /// </summary>
        private readonly List<Package> disabledPackages;
        /// <summary>
        /// Set while the tree is filled, from InitialPackageCategoryId or InitialPackageId. It is
        /// read in the Shown handler, and the last match found wins.
        /// </summary>
        private RadTreeNode nodeToSelect;
        private readonly bool needTextBox;
        private readonly bool needCheckboxes;
        private readonly bool needRootNode;
        private string dialogNames;
        /// <summary>
        /// Set only when DialogNames starts with "copy", and applied when ReshapeDialog creates the
        /// text box.
        /// </summary>
        private string suggestedName;
        #endregion
    }
}
