/*
 * Shows the environment menu as a tree and forwards the user's selection to AMMenuController.
 * Populate and Refresh rebuild the tree through FillTreeView and EnvironmentTreeDrafter. Expanded
 * state is kept in _currentNodeState by IdentificationKey, which lets Refresh restore it along
 * with the previous selection. A mouse selection goes straight through SelectedNodeChanged to the
 * controller. Navigation keys instead set _isKeyPressed, so those changes are ignored until a 500
 * ms timer selects the last accepted node once the keys stop. Methods that set the selection from
 * code unsubscribe SelectedNodeChanged first so the controller is not called back, then
 * resubscribe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using BraviDor.UI.Controls.AMContextMenus;
using BraviDor.UI.Data;
using BraviDor.UI.Entities;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMControllers.AMControllerInterfaces;
using BraviDor.Data.FileLocking;
using AMMenuItem = BraviDor.UI.Data.AMMenuItem;

namespace BraviDor.UI.Controls.NavigationMenu
{
    public partial class NavigationMenu : UserControl, INavigationMenu
    {
        /// <summary>
        /// Holds the text of the last clicked node. ProcessNodeClick collapses an expanded node
        /// only when the same text is clicked twice in a row.
        /// </summary>
        private string _currentNodeForNodeMouseClick;
        /// <summary>
        /// Maps IdentificationKey to the node's expanded flag. It outlives tree rebuilds so Refresh
        /// can restore the state.
        /// </summary>
        private readonly Dictionary<string, bool> _currentNodeState;

        /// <summary>
        /// Backs SelectedItem. During key navigation it can lag behind the tree's own SelectedNode.
        /// </summary>
        private RadTreeNode _currentNode;
        /// <summary>
        /// Holds the node accepted by the last SelectedNodeChanging. The timer tick selects it.
        /// </summary>
        private RadTreeNode _preselectedNode;

        /// <summary>
        /// Becomes true after the first FillTreeView. From then on, Refresh records the state
        /// itself before rebuilding.
        /// </summary>
        private bool _isSetup;
        private bool _isKeyPressed;
        private bool _isMouseClicked;

        /// <summary>
        /// This many milliseconds of idle after the last navigation key must pass before the
        /// selection reaches the controller.
        /// </summary>
        private const int NodeChangingDelay = 500;
        private readonly Timer _nodeChangingTimer = new Timer {Interval = NodeChangingDelay};

        public NavigationMenu()
        {
            InitializeComponent();
            ((RadTreeViewElement) menuTreeView.GetChildAt(0)).BorderWidth = 0;

            // The dictionary is created before WireEvents hooks handlers that write to it.
            _currentNodeState = new Dictionary<string, bool>();
            WireEvents();

            // Alpha 0 makes the overlay fully transparent, so it covers the tree without hiding
            // it.
            panelInvisible.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
        }

        /// <summary>
        /// Both controls dock to fill, so bringing the panel to the front puts it over the tree and
        /// mouse clicks land on the panel instead.
        /// </summary>
        public void ShowInvisiblePanel(bool isVisible)
        {
            if (isVisible)
            {
                panelInvisible.BringToFront();
            }
            else
            {
                panelInvisible.SendToBack();
            }
            // DoEvents processes pending messages at once so the z-order change takes effect
            // immediately. It can also run other queued handlers from inside this call.
            Application.DoEvents();
        }

        public void SetFilter(string filter)
        {
            menuTreeView.Filter = filter;
        }

        public void Populate(List<AMMenuItem> amMenuItems)
        {
            // Selects the first root and records it as current. An empty list leaves _currentNode
            // unchanged.
            FillTreeView(amMenuItems);
            if (menuTreeView.Nodes.Count > 0)
            {
                menuTreeView.Nodes[0].Selected = true;
                _currentNode = menuTreeView.SelectedNode;
            }
        }

        public Task SelectItem(AMMenuItem item)
        {
            // The handler is detached so this selection from code does not call back into the
            // controller.
            menuTreeView.SelectedNodeChanged -= SelectedNodeChanged;

            // A null item clears both the tracked node and the tree selection. An item that is not
            // found leaves the selection as it was.
            if (item == null)
            {
                _currentNode = null;
                menuTreeView.SelectedNode = null;
            }
            else
            {
                var nodes = FindNodesbyItem(item);
                if (nodes.Any())
                {
                    menuTreeView.SelectedNode = nodes.FirstOrDefault();
                    _currentNode = menuTreeView.SelectedNode;
                }
            }

            menuTreeView.SelectedNodeChanged += SelectedNodeChanged;
            // The work is synchronous, so an already completed task is returned.
            return Task.CompletedTask;
        }

        public void RemoveItemFromMenu(AMMenuItem item)
        {
            try
            {
                menuTreeView.SelectedNodeChanged -= SelectedNodeChanged;

                // Every node matching the item's key and content type is removed. If the current
                // node is among them, the current node moves to its parent.
                var nodes = FindNodesbyItem(item);
                if (nodes.Any())
                {
                    foreach (var node in nodes)
                    {
                        if (node == _currentNode)
                        {
                            _currentNode = node.Parent;
                        }

                        // The saved expanded state is dropped so a later Refresh cannot restore
                        // it.
                        _currentNodeState.Remove(((AMMenuItem) node.Tag).IdentificationKey);
                        node.Remove();
                    }
                }

                if (_currentNode != null)
                {
                    // The node is looked up again by key instead of selecting _currentNode
                    // directly. The try/finally reattaches the handler even if a cast throws.
                    var node = menuTreeView.TreeViewElement.GetNodes().FirstOrDefault(node =>
                        ((AMMenuItem) node.Tag).IdentificationKey == ((AMMenuItem) _currentNode.Tag).IdentificationKey);
                    if (node != null)
                    {
                        node.Selected = true;  
                    }
                }
            }
            finally
            {
                menuTreeView.SelectedNodeChanged += SelectedNodeChanged;
            }
        }

        public void RenameItem(AMMenuItem item, string newName)
        {
            var nodes = FindNodesbyItem(item);
            if (nodes.Any())
            {
                // Only the first match's text changes. The AMMenuItem's Title is left untouched.
                nodes.First().Text = newName;
            }
        }

        public void Refresh(List<AMMenuItem> newItems)
        {
            menuTreeView.SelectedNodeChanged -= SelectedNodeChanged;

            // Order matters here. The state and the selected item must be captured before
            // FillTreeView clears the nodes. Clearing first means only keys present in the current
            // tree are kept.
            if (_isSetup)
            {
                _currentNodeState.Clear();
                MemorizeNodeState();
            }

            AMMenuItem oldNodeSelectedItem = null;
            if (menuTreeView.SelectedNode != null)
            {
                oldNodeSelectedItem = (AMMenuItem) menuTreeView.SelectedNode.Tag;
            }

            // The rebuild replaces every node object, so restoring below matches by
            // IdentificationKey, not by reference.
            FillTreeView(newItems);

            var menuItems = menuTreeView.TreeViewElement.GetNodes().ToList();

            // Restore the open state of the tree nodes
            foreach (var nodeInfo in _currentNodeState)
            {
                var nodeToSet =
                    menuItems.FirstOrDefault(
                        node => ((AMMenuItem) node.Tag).IdentificationKey == nodeInfo.Key);
                if (nodeToSet != null)
                {
                    // For example, a saved entry ("X", true) expands the new node keyed "X",
                    // wherever it now sits.
                    nodeToSet.Expanded = nodeInfo.Value;
                }
            }

            if (oldNodeSelectedItem != null)
            {
                var oldSelectNode =
                    menuItems.FirstOrDefault(
                        node => ((AMMenuItem) node.Tag).IdentificationKey == oldNodeSelectedItem.IdentificationKey);
                if (oldSelectNode != null)
                {
                    oldSelectNode.Selected = true;
                    // Expanding the ancestors keeps the restored selection visible even if the
                    // saved state had them collapsed.
                    ExpandFullPath(oldSelectNode);
                }
            }

            menuTreeView.SelectedNodeChanged += SelectedNodeChanged;
        }

        public string ItemFullPath(AMMenuItem item)
        {
            var node = FindNodesbyItem(item).FirstOrDefault();
            // FullPath joins node texts with backslashes, so "Layers\Base" becomes "Layers >
            // Base". An item not in the tree yields an empty string.
            return node != null ? node.FullPath.Replace("\\", " > ") : "";
        }

        public AMMenuItem SelectedItem
        {
            // This reads _currentNode, not the tree's SelectedNode.
            get
            {
                if (_currentNode != null)
                {
                    return (AMMenuItem) _currentNode.Tag;
                }

                return null;
            }
        }

        /// <summary>
        /// Fills the RadTreeView with the given menu items.
        /// </summary>
        private void FillTreeView(List<AMMenuItem> amMenuItems)
        {
            // BeginUpdate and EndUpdate suspend repainting while the tree is cleared and refilled.
            menuTreeView.BeginUpdate();

            menuTreeView.Nodes.Clear();
            EnvironmentTreeDrafter.AddNodes(amMenuItems, menuTreeView);

            // On the first fill this records the initial expanded state. Later fills leave
            // recording to Refresh.
            if (!_isSetup)
            {
                MemorizeNodeState();
                _isSetup = true;
            }

            menuTreeView.EndUpdate();
        }

        private void WireEvents()
        {
            menuTreeView.DisplayMember = "Title";
            menuTreeView.ValueMember = "Tag";
            menuTreeView.SelectedNodeChanging += TreeViewSelectedNodeChanging;
            menuTreeView.SelectedNodeChanged += SelectedNodeChanged;
            menuTreeView.NodeMouseUp += TreeViewOnNodeMouseUp;
            menuTreeView.AllowDefaultContextMenu = true;
            menuTreeView.ContextMenuOpening += RadTreeViewContextMenuOpening;
            menuTreeView.PreviewKeyDown += MenuTreeViewOnPreviewKeyDown;
            menuTreeView.KeyDown += TreeViewOnKeyDown;
            _nodeChangingTimer.Tick += NodeChangingTimerOnTick;
        }
        
        private void MemorizeNodeState()
        {
            // Only keys not yet present are added, so entries already written by clicks are not
            // overwritten. When two nodes share a key, the first node's state wins.
            foreach (var node in menuTreeView.TreeViewElement.GetNodes().Where(node => !_currentNodeState.ContainsKey(((AMMenuItem)node.Tag).IdentificationKey)))
            {
                _currentNodeState.Add(((AMMenuItem)node.Tag).IdentificationKey, node.Expanded);
            }
        }

        /// <summary>
        /// Sets the expanded state of the child nodes to the same value as the expanded state of the node that is passed
        /// as an argument to this method.
        /// </summary>
        private void IterateThroughNodesChildren(RadTreeNode nodeItem)
        {
            foreach (RadTreeNode node in nodeItem.Nodes)
            {
                // Each descendant gets the parent's flag. After a collapse, the whole subtree is
                // recorded as collapsed, so Refresh reopens it that way.
                _currentNodeState[((AMMenuItem) node.Tag).IdentificationKey] = nodeItem.Expanded;
                IterateThroughNodesChildren(node);
            }
        }

        /// <summary>
        /// Handles behaviors when the menuTreeView control is clicked; when a Node is clicked, if the Node is currently
        /// expanded, it dill collapse. If the Node is not expanded, it will get expanded. 
        /// </summary>
        /// <param name="node">Node that was clicked in the menuTreeView</param>
        private void ProcessNodeClick(RadTreeNode node)
        {
            // Clicking a collapsed node expands it. Clicking an expanded node collapses it only if
            // it was also the last node clicked, so the first click on an already open node just
            // selects it.
            if (node.Expanded)
            {
                if (node.Text == _currentNodeForNodeMouseClick)
                {
                    node.Expanded = false;
                    if (node.Nodes.Count > 0)
                    {
                        IterateThroughNodesChildren(node);
                    }
                }
            }
            else
            {
                node.Expanded = true;
            }

            _currentNodeForNodeMouseClick = node.Text;
            _currentNode = node;
            // Recorded so that Refresh keeps what the user opened or closed.
            _currentNodeState[((AMMenuItem) node.Tag).IdentificationKey] = node.Expanded;
        }

        /// <summary>
        /// Finds the Nodes that match the AMMenuItem passed to this method
        /// </summary>
        /// <param name="item"> AMMenuItem that you want matching nodes to correspond to</param>
        /// <returns> Returns an array of RadTreeNodes that contain AMMenuItem in their Tag property</returns>
        private RadTreeNode[] FindNodesbyItem(AMMenuItem item)
        {
            // A node matches only when both its key and its content type equal the item's.
            Predicate<RadTreeNode> predicate =
                node =>
                    ((AMMenuItem) node.Tag).IdentificationKey == item.IdentificationKey &&
                    ((AMMenuItem) node.Tag).ContentType == item.ContentType;

            return menuTreeView.FindNodes(predicate);
        }

        private static void StyleAMMenuItem(AMRadMenuItem radMenuItem)
        {
            radMenuItem.BorderPrimitive.ForeColor = System.Drawing.Color.White;
            radMenuItem.BorderPrimitive.Width = 1;
            radMenuItem.ForeColor = AMColors.FontColor();
            radMenuItem.Padding = new Padding(4);
        }

        /// <summary>
        /// Expands the Node and all Node recessively parent ancestors
        /// </summary>
        /// <param name="childNode">childNode that control is recessively walked from</param>
        private static void ExpandFullPath(RadTreeNode childNode)
        {
            // Walks up the parents, expanding each ancestor. childNode itself is not expanded.
            while (true)
            {
                if (childNode.Parent == null)
                {
                    break;
                }

                childNode.Parent.Expand();
                childNode = childNode.Parent;
            }
        }

        //Events that are not abstracted-Start

        private void RadTreeViewContextMenuOpening(object sender, TreeViewContextMenuOpeningEventArgs e)
        {
            // The default menu items are replaced with the controller's commands. With no
            // commands, the menu is cancelled and never shown.
            var item = e.Node.Tag as AMMenuItem;
            var menuItems = AMMenuController.Controller.GetContextMenu(item);
            if (menuItems != null && menuItems.Count > 0)
            {
                e.Menu.Items.Clear();
                var amMenuItems = menuItems.Select(commandView => new AMRadMenuItem(commandView));
                foreach (var radMenuItem in amMenuItems)
                {
                    StyleAMMenuItem(radMenuItem);
                    e.Menu.Items.AddRange(new RadItem[] {radMenuItem});

                }
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void TreeViewSelectedNodeChanging(object sender, RadTreeViewCancelEventArgs e)
        {
            // The key timer is held while the save prompt is open, so it cannot tick from there.
            _nodeChangingTimer.Stop();
            // The controller can veto the change, and the tree then keeps its old node.
            if (!AMMenuController.Controller.QueryIfNavigationAllowed())
            {
                e.Cancel = true;
            }

            // Recorded because the key timer later selects this node; cleared when the change is
            // cancelled.
            _preselectedNode = e.Cancel ? null : e.Node;
            // During key navigation the timer restarts, so the 500 ms wait counts from the latest
            // accepted change.
            if (_isKeyPressed)
            {
                _nodeChangingTimer.Start();
            }
        }

        private async void SelectedNodeChanged(object sender, RadTreeViewEventArgs e)
        {
            // Changes made by keys are skipped here. The timer tick calls this again after
            // clearing _isKeyPressed, and it returns early if no node was accepted.
            if (e.Node == null || _isKeyPressed)
            {
                return;
            }

            if (e.Node.Tag is AMMenuItem item)
            {
                // The overlay goes up before the controller is awaited, so the tree is covered
                // while the item loads.
                ShowInvisiblePanel(true);
                _currentNode = e.Node;
                await AMMenuController.Controller.SelectItem(item);
            }
        }

        private void TreeViewOnNodeMouseUp(object sender, RadTreeViewMouseEventArgs e)
        {
            //Left Click Event
            if (e.OriginalEventArgs.Button == MouseButtons.Left)
            {
                // Only the left button toggles expansion. Right clicks go to the context menu
                // handler.
                ProcessNodeClick(e.Node);
            }
        }

        private void MenuTreeViewOnPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            switch (e.KeyCode)
            {
                //PageUp
                case Keys.PageUp:
                //PageDown
                case Keys.PageDown:
                //Home
                case Keys.Home:
                //End
                case Keys.End:
                //Key up
                case Keys.Up:
                //Keu down
                case Keys.Down:
                    // Navigation keys mark key mode and restart the timer before the tree moves
                    // the selection. Other keys leave the mouse path active.
                    _nodeChangingTimer.Stop();
                    _isKeyPressed = true;
                    _nodeChangingTimer.Start();
                    break;
            }
        }

        private async void TreeViewOnKeyDown(object sender, KeyEventArgs e)
        {
            // Key handling is ignored while the controller is loading.
            if (AMMenuController.Controller.IsLoading)
            {
                return;
            }

            if (e.KeyCode == Keys.Delete && SelectedItem != null)
            {
                // A lockable item is deleted only if its lock conditions succeed. Items that are
                // not lockable are deleted directly.
                if (!(SelectedItem.Tag is ILockable lockable) || AMMenuController.DataController.TryLockConditions(lockable))
                {
                    await AMMenuController.Controller.DeleteItem(SelectedItem);
                }
            }
        }

        private void NodeChangingTimerOnTick(object sender, EventArgs eventArgs)
        {
            try
            {
                // The flag is cleared first, otherwise SelectedNodeChanged would return early.
                _isKeyPressed = false;
                SelectedNodeChanged(sender, new RadTreeViewEventArgs(_preselectedNode));
            }
            finally
            {
                // Stopping the timer makes each tick one-shot until the next key or change
                // restarts it.
                _nodeChangingTimer.Stop();
            }
        }
        //Events that are not abstracted-END

        void INavigationMenu.BringToFront()
        {
            // The interface call forwards to Control.BringToFront.
            base.BringToFront();
        }
    }
}
