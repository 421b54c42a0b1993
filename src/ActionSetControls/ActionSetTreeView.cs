/*
 * A WinForms user control that shows the action sets of one plugin in a package as a tree of sets,
 * nested sets and action items. It lets the user add, remove, reorder, cut, copy and paste those
 * entries. Assigning Value rebuilds the tree from the package and records each set's and item's
 * order number. Edits then change the tree and collect pending additions and deletions in four
 * lists without writing to the package. Save pushes those lists through the data controllers and
 * saves every item, while Revert discards them, restores the recorded order numbers and rebuilds
 * the tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data;
using BraviDor.UI.Data.Clipboard;
using BraviDor.UI.Documentation;
using Telerik.WinControls;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.ActionSetControls
{
    /// <summary>
    /// Every node carries its ActionSet or ActionItem in Tag, and most handlers read that Tag to
    /// decide what to do; a node whose Tag is neither is treated as disabled and gets the fallback
    /// icon.
    /// </summary>
    public class ActionSetTreeView : UserControl, ICustomControl
    {
        /// <summary>
        /// Shared fonts applied by UpdateNodesRecursive: regular for enabled sets and items, italic
        /// for disabled ones, which are also drawn grey.
        /// </summary>
        private readonly Font fontEnabled;
        private readonly Font fontDisabled;

        /// <summary>
        /// Pending edits that are not yet in the package: new sets and items go into the ToAdd
        /// lists, and existing ones removed by the user go into the ToDelete lists. RemoveNodes
        /// cancels a pending add instead of queueing a delete, and Save and Revert empty all four
        /// lists.
        /// </summary>
        private readonly List<ActionSet> actionSetsToAdd = new List<ActionSet>();
        private readonly List<ActionItem> actionItemsToAdd = new List<ActionItem>();
        private readonly List<ActionSet> actionSetsToDelete = new List<ActionSet>();
        private readonly List<ActionItem> actionItemsToDelete = new List<ActionItem>();
        /// <summary>
        /// Order numbers as they were when Value last rebuilt the tree, keyed by set or item
        /// object; RevertOrderNumbers copies them back. An object met twice keeps its first
        /// recorded number.
        /// </summary>
        private readonly Dictionary<IAction, int> actions = new Dictionary<IAction, int>();

        /// <summary>
        /// Key is the plugin whose sets are shown and Value is the package holding them; only sets
        /// whose PluginId equals the plugin's Id appear.
        /// </summary>
        private KeyValuePair<Plugin, Package> value;
        /// <summary>
        /// True between BeginSetup and EndSetup; while it is set, OnChanged does not raise Changed
        /// and forces IsChanged to false.
        /// </summary>
        private bool isSetup;

        private IContainer components;
        private RadPanel panelTree;
        private RadButton buttonDown;
        private RadButton buttonUp;
        private RadPanel panelTop;
        private RadPanel panelButtons;
        private RadTreeView treeView;
        private ImageList imageList1;
        private ToolTip toolTip1;
        private RadButton buttonRemove;
        private RadDropDownButton dropDownButtonAdd;
        private RadMenuItem menuItemAddActionSet;
        private RadMenuSeparatorItem radMenuSeparatorItem1;
        private RootRadElement object_a88f77f7_d0ad_4370_9b1d_fd6b82ecbd34;
        private RadContextMenu contextMenuTreeView;
        private RadMenuItem menuItemContextAddActionSet;
        private RadMenuItem menuItemContextAddActionItem;
        private RadMenuItem menuItemContextRemove;
        private RadMenuItem menuItemContextCut;
        private RadMenuItem menuItemContextCopy;
        private RadMenuItem menuItemContextPaste;
        private RadMenuSeparatorItem radMenuSeparatorItem2;

        /// <summary>
        /// Static, so a set or item cut or copied in one instance of this control can be pasted
        /// into another instance.
        /// </summary>
        public static ClipboardObject ClipboardObject;

        public event EventHandler Changed;

        /// <summary>
        /// Set by OnChanged outside setup and reset by Save and Revert.
        /// </summary>
        public bool IsChanged { get; set; }

        public Telerik.WinControls.UI.RadTreeNode SelectedNode
        {
            get { return this.treeView.SelectedNode; }
        }

        /// <summary>
        /// Filled during a rebuild with the node whose set or item Id equals
        /// PreviouslySelectedNodesGuid; UpdateNodes selects it once and then clears it.
        /// </summary>
        public RadTreeNode NodeToBeSelected;
        /// <summary>
        /// Id of a set or item to reselect after the next rebuild; Guid.Empty disables the match.
        /// </summary>
        public Guid PreviouslySelectedNodesGuid;

        /// <summary>
        /// The comparer and handlers are attached and the five base images are added before
        /// anything refers to image index 2.
        /// </summary>
        public ActionSetTreeView()
        {
            InitializeComponent();

            buttonRemove.Enabled = false;

            // Sibling order in the tree comes from ActionTreeComparer when UpdateNodes sets
            // SortOrder. The up and down buttons only change OrderNumber values and rely on that
            // resort to move nodes.
            treeView.TreeViewElement.Comparer = new ActionTreeComparer(treeView.TreeViewElement);

            treeView.SelectedNodeChanged += TreeViewSelectedNodeChanged;
            treeView.KeyDown += TreeViewOnKeyDown;

            fontEnabled = new Font("Segoe UI", 8.25f);
            fontDisabled = new Font("Segoe UI", 8.25f, FontStyle.Italic);

            // Index order matters: index 2 is the fallback icon for items and menu entries without
            // their own icon. Template icons are appended by key after these five by
            // SetupAddButton.
            imageList1.Images.Add(Resources.Folder);
            imageList1.Images.Add(Resources.folder_closed);
            imageList1.Images.Add(Resources.Browse);
            imageList1.Images.Add(Resources.folder_filtered);
            imageList1.Images.Add(Resources.folder_closed_filtered);

            // At this point the tree is still empty, so this call only sets the sort order and
            // disables Remove.
            UpdateNodes(treeView.Nodes);

            // The toolbar buttons are wired in InitializeComponent and the context menu items
            // here. Add Action Item has no click handler; SetupAddButton fills it with one submenu
            // entry per template.
            menuItemContextAddActionSet.Click += MenuActionSetAddClick;
            menuItemContextRemove.Click += ButtonRemoveClick;
            menuItemContextCopy.Click += MenuItemContextCopyOnClick;
            menuItemContextCut.Click += MenuItemContextCutOnClick;
            menuItemContextPaste.Click += MenuItemContextPasteOnClick;
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public KeyValuePair<Plugin, Package> Value
        {
            get
            {
                if (value.Key != null && value.Value != null)
                {
                    DoBinding();
                }

                return value;
            }
            // Rebuilds the whole tree inside a setup bracket, so no Changed event is raised.
            // Top-level sets are those with ParentId Guid.Empty. Each set gets its nested sets
            // from CreateChildSet before its own items, each level in OrderNumber order. Items
            // flagged IsOriginal are not shown. value.Value must not be null, since its ActionSets
            // are read right away.
            set
            {
                BeginSetup();

                this.value = value;

                treeView.Nodes.Clear();
                // The order snapshot is retaken on every assignment, so Revert later restores the
                // numbers as they were at the last assignment.
                actions.Clear();

                foreach (var set in value.Value.ActionSets.Where(set => set.PluginId == value.Key.Id && set.ParentId == Guid.Empty).OrderBy(set => set.OrderNumber))
                {
                    var node = new RadTreeNode(set.Name) { Tag = set };
                    if (PreviouslySelectedNodesGuid != Guid.Empty && ((ActionSet)node.Tag).Id == PreviouslySelectedNodesGuid)
                    {
                        NodeToBeSelected = node;
                    }

                    this.CreateChildSet(node);

                    foreach (var item in set.ActionItems.Where(item => !item.IsOriginal).OrderBy(set => set.OrderNumber))
                    {
                        var child = new RadTreeNode(item.ActionItemTemplate.Name) { Tag = item };
                        if (PreviouslySelectedNodesGuid != Guid.Empty && ((ActionItem)child.Tag).Id == PreviouslySelectedNodesGuid)
                        {
                            NodeToBeSelected = child;
                        }
                        node.Nodes.Add(child);

                        // Without this guard, Add would throw if the same object were reached
                        // twice.
                        if (!actions.ContainsKey(item))
                        {
                            actions.Add(item, item.OrderNumber);
                        }
                    }

                    treeView.Nodes.Add(node);

                    if (!actions.ContainsKey(set))
                    {
                        actions.Add(set, set.OrderNumber);
                    }
                }

                // Rebuilds the Add menus before UpdateNodes so that template icons loaded by
                // SetupAddButton are already in imageList1 when item nodes look up their ImageKey.
                this.SetupAddButton();
                this.UpdateNodes(treeView.Nodes);

                EndSetup();
            }
        }

        /// <summary>
        /// Reassigns Value and expands every node; the pending add and delete lists are left as
        /// they are.
        /// </summary>
        public void RefreshTreeWithOriginalData(Plugin plugin, Package package)
        {
            this.Value = new KeyValuePair<Plugin, Package>(plugin, package);
            treeView.ExpandAll();
        }

        /// <summary>
        /// For use after an Enabled flag changed outside this control: restyles the nodes and
        /// raises Changed unless setup is running.
        /// </summary>
        public void RefreshTreeAfterEnableChange()
        {
            this.UpdateNodes(treeView.Nodes);
            OnChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Recursive counterpart of the Value setter's loop for one level. It adds every set of
        /// this plugin whose ParentId is the given set's Id, then that set's own nested sets and
        /// non-original items. Recursion depth follows the ParentId chain.
        /// </summary>
        private void CreateChildSet(RadTreeNode actionSetNode)
        {
            ActionSet actionSet = (ActionSet)actionSetNode.Tag;

            foreach (ActionSet childSet in this.value.Value.ActionSets.Where(set => set.PluginId == this.value.Key.Id && set.ParentId == actionSet.Id).OrderBy(set => set.OrderNumber))
            {
                var node = new RadTreeNode(childSet.Name) { Tag = childSet };
                if (PreviouslySelectedNodesGuid != Guid.Empty && ((ActionSet)node.Tag).Id == PreviouslySelectedNodesGuid)
                {
                    NodeToBeSelected = node;
                }

                this.CreateChildSet(node);

                foreach (var item in childSet.ActionItems.Where(item => !item.IsOriginal).OrderBy(childSet => childSet.OrderNumber))
                {
                    var child = new RadTreeNode(item.ActionItemTemplate.Name) { Tag = item };
                    if (PreviouslySelectedNodesGuid != Guid.Empty && ((ActionItem)child.Tag).Id == PreviouslySelectedNodesGuid)
                    {
                        NodeToBeSelected = child;
                    }
                    node.Nodes.Add(child);

                    if (!actions.ContainsKey(item))
                    {
                        actions.Add(item, item.OrderNumber);
                    }
                }

                actionSetNode.Nodes.Add(node);

                if (!actions.ContainsKey(childSet))
                {
                    actions.Add(childSet, childSet.OrderNumber);
                }
            }
        }

        /// <summary>
        /// Rebuilds the template entries of both Add menus. The first two drop-down items (Action
        /// Set and its separator from InitializeComponent) are kept and everything after them is
        /// removed, while the context submenu is cleared completely. Templates are listed in name
        /// order when their UsablePlugins contains the current plugin's Id or is empty.
        /// </summary>
        private void SetupAddButton()
        {
            while (this.dropDownButtonAdd.Items.Count > 2)
            {
                this.dropDownButtonAdd.Items.RemoveAt(2);
            }
            this.menuItemContextAddActionItem.Items.Clear();

            foreach (var actionTemplate in UIDataController.Controller.Environment.ActionItemTemplates.OrderBy(n => n.Name).ToList())
            {
                if (actionTemplate.UsablePlugins.Contains(this.value.Key.Id) || actionTemplate.UsablePlugins.Count == 0)
                {
                    // A template whose TemplatePath has a directory may supply an icon.png there,
                    // stored in imageList1 under the template's name; templates without a
                    // directory use the image at index 2.
                    var path = Path.GetDirectoryName(actionTemplate.TemplatePath);
                    RadMenuItem menuAction;
                    RadMenuItem contextMenuAction;

                    if (!string.IsNullOrEmpty(path))
                    {
                        var pathToIconImage = Path.Combine(path, "icon.png");
                        if (File.Exists(pathToIconImage))
                        {
                            // UpdateNodesRecursive later finds this icon by the template's name
                            // via ImageKey.
                            imageList1.Images.Add(actionTemplate.Name, new Bitmap(pathToIconImage));
                        }

                        menuAction = new RadMenuItem
                        {
                            Name = "menuItemAdd_" + actionTemplate.Name,
                            Text = actionTemplate.Name,
                            Tag = actionTemplate,
                            Image = imageList1.Images[actionTemplate.Name]
                        };

                        contextMenuAction = new RadMenuItem
                        {
                            Name = "contextMenuItemAdd_" + actionTemplate.Name,
                            Text = actionTemplate.Name,
                            Tag = actionTemplate,
                            Image = imageList1.Images[actionTemplate.Name]
                        };
                    }
                    else
                    {
                        menuAction = new RadMenuItem
                        {
                            Name = "toolStripMenuAdd_" + actionTemplate.Name,
                            Text = actionTemplate.Name,
                            Tag = actionTemplate,
                            Image = imageList1.Images[2]
                        };

                        contextMenuAction = new RadMenuItem
                        {
                            Name = "contextMenuAdd_" + actionTemplate.Name,
                            Text = actionTemplate.Name,
                            Tag = actionTemplate,
                            Image = imageList1.Images[2]
                        };
                    }
                    // Both menus share one handler, which reads the template back from the clicked
                    // entry's Tag.
                    menuAction.Click += ActionTemplateAddClick;
                    contextMenuAction.Click += ActionTemplateAddClick;

                    this.dropDownButtonAdd.Items.Add(menuAction);
                    this.menuItemContextAddActionItem.Items.Add(contextMenuAction);
                }
            }
        }

        private void DoBinding()
        {
        }

        /// <summary>
        /// Restyles every node, reapplies ascending sorting through the comparer, applies a pending
        /// NodeToBeSelected once, and then syncs the Remove button with the selection. BeginUpdate
        /// and EndUpdate batch these changes into one repaint.
        /// </summary>
        private void UpdateNodes(IEnumerable<RadTreeNode> nodes)
        {
            this.treeView.BeginUpdate();

            this.UpdateNodesRecursive(nodes);
            treeView.SortOrder = SortOrder.Ascending;

            if (NodeToBeSelected != null)
            {
                NodeToBeSelected.Selected = true;
                NodeToBeSelected = null;
            }
            
            this.treeView.EndUpdate();

            this.buttonRemove.Enabled = this.treeView.SelectedNode != null;
        }

        /// <summary>
        /// Greys and italicises nodes whose set or item is disabled. Icons depend on whether a node
        /// has children: a set shows an open folder when it has any child, set or item, and a
        /// closed folder otherwise. The filtered folder variants are used when FilterExpression is
        /// non-empty. A leaf item uses the icon keyed by its template's name, or index 2.
        /// </summary>
        private void UpdateNodesRecursive(IEnumerable<RadTreeNode> nodes)
        {
            foreach (var node in nodes)
            {
                var set = node.Tag as ActionSet;
                var item = node.Tag as ActionItem;

                var isEnabled = (set != null && set.Enabled) || (item != null && item.Enabled);
                
                node.ForeColor = isEnabled ? Color.Black : Color.Gray;
                node.Font = isEnabled ? fontEnabled : fontDisabled;

                if (node.Nodes.Count > 0)
                {
                    this.UpdateNodesRecursive(node.Nodes);

                    if (set != null)
                    {
                        node.Image = !string.IsNullOrEmpty(set.FilterExpression) ? Resources.folder_filtered : Resources.Folder;
                        node.Text = set.Name;
                    }
                    else
                    {
                        // A non-set node with children gets the fallback icon and keeps its text.
                        node.ImageIndex = 2;
                    }
                }
                else
                {
                    if (set != null)
                    {
                        node.Text = set.Name;
                        node.Image = !string.IsNullOrEmpty(set.FilterExpression) ? Resources.folder_closed_filtered : Resources.folder_closed;
                    }
                    else if (item != null)
                    {
                        if (imageList1.Images.ContainsKey(item.ActionItemTemplate.Name))
                        {
                            node.ImageKey = item.ActionItemTemplate.Name;
                        }
                        else
                        {
                            node.ImageIndex = 2;
                        }
                        // Item nodes show the item's own Name, replacing the template name they
                        // were created with.
                        node.Text = item.Name;
                    }
                    else
                    {
                        node.ImageIndex = 2;
                    }
                }
            }
        }

        /// <summary>
        /// Creates an item from the clicked template, either under the selected set or beside the
        /// selected item in that item's parent set. Without a selection, only an error box is
        /// shown.
        /// </summary>
        private void ActionTemplateAddClick(object sender, EventArgs e)
        {
            if (treeView.SelectedNode != null)
            {
                var actionTemplate = (ActionItemTemplate)((RadMenuItem)sender).Tag;
                var actionSet = treeView.SelectedNode.Tag as ActionSet;
                var actionItem = treeView.SelectedNode.Tag as ActionItem;

                if (actionSet == null && actionItem == null)
                {
                    return;
                }

                var newActionItem = actionTemplate.CreateInstance(value.Value.Id);
                // When an item is selected, its parent node must hold an ActionSet or this cast
                // throws; AddActionItem then sets ActionSetId again from the same node.
                newActionItem.ActionSetId = actionSet != null ? actionSet.Id : ((ActionSet)treeView.SelectedNode.Parent.Tag).Id;
                newActionItem.Description = "";

                var addedNode = AddActionItem(newActionItem, actionTemplate, treeView.SelectedNode);
                if (addedNode != null)
                {
                    treeView.SelectedNode = addedNode;
                }

                this.UpdateNodes(treeView.Nodes);

                this.OnChanged(EventArgs.Empty);
            }
            else
            {
                RadMessageBox.Show("Please select where to add action item",
                                   "Tree node not selected", MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }

        /// <summary>
        /// Attaches an item node to the given set node, or to the parent of the given item node,
        /// and queues the item for adding. Its OrderNumber becomes one more than the largest among
        /// item siblings: siblings numbered 0, 3 and 1 give 4. With no item siblings, the item
        /// keeps the number it came with. Returns null and changes nothing when the target's Tag is
        /// neither a set nor an item.
        /// </summary>
        private RadTreeNode AddActionItem(ActionItem newActionItem, ActionItemTemplate actionTemplate, RadTreeNode parentNode)
        {
            var destinationActionSet = parentNode.Tag as ActionSet;
            var destinationActionItem = parentNode.Tag as ActionItem;

            if (destinationActionSet == null && destinationActionItem == null)
            {
                return null;
            }

            var addedNode = new RadTreeNode(actionTemplate.Name) { Tag = newActionItem };

            var childNodeList = destinationActionSet != null
                                    ? parentNode.Nodes.Where(node => node.Tag is ActionItem)
                                    : parentNode.Parent.Nodes.Where(node => node.Tag is ActionItem);
            // Materialises the query once so Any and Max do not each run the filter.
            var childNodes = childNodeList as IList<RadTreeNode> ?? childNodeList.ToList();
            if (childNodes.Any())
            {
                newActionItem.OrderNumber = childNodes.Max(node => ((ActionItem)node.Tag).OrderNumber) + 1;
            }

            if (destinationActionSet != null)
            {
                newActionItem.ActionSetId = destinationActionSet.Id;
                parentNode.Nodes.Add(addedNode);
            }
            else
            {
                newActionItem.ActionSetId = ((ActionSet)parentNode.Parent.Tag).Id;
                parentNode.Parent.Nodes.Add(addedNode);
            }

            actionItemsToAdd.Add(newActionItem);

            // If an item with the same Id was queued for deletion, that deletion is dropped, so
            // Save does not delete the item that was just added again.
            var item = actionItemsToDelete.FirstOrDefault(a => a.Id == newActionItem.Id);
            if (item != null)
            {
                actionItemsToDelete.Remove(item);
            }

            return addedNode;
        }

        /// <summary>
        /// Adds an enabled set named Default action set with a fresh Guid. It is nested under the
        /// selected node when that node holds a set, and placed at top level when nothing or an
        /// item is selected. The new node's selection is captured and set again after UpdateNodes.
        /// </summary>
        private void MenuActionSetAddClick(object sender, EventArgs e)
        {
            var parentActionSet = treeView.SelectedNode != null ? treeView.SelectedNode.Tag as ActionSet : null;

            var newActionSet = new ActionSet
            {
                Name = "Default action set",
                PluginId = value.Key.Id,
                ParentId = parentActionSet == null ? Guid.Empty : parentActionSet.Id,
                Enabled = true,
                Id = Guid.NewGuid()
            };

            var node = this.AddActionSet(newActionSet, treeView.SelectedNode);
            treeView.SelectedNode = node;
            RadTreeNode obj = treeView.SelectedNode;

            this.UpdateNodes(treeView.Nodes);

            treeView.SelectedNode = obj;

            this.OnChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Places the set under parentNode when that node holds a set and otherwise at top level,
        /// setting ParentId to match. Its OrderNumber becomes one more than the highest sibling
        /// set, or stays as it is with no siblings. Items the set already carries, as pasted sets
        /// do, are added through AddActionItem in OrderNumber order, which queues them and
        /// renumbers them: numbers 5 and 7 become 5 and 6.
        /// </summary>
        private RadTreeNode AddActionSet(ActionSet newActionSet, RadTreeNode parentNode)
        {
            var parentActionSet = parentNode != null ? parentNode.Tag as ActionSet : null;

            newActionSet.ParentId = parentActionSet == null ? Guid.Empty : parentActionSet.Id;

            var addedNode = new RadTreeNode(newActionSet.Name) { Tag = newActionSet };

            var childNodeList = parentActionSet != null ? parentNode.Nodes.Where(node => node.Tag is ActionSet) : treeView.Nodes.Where(node => node.Tag is ActionSet);
            var childNodes = childNodeList as IList<RadTreeNode> ?? childNodeList.ToList();
            if (childNodes.Any())
            {
                newActionSet.OrderNumber = childNodes.Max(node => ((ActionSet)node.Tag).OrderNumber) + 1;
            }
            
            if (parentActionSet != null)
            {
                parentNode.Nodes.Add(addedNode);
            }
            else
            {
                treeView.Nodes.Add(addedNode);
            }

            this.actionSetsToAdd.Add(newActionSet);

            if (newActionSet.ActionItems.Count > 0)
            {
                foreach (var actionItem in newActionSet.ActionItems.OrderBy(v => v.OrderNumber))
                {
                    AddActionItem(actionItem, actionItem.ActionItemTemplate, addedNode);
                }
            }

            return addedNode;
        }

        /// <summary>
        /// The flag does not nest: a single EndSetup clears it however many BeginSetup calls came
        /// before.
        /// </summary>
        public void BeginSetup()
        {
            this.isSetup = true;
        }

        public void EndSetup()
        {
            this.isSetup = false;
        }

        /// <summary>
        /// Recursively removes a node and its content from the pending state. Anything only queued
        /// for adding is unqueued, and a new item is also taken out of its pending set's item list.
        /// Anything existing is queued for deletion, including each item and nested set inside a
        /// removed existing set. Child nodes are walked through a copied list because each call
        /// detaches its node. Changed is raised once per node.
        /// </summary>
        private void RemoveNodes(RadTreeNode node)
        {
            var actionSet = node.Tag as ActionSet;
            var actionItem = node.Tag as ActionItem;

            if (actionSet != null)
            {
                if (actionSetsToAdd.Contains(actionSet))
                {
                    actionSetsToAdd.Remove(actionSet);
                }
                else
                {
                    actionSetsToDelete.Add(actionSet);
                }

                foreach (var n in node.Nodes.ToList())
                {
                    this.RemoveNodes(n);
                }
            }
            else if (actionItem != null)
            {
                if (actionItemsToAdd.Contains(actionItem))
                {
                    actionItemsToAdd.Remove(actionItem);
                    // Keeps a pending new set from still carrying the removed item when Save
                    // appends the set to the package or when the set is copied to the clipboard.
                    actionSetsToAdd.FirstOrDefault(a => a.Id == actionItem.ActionSetId)?.ActionItems.Remove(actionItem);
                }
                else
                {
                    actionItemsToDelete.Add(actionItem);
                }
            }

            node.Remove();
            this.OnChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Finds the node whose Tag is the very same object and selects it; if none matches,
        /// nothing changes. Save uses this to point at the item that failed.
        /// </summary>
        private void SelectNode(object tag)
        {
            object item = tag;
            var condition = new Predicate<RadTreeNode>(node => node.Tag == item);

            var node = treeView.Find(condition);
            if (node != null)
            {
                treeView.SelectedNode = node;
            }
        }

        /// <summary>
        /// Puts a flat list of clones of the selected set and all its nested sets, or a clone of
        /// the selected item, into the shared ClipboardObject, together with the package and the
        /// action. For Cut, the node is then removed as Remove would do. Any exception, including
        /// having no selection, ends in an error box.
        /// </summary>
        private void PlaceToClipboard(ClipboardAction action = ClipboardAction.Copy)
        {
            try
            {
                if (ClipboardObject == null)
                {
                    ClipboardObject = new ClipboardObject();
                }

                if (treeView.SelectedNode.Tag is ActionSet)
                {
                    var actionSets = new List<ActionSet>();
                    GetChildActionSets(actionSets, treeView.SelectedNode);
                    ClipboardObject.SetObject(value.Value, actionSets, action);
                }
                else
                {
                    // The item must implement ICloneable, or this cast fails into the catch.
                    ClipboardObject.SetObject(value.Value, ((ICloneable)treeView.SelectedNode.Tag).Clone(), action);
                }

                if (action == ClipboardAction.Cut)
                {
                    RemoveNodes(treeView.SelectedNode);
                }
            }
            catch (Exception)
            {
                AMMessageBox.ShowErrorMessage("Error occured while placing the object to the clipboard.");
            }
        }

        /// <summary>
        /// Appends a clone of the node's set and then, depth first, clones of its nested sets, so
        /// each parent precedes its children in the list. Each clone is brought up to date with
        /// pending edits: queued new items of the set are cloned in unless one with that Id is
        /// already present, and items queued for deletion are removed by Id.
        /// </summary>
        private void GetChildActionSets(List<ActionSet> actionSets, RadTreeNode node)
        {
            var actionSet = node.Tag as ActionSet;

            if (actionSet == null)
            {
                return;
            }

            var newActionSet = (ActionSet)actionSet.Clone();
            actionSets.Add(newActionSet);

            foreach (var actionItem in actionItemsToAdd.Where(ai => ai.ActionSetId == actionSet.Id))
            {
                if (newActionSet.ActionItems.FirstOrDefault(ai => ai.Id == actionItem.Id) == null)
                {
                    newActionSet.ActionItems.Add((ActionItem)actionItem.Clone());
                }
            }

            foreach (var actionItem in actionItemsToDelete.Where(ai => ai.ActionSetId == actionSet.Id))
            {
                var a = newActionSet.ActionItems.FirstOrDefault(ai => ai.Id == actionItem.Id);
                newActionSet.ActionItems.Remove(a);
            }

            foreach (var childSetNode in node.Nodes.Where(n => n.Tag is ActionSet))
            {
                this.GetChildActionSets(actionSets, childSetNode);
            }
        }

        /// <summary>
        /// Inserts the clipboard content at the selection. Only templates whose UsablePlugins
        /// explicitly contains the plugin's Id count as supported here, unlike SetupAddButton,
        /// which also accepts templates with an empty list. A set list containing any unsupported
        /// item is rejected whole.
        /// </summary>
        private void Paste()
        {
            try
            {
                if (ClipboardObject.IsNullOrEmpty(ClipboardObject))
                {
                    return;
                }

                var supportedActionItemIds = UIDataController.Controller.Environment.ActionItemTemplates.Where(t => t.UsablePlugins.Contains(value.Key.Id)).Select(t => t.Id)
                                                           .ToList();

                var actionSets = ClipboardObject.DataObject as List<ActionSet>;
                var actionItem = ClipboardObject.DataObject as ActionItem;

                RadTreeNode addedNode = null;

                if (actionSets != null)
                {
                    // Works on clones, so the clipboard content itself stays unchanged.
                    actionSets = actionSets.Select(a => (ActionSet)a.Clone()).ToList();

                    if (actionSets.Any(actionSet => !actionSet.ActionItems.All(ai => supportedActionItemIds.Contains(ai.ActionItemTemplate.Id))))
                    {
                        AMMessageBox.ShowErrorMessage(Messages.ActionSetTreeView_ActionSetContainsNotSupportedActionItems);
                        return;
                    }

                    var first = true;
                    RadTreeNode firstNode = null;
                    foreach (var actionSet in actionSets)
                    {
                        var oldActionSetId = actionSet.Id;
                        // The clone's Id may differ from the old one. Every later set in the list
                        // that named the old Id as its parent is repointed to the new one, and the
                        // parent-first order from GetChildActionSets ensures this happens before
                        // those children are added.
                        var newActionSet = actionSet.Clone(ClipboardObject.Action == ClipboardAction.Copy);
                        newActionSet.PluginId = value.Key.Id;

                        if (ClipboardObject.Action == ClipboardAction.Copy)
                        {
                            foreach (var item in newActionSet.ActionItems)
                            {
                                // For copies, each item's variables are passed through
                                // ReplaceImportedVariables for this package and then get the
                                // package's Id as ParentId.
                                UIDataController.Controller.Manager.ReplaceImportedVariables(item, value.Value.Id);

                                foreach (var variable in item.Variables)
                                {
                                    variable.ParentId = value.Value.Id;
                                }
                            }
                        }

                        foreach (var aSet in actionSets.Where(a => a.ParentId == oldActionSetId))
                        {
                            aSet.ParentId = newActionSet.Id;
                        }

                        // The first set goes under the selected node, or to top level if that node
                        // is not a set. Each later set is looked up by ParentId inside the subtree
                        // of the first pasted node; if the lookup gives null, AddActionSet puts it
                        // at top level and clears its ParentId.
                        var parentNode = first ? treeView.SelectedNode : this.GetActionSetNode(firstNode, newActionSet.ParentId);
                        var objRadTreeNode = this.AddActionSet(newActionSet, parentNode);
                        if (first)
                        {
                            firstNode = objRadTreeNode;
                        }
                        first = false;
                    }

                    if (firstNode != null)
                    {
                        firstNode.Collapse(false);
                    }

                    addedNode = firstNode;

                    // Pasting a cut of sets empties the clipboard, so those sets can be pasted
                    // only once.
                    if (ClipboardObject.Action == ClipboardAction.Cut)
                    {
                        ClipboardObject = null;
                    }
                }
                else if (actionItem != null)
                {
                    if (!supportedActionItemIds.Contains(actionItem.ActionItemTemplate.Id))
                    {
                        AMMessageBox.ShowErrorMessage(Messages.ActionSetTreeView_NotSupportedActionItem);
                        return;
                    }

                    var newActionItem = actionItem.Clone(ClipboardObject.Action == ClipboardAction.Copy);

                    if (ClipboardObject.Action == ClipboardAction.Copy)
                    {
                        UIDataController.Controller.Manager.ReplaceImportedVariables(newActionItem, value.Value.Id);
                    }

                    // With nothing selected, AddActionItem throws on the null node and the catch
                    // shows the error box.
                    var objRadTreeNode = this.AddActionItem(newActionItem, actionItem.ActionItemTemplate, treeView.SelectedNode);

                    // Unlike in the set branch, variables are reparented for cuts as well as
                    // copies.
                    foreach (var variable in newActionItem.Variables)
                    {
                        variable.ParentId = value.Value.Id;
                    }

                    if (objRadTreeNode != null)
                    {
                        treeView.SelectedNode = objRadTreeNode;
                    }

                    addedNode = objRadTreeNode;
                }

                this.UpdateNodes(treeView.Nodes);
                this.treeView.SelectedNode = addedNode;

                this.OnChanged(EventArgs.Empty);
            }
            catch (Exception ex)
            {
                AMMessageBox.ShowErrorMessage("Error occured during paste." + System.Environment.NewLine + System.Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Depth-first search starting at node itself for the first node holding a set with the
        /// given Id; returns null when node is null or nothing matches.
        /// </summary>
        private RadTreeNode GetActionSetNode(RadTreeNode node, Guid id)
        {
            if (node != null)
            {
                var actionSet = node.Tag as ActionSet;
                if (actionSet != null && actionSet.Id == id)
                {
                    return node;
                }

                if (node.Nodes.Count > 0)
                {
                    foreach (RadTreeNode nodeChild in node.Nodes)
                    {
                        var nodeChild2 = this.GetActionSetNode(nodeChild, id);
                        if (nodeChild2 != null)
                        {
                            return nodeChild2;
                        }
                    }
                }
            }

            return null;
        }

        private void MenuItemContextCopyOnClick(object sender, EventArgs eventArgs)
        {
            this.PlaceToClipboard();
        }

        private void MenuItemContextCutOnClick(object sender, EventArgs eventArgs)
        {
            this.PlaceToClipboard(ClipboardAction.Cut);
        }

        private void MenuItemContextPasteOnClick(object sender, EventArgs eventArgs)
        {
            this.Paste();
        }

        /// <summary>
        /// Runs only when TryLockConditions succeeds for the package; otherwise nothing is written
        /// and IsChanged stays as it is. The steps run in a fixed order: append new sets and save
        /// the package, add new items one by one, delete removed items' files and records, drop
        /// removed sets and save the package again, then save every item of every set. A failure
        /// throws a new exception, selecting the failing item where possible; entries handled
        /// earlier are already gone from the pending lists.
        /// </summary>
        public void Save()
        {
            if (AMMenuController.DataController.TryLockConditions(this.value.Value))
            {
                //add action sets
                this.value.Value.ActionSets.AddRange(this.actionSetsToAdd);
                AMMenuController.DataController.EditPackage(this.value.Value);
                this.actionSetsToAdd.Clear();

                //add action items
                foreach (var actionItem in actionItemsToAdd.ToList())
                {
                    try
                    {
                        UIDataController.Controller.Manager.AddActionItem(this.value.Value.Id, actionItem);
                        actionItemsToAdd.Remove(actionItem);
                    }
                    catch (Exception)
                    {
                        this.SelectNode(actionItem);
                        throw new Exception("Please recheck if all required fields are filled.");
                    }
                }

                //remove action items
                foreach (var actionItem in actionItemsToDelete.ToList())
                {
                    UIDataController.Controller.Manager.DeleteActionItemFiles(actionItem);

                    // First throws if the package has no set with the item's ActionSetId.
                    var actionSet = this.value.Value.ActionSets.First(set => set.Id == actionItem.ActionSetId);

                    actionSet.ActionItems.Remove(actionItem);
                    this.actionItemsToDelete.Remove(actionItem);

                    try
                    {
                        UIDataController.Controller.Manager.DeleteActionItem(this.value.Value.Id, actionItem.ActionSetId, actionItem.Id);
                    }
                    catch
                    {
                        throw new Exception("Oops, looks like something was already deleted.");
                    }
                }

                //remove action sets
                foreach (var actionSet in this.actionSetsToDelete)
                {
                    this.value.Value.ActionSets.Remove(actionSet);
                }
                this.actionSetsToDelete.Clear();
                AMMenuController.DataController.EditPackage(this.value.Value);

                this.actionItemsToDelete.Clear();
                this.actionItemsToAdd.Clear();

                //save action items to server
                foreach (var actionSet in this.value.Value.ActionSets)
                {
                    foreach (var actionItem in actionSet.ActionItems)
                    {
                        try
                        {
                            UIDataController.Controller.Manager.SaveActionItem(this.value.Value.Id, actionSet.Id, actionItem.Id);
                        }
                        catch (Exception ex)
                        {
                            SelectNode(actionItem);
                            // The message ends with the plugin name, set name and item name
                            // separated by backslashes.
                            throw new Exception($"{ex.Message} in {UIDataController.Controller.Environment.Plugins.FirstOrDefault(p => p.Id == actionSet.PluginId).Name}\\{actionSet.Name}\\{actionItem.Name}");
                        }
                    }
                }

                // Reached only when every step above succeeded.
                this.IsChanged = false;
            }
        }

        /// <summary>
        /// Drops all pending edits and restores order numbers from the snapshot. It then reassigns
        /// the same pair to Value, which rebuilds the tree from the package. RevertOrderNumbers
        /// must run before that assignment, because the setter retakes the snapshot from the
        /// current numbers. Pending sets and items never reached the package, so they vanish from
        /// the tree.
        /// </summary>
        public void Revert()
        {
            this.actionSetsToAdd.Clear();
            this.actionItemsToDelete.Clear();
            this.actionItemsToAdd.Clear();
            this.actionSetsToDelete.Clear();

            this.RevertOrderNumbers();

            this.Value = this.value;

            this.IsChanged = false;
            this.UpdateNodes(this.treeView.Nodes);
        }

        /// <summary>
        /// Walks every set in the package, including other plugins' sets, but changes only objects
        /// present in the snapshot.
        /// </summary>
        private void RevertOrderNumbers()
        {
            // revert order numbers
            foreach (var set in value.Value.ActionSets)
            {
                if (this.actions.ContainsKey(set))
                {
                    set.OrderNumber = this.actions[set];
                }

                foreach (var item in set.ActionItems)
                {
                    if (this.actions.ContainsKey(item))
                    {
                        item.OrderNumber = this.actions[item];
                    }
                }
            }
        }

        /// <summary>
        /// Raised from TreeViewSelectedNodeChanged with the tree view's own event arguments.
        /// </summary>
        public event RadTreeView.RadTreeViewEventHandler ActionSelected;
        public void OnActionSelected(RadTreeViewEventArgs e)
        {
            if (ActionSelected != null)
                ActionSelected(this, e);
        }

        /// <summary>
        /// The "NodeRemoved" event is raised each time node is being removed.
        /// </summary>
        public event EventHandler NodeRemoved;

        /// <summary>
        /// Raises the "NodeRemoved" event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        public void OnNodeRemoved(EventArgs e)
        {
            if (NodeRemoved != null)
                NodeRemoved(this, e);
        }

        /// <summary>
        /// The "NodeDeselected" event is raised after node is deselected.
        /// </summary>
        public event EventHandler NodeDeselected;

        /// <summary>
        /// Raises the "NodeDeselected" event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        public void OnNodeDeselected(EventArgs e)
        {
            if (NodeDeselected != null)
                NodeDeselected(this, e);
        }

        /// <summary>
        /// The "BeforeNodeSelected" event is raised before node is selected.
        /// </summary>
        public event RadTreeView.RadTreeViewCancelEventHandler BeforeNodeSelected;

        /// <summary>
        /// Raises the "BeforeNodeSelected" event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        public void OnBeforeNodeSelected(RadTreeViewCancelEventArgs e)
        {
            if (BeforeNodeSelected != null)
                BeforeNodeSelected(this, e);
        }

        /// <summary>
        /// Keeps Remove enabled only while a node is selected and forwards the change as
        /// ActionSelected.
        /// </summary>
        private void TreeViewSelectedNodeChanged(object sender, RadTreeViewEventArgs e)
        {
            this.buttonRemove.Enabled = this.treeView.SelectedNode != null;
            this.OnActionSelected(e);
        }

        /// <summary>
        /// During setup, IsChanged is set to false rather than left as it was.
        /// </summary>
        private void OnChanged(EventArgs e)
        {
            this.IsChanged = !this.isSetup;

            if (this.Changed != null && !this.isSetup)
            {
                this.Changed(this, e);
            }

            this.buttonRemove.Enabled = this.treeView.SelectedNode != null;
        }

        /// <summary>
        /// The selection is cleared before RemoveNodes detaches the node, then the tree is
        /// restyled. NodeRemoved is raised whether or not a node was selected.
        /// </summary>
        private void ButtonRemoveClick(object sender, EventArgs e)
        {
            if (treeView.SelectedNode != null)
            {
                var node = treeView.SelectedNode;
                treeView.SelectedNode = null;
                this.RemoveNodes(node);
                node.Remove();
                this.UpdateNodes(treeView.Nodes);
            }

            OnNodeRemoved(e);
        }

        /// <summary>
        /// Swaps OrderNumber with the previous sibling, set or item, and leaves moving the node to
        /// the resort in UpdateNodes. Previous 3 and selected 5 become 5 and 3. If both are 4,
        /// previous becomes 5 and selected stays 4. When the previous number is 0 or less, selected
        /// becomes 0 and previous takes the selected number, or 1 if that was also 0.
        /// </summary>
        private void ButtonUpClick(object sender, EventArgs e)
        {
            if (treeView.SelectedNode != null)
            {
                var selectedAction = treeView.SelectedNode.Tag as IAction;
                if (selectedAction != null && treeView.SelectedNode.PrevNode != null) //not the first item
                {
                    var previousAction = treeView.SelectedNode.PrevNode.Tag as IAction;
                    if (previousAction != null)
                    {
                        if (previousAction.OrderNumber > 0)
                        {
                            var orderTemp = previousAction.OrderNumber;
                            previousAction.OrderNumber = previousAction.OrderNumber != selectedAction.OrderNumber
                                                             ? selectedAction.OrderNumber
                                                             : previousAction.OrderNumber + 1;
                            selectedAction.OrderNumber = orderTemp;
                        }
                        else
                        {
                            previousAction.OrderNumber = selectedAction.OrderNumber == 0 ? 1 : selectedAction.OrderNumber;
                            selectedAction.OrderNumber = 0;
                        }
                    }
                }
            }

            // The selection is held across UpdateNodes and set again, then focus returns to the
            // tree; Changed is raised even when nothing moved.
            RadTreeNode obj = this.treeView.SelectedNode;
            UpdateNodes(treeView.Nodes);
            treeView.SelectedNode = obj;
            treeView.Focus();
            OnChanged(e);
        }

        /// <summary>
        /// Mirror of ButtonUpClick using the next sibling, without the zero case. Selected 2 and
        /// next 6 become 6 and 2. If both are 2, next becomes 3 and selected stays 2.
        /// </summary>
        private void ButtonDownClick(object sender, EventArgs e)
        {
            if (treeView.SelectedNode != null)
            {
                var selectedAction = treeView.SelectedNode.Tag as IAction;
                if (selectedAction != null && treeView.SelectedNode.NextNode != null)
                {
                    var previousAction = treeView.SelectedNode.NextNode.Tag as IAction;
                    if (previousAction != null)
                    {
                        var orderTemp = previousAction.OrderNumber;
                        previousAction.OrderNumber = previousAction.OrderNumber != selectedAction.OrderNumber
                                                         ? selectedAction.OrderNumber
                                                         : selectedAction.OrderNumber + 1;
                        selectedAction.OrderNumber = orderTemp;
                    }
                }
            }

            RadTreeNode obj = this.treeView.SelectedNode;
            UpdateNodes(treeView.Nodes);
            treeView.SelectedNode = obj;
            treeView.Focus();
            OnChanged(e);
        }

        /// <summary>
        /// A left click that lands on the tree's background element rather than on a node raises
        /// NodeDeselected and then clears the selection.
        /// </summary>
        private void TreeViewMouseUp(object sender, MouseEventArgs e)
        {
            if (sender != null && e.Button == MouseButtons.Left)
            {
                var element = this.treeView.ElementTree.GetElementAtPoint(e.Location);
                if (element is RadTreeViewElement)
                {
                    this.OnNodeDeselected(e);
                    treeView.SelectedNode = null;
                }
            }
        }

        /// <summary>
        /// Template entries, from index 2 on, are enabled only with a selection, since an item
        /// needs a target set. Action Set stays enabled because a set can go to top level.
        /// </summary>
        private void DropDownButtonAddDropDownOpening(object sender, EventArgs e)
        {
            bool enable = this.treeView.SelectedNode != null;

            for (int i = 2; i < dropDownButtonAdd.Items.Count; i++)
            {
                dropDownButtonAdd.Items[i].Enabled = enable;
            }
        }

        /// <summary>
        /// Expands the whole tree once the control loads.
        /// </summary>
        private void ActionSetTreeViewLoad(object sender, EventArgs e)
        {
            this.treeView.ExpandAll();
        }

        /// <summary>
        /// Paste is allowed with a selection for any clipboard content, and without one only for a
        /// set list, which Paste then places at top level.
        /// </summary>
        private void contextMenuTreeView_DropDownOpening(object sender, CancelEventArgs e)
        {
            bool t = this.treeView.SelectedNode != null;

            this.menuItemContextAddActionItem.Enabled = t;
            this.menuItemContextRemove.Enabled = t;
            this.menuItemContextCut.Enabled = t;
            this.menuItemContextCopy.Enabled = t;

            bool enablePaste = ! ClipboardObject.IsNullOrEmpty(ClipboardObject) &&
                               ((this.treeView.SelectedNode == null && ClipboardObject.DataObject is List<ActionSet>) || 
                               this.treeView.SelectedNode != null);

            this.menuItemContextPaste.Enabled = enablePaste;
        }

        /// <summary>
        /// Delete acts like the Remove button, but only when a node is selected.
        /// </summary>
        private void TreeViewOnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && treeView.SelectedNode != null)
            {
                this.ButtonRemoveClick(sender, EventArgs.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a tree filling the control, a top bar with Add... and Remove, and a right strip
        /// with the up and down buttons. It wires the toolbar buttons, both menus' opening
        /// handlers, mouse-up on the tree and Load. The tree uses imageList1, so node ImageIndex
        /// and ImageKey values refer to the images added in the constructor and SetupAddButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.panelTree = new RadPanel();
            this.treeView = new RadTreeView();
            this.imageList1 = new ImageList(this.components);
            this.contextMenuTreeView = new RadContextMenu(this.components);
            this.menuItemContextAddActionSet = new RadMenuItem();
            this.menuItemContextAddActionItem = new RadMenuItem();
            this.menuItemContextRemove = new RadMenuItem();
            this.menuItemContextCut = new RadMenuItem();
            this.menuItemContextCopy = new RadMenuItem();
            this.menuItemContextPaste = new RadMenuItem();
            this.panelTop = new RadPanel();
            this.buttonRemove = new RadButton();
            this.dropDownButtonAdd = new RadDropDownButton();
            this.menuItemAddActionSet = new RadMenuItem();
            this.radMenuSeparatorItem1 = new RadMenuSeparatorItem();
            this.panelButtons = new RadPanel();
            this.buttonDown = new RadButton();
            this.buttonUp = new RadButton();
            this.toolTip1 = new ToolTip(this.components);
            this.object_a88f77f7_d0ad_4370_9b1d_fd6b82ecbd34 = new RootRadElement();
            this.radMenuSeparatorItem2 = new RadMenuSeparatorItem();
            ((ISupportInitialize)(this.panelTree)).BeginInit();
            this.panelTree.SuspendLayout();
            ((ISupportInitialize)(this.treeView)).BeginInit();
            ((ISupportInitialize)(this.panelTop)).BeginInit();
            this.panelTop.SuspendLayout();
            ((ISupportInitialize)(this.buttonRemove)).BeginInit();
            ((ISupportInitialize)(this.dropDownButtonAdd)).BeginInit();
            ((ISupportInitialize)(this.panelButtons)).BeginInit();
            this.panelButtons.SuspendLayout();
            ((ISupportInitialize)(this.buttonDown)).BeginInit();
            ((ISupportInitialize)(this.buttonUp)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTree
            // 
            this.panelTree.BackColor = Color.White;
            this.panelTree.Controls.Add(this.treeView);
            this.panelTree.Dock = DockStyle.Fill;
            this.panelTree.Location = new Point(0, 25);
            this.panelTree.Name = "panelTree";
            this.panelTree.Size = new Size(230, 476);
            this.panelTree.TabIndex = 0;
            ((BorderPrimitive)(this.panelTree.GetChildAt(0).GetChildAt(1))).Visibility = ElementVisibility.Collapsed;
            // 
            // treeView
            // 
            this.treeView.Dock = DockStyle.Fill;
            this.treeView.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.treeView.HideSelection = false;
            this.treeView.ImageIndex = 0;
            this.treeView.ImageList = this.imageList1;
            this.treeView.Location = new Point(0, 0);
            this.treeView.Name = "treeView";
            this.treeView.RadContextMenu = this.contextMenuTreeView;
            this.treeView.ShowLines = true;
            this.treeView.Size = new Size(230, 476);
            this.treeView.SpacingBetweenNodes = -1;
            this.treeView.TabIndex = 0;
            this.treeView.MouseUp += new MouseEventHandler(this.TreeViewMouseUp);
            ((RadTreeViewElement)(this.treeView.GetChildAt(0))).ShowLines = true;
            ((RadTreeViewElement)(this.treeView.GetChildAt(0))).NodeSpacing = -1;
            ((RadScrollBarElement)(this.treeView.GetChildAt(0).GetChildAt(1))).Visibility = ElementVisibility.Collapsed;
            ((FillPrimitive)(this.treeView.GetChildAt(0).GetChildAt(1).GetChildAt(1))).BackColor = Color.FromArgb(253, 253, 253);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new Size(16, 16);
            this.imageList1.TransparentColor = Color.Transparent;
            // 
            // contextMenuTreeView
            // 
            this.contextMenuTreeView.Items.AddRange(new RadItem[] {
                this.menuItemContextAddActionSet,
                this.menuItemContextAddActionItem,
                this.menuItemContextRemove,
                this.radMenuSeparatorItem2,
                this.menuItemContextCut,
                this.menuItemContextCopy,
                this.menuItemContextPaste});
            this.contextMenuTreeView.DropDownOpening += new CancelEventHandler(this.contextMenuTreeView_DropDownOpening);
            // 
            // menuItemContextAddActionSet
            // 
            this.menuItemContextAddActionSet.AccessibleDescription = "Add Action Set";
            this.menuItemContextAddActionSet.AccessibleName = "Add Action Set";
            this.menuItemContextAddActionSet.Image = Resources.Folder;
            this.menuItemContextAddActionSet.Name = "menuItemContextAddActionSet";
            this.menuItemContextAddActionSet.Text = "Add Action &Set";
            this.menuItemContextAddActionSet.Visibility = ElementVisibility.Visible;
            // 
            // menuItemContextAddActionItem
            // 
            this.menuItemContextAddActionItem.AccessibleDescription = "Add Action Item";
            this.menuItemContextAddActionItem.AccessibleName = "Add Action Item";
            this.menuItemContextAddActionItem.Name = "menuItemContextAddActionItem";
            this.menuItemContextAddActionItem.Text = "Add Action &Item";
            this.menuItemContextAddActionItem.Visibility = ElementVisibility.Visible;
            // 
            // menuItemContextRemove
            // 
            this.menuItemContextRemove.AccessibleDescription = "Remove";
            this.menuItemContextRemove.AccessibleName = "Remove";
            this.menuItemContextRemove.Image = Resources.@remove;
            this.menuItemContextRemove.Name = "menuItemContextRemove";
            this.menuItemContextRemove.Text = "&Remove";
            this.menuItemContextRemove.Visibility = ElementVisibility.Visible;
            // 
            // menuItemContextCut
            // 
            this.menuItemContextCut.AccessibleDescription = "Cut";
            this.menuItemContextCut.AccessibleName = "Cut";
            this.menuItemContextCut.Name = "menuItemContextCut";
            this.menuItemContextCut.Text = "Cu&t";
            this.menuItemContextCut.Visibility = ElementVisibility.Visible;
            // 
            // menuItemContextCopy
            // 
            this.menuItemContextCopy.AccessibleDescription = "Copy";
            this.menuItemContextCopy.AccessibleName = "Copy";
            this.menuItemContextCopy.Name = "menuItemContextCopy";
            this.menuItemContextCopy.Text = "&Copy";
            this.menuItemContextCopy.Visibility = ElementVisibility.Visible;
            // 
            // menuItemContextPaste
            // 
            this.menuItemContextPaste.AccessibleDescription = "Paste";
            this.menuItemContextPaste.AccessibleName = "Paste";
            this.menuItemContextPaste.Name = "menuItemContextPaste";
            this.menuItemContextPaste.Text = "&Paste";
            this.menuItemContextPaste.Visibility = ElementVisibility.Visible;
            // 
            // panelTop
            // 
            this.panelTop.BackColor = Color.LightGray;
            this.panelTop.Controls.Add(this.buttonRemove);
            this.panelTop.Controls.Add(this.dropDownButtonAdd);
            this.panelTop.Dock = DockStyle.Top;
            this.panelTop.Location = new Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Padding = new Padding(1);
            this.panelTop.Size = new Size(230, 25);
            this.panelTop.TabIndex = 1;
            ((RadPanelElement)(this.panelTop.GetChildAt(0))).Padding = new Padding(1);
            ((BorderPrimitive)(this.panelTop.GetChildAt(0).GetChildAt(1))).BoxStyle = BorderBoxStyle.FourBorders;
            ((BorderPrimitive)(this.panelTop.GetChildAt(0).GetChildAt(1))).BottomWidth = 0F;
            // 
            // buttonRemove
            // 
            this.buttonRemove.Dock = DockStyle.Left;
            this.buttonRemove.Location = new Point(66, 1);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new Size(65, 23);
            this.buttonRemove.TabIndex = 1;
            this.buttonRemove.Text = "Remove";
            this.toolTip1.SetToolTip(this.buttonRemove, "Remove selected Action Set / Item");
            this.buttonRemove.Click += new EventHandler(this.ButtonRemoveClick);
            // 
            // dropDownButtonAdd
            // 
            this.dropDownButtonAdd.Dock = DockStyle.Left;
            this.dropDownButtonAdd.Items.AddRange(new RadItem[] {
                this.menuItemAddActionSet,
                this.radMenuSeparatorItem1});
            this.dropDownButtonAdd.Location = new Point(1, 1);
            this.dropDownButtonAdd.Name = "dropDownButtonAdd";
            this.dropDownButtonAdd.Size = new Size(65, 23);
            this.dropDownButtonAdd.TabIndex = 0;
            this.dropDownButtonAdd.Text = "Add...";
            this.toolTip1.SetToolTip(this.dropDownButtonAdd, "Add Action Set / Item");
            this.dropDownButtonAdd.DropDownOpening += new EventHandler(this.DropDownButtonAddDropDownOpening);
            // 
            // menuItemAddActionSet
            // 
            this.menuItemAddActionSet.AccessibleDescription = "Action Set";
            this.menuItemAddActionSet.AccessibleName = "Action Set";
            this.menuItemAddActionSet.Image = Resources.Folder;
            this.menuItemAddActionSet.Name = "menuItemAddActionSet";
            this.menuItemAddActionSet.Text = "Action Set";
            this.menuItemAddActionSet.Visibility = ElementVisibility.Visible;
            this.menuItemAddActionSet.Click += new EventHandler(this.MenuActionSetAddClick);
            // 
            // radMenuSeparatorItem1
            // 
            this.radMenuSeparatorItem1.AccessibleDescription = "radMenuSeparatorItem1";
            this.radMenuSeparatorItem1.AccessibleName = "radMenuSeparatorItem1";
            this.radMenuSeparatorItem1.Name = "radMenuSeparatorItem1";
            this.radMenuSeparatorItem1.Text = "radMenuSeparatorItem1";
            this.radMenuSeparatorItem1.Visibility = ElementVisibility.Visible;
            // 
            // panelButtons
            // 
            this.panelButtons.BackColor = Color.White;
            this.panelButtons.Controls.Add(this.buttonDown);
            this.panelButtons.Controls.Add(this.buttonUp);
            this.panelButtons.Dock = DockStyle.Right;
            this.panelButtons.Location = new Point(230, 0);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(28, 501);
            this.panelButtons.TabIndex = 2;
            ((BorderPrimitive)(this.panelButtons.GetChildAt(0).GetChildAt(1))).Visibility = ElementVisibility.Collapsed;
            // 
            // buttonDown
            // 
            this.buttonDown.BackgroundImage = Resources.angleDown;
            this.buttonDown.Font = new Font("Segoe UI", 9F);
            this.buttonDown.Image = Resources.angleDown;
            this.buttonDown.ImageAlignment = ContentAlignment.MiddleCenter;
            this.buttonDown.Location = new Point(3, 22);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new Size(20, 20);
            this.buttonDown.TabIndex = 1;
            this.buttonDown.TabStop = false;
            this.toolTip1.SetToolTip(this.buttonDown, "Move down");
            this.buttonDown.Click += new EventHandler(this.ButtonDownClick);
            // 
            // buttonUp
            // 
            this.buttonUp.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(186)));
            this.buttonUp.Image = Resources.angleUp;
            this.buttonUp.ImageAlignment = ContentAlignment.MiddleCenter;
            this.buttonUp.Location = new Point(3, 0);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new Size(20, 20);
            this.buttonUp.TabIndex = 0;
            this.buttonUp.TabStop = false;
            this.toolTip1.SetToolTip(this.buttonUp, "Move up");
            this.buttonUp.Click += new EventHandler(this.ButtonUpClick);
            // 
            // object_a88f77f7_d0ad_4370_9b1d_fd6b82ecbd34
            // 
            this.object_a88f77f7_d0ad_4370_9b1d_fd6b82ecbd34.Name = "object_a88f77f7_d0ad_4370_9b1d_fd6b82ecbd34";
            this.object_a88f77f7_d0ad_4370_9b1d_fd6b82ecbd34.StretchHorizontally = true;
            this.object_a88f77f7_d0ad_4370_9b1d_fd6b82ecbd34.StretchVertically = true;
            this.object_a88f77f7_d0ad_4370_9b1d_fd6b82ecbd34.Visibility = ElementVisibility.Visible;
            // 
            // radMenuSeparatorItem2
            // 
            this.radMenuSeparatorItem2.AccessibleDescription = "radMenuSeparatorItem2";
            this.radMenuSeparatorItem2.AccessibleName = "radMenuSeparatorItem2";
            this.radMenuSeparatorItem2.Name = "radMenuSeparatorItem2";
            this.radMenuSeparatorItem2.Text = "radMenuSeparatorItem2";
            this.radMenuSeparatorItem2.Visibility = ElementVisibility.Visible;
            // 
            // ActionSetTreeView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.Controls.Add(this.panelTree);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelButtons);
            this.Name = "ActionSetTreeView";
            this.Size = new Size(258, 501);
            this.Load += new EventHandler(this.ActionSetTreeViewLoad);
            ((ISupportInitialize)(this.panelTree)).EndInit();
            this.panelTree.ResumeLayout(false);
            ((ISupportInitialize)(this.treeView)).EndInit();
            ((ISupportInitialize)(this.panelTop)).EndInit();
            this.panelTop.ResumeLayout(false);
            ((ISupportInitialize)(this.buttonRemove)).EndInit();
            ((ISupportInitialize)(this.dropDownButtonAdd)).EndInit();
            ((ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            ((ISupportInitialize)(this.buttonDown)).EndInit();
            ((ISupportInitialize)(this.buttonUp)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
