/*
 * A WinForms control for editing a package's action sets and action items, with a tree on the left
 * and a detail view of the selected node on the right. Picking a tree node builds an ActionSetView
 * or ActionItemView in the content panel and hooks its events back to this control. The first
 * change reported for a given Id stores a deep copy of that item or set. Save locks the package's
 * conditions, then pushes and saves every view. Revert writes the copies back onto the package's
 * live objects and rebuilds the view and tree. BeginSetup and EndSetup bracket loading so that it
 * does not count as a user change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using AM.Data.Utilities;
using BraviDor.Data;
using BraviDor.UI.Controls.ActionSetControls;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data;
using Telerik.WinControls;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;

using BraviDor.UI.Entities;

namespace BraviDor.UI.Controls {
  public class PluginPackageActionsView : UserControl, ICustomControl, IDisposable {
    /// <summary>
    /// While true, OnChanged neither raises Changed nor leaves IsChanged set; BeginSetup sets it
    /// and EndSetup clears it.
    /// </summary>
    private bool isSetup;

    #region Global fields

    private readonly ActionSetTreeView actionSetTreeView;
    /// <summary>
    /// Deep copies of items as they were at their first reported change, one per Id; Revert applies
    /// them and both Save and Revert clear the list.
    /// </summary>
    private readonly List<ActionItem> originalActionItems = new List<ActionItem>();
    /// <summary>
    /// Deep copies of sets at their first reported change; on revert they are matched to live sets
    /// by both Id and PluginId.
    /// </summary>
    private readonly List<ActionSet> originalActionSets = new List<ActionSet>();
    private readonly Plugin plugin;
    private readonly Package package;
    private System.ComponentModel.IContainer components;
    private RadPanel panelTreeView;
    private RadPanel panelContent;
    #endregion

    /// <summary>
    /// InitializeComponent has to run first, because it creates panelTreeView, which the tree view
    /// is added to at the end.
    /// </summary>
    public PluginPackageActionsView(Plugin plugin, Package package) {
      InitializeComponent();
      this.plugin = plugin;
      this.package = package;
      this.actionSetTreeView = AMControlsFactory.CreateActionSetTreeView(plugin, package);
      this.actionSetTreeView.ActionSelected += this.ActionSetTreeViewActionSelected;
      this.actionSetTreeView.NodeRemoved += this.ActionSetTreeViewNodeRemoved;
      this.actionSetTreeView.Changed += this.ActionSetTreeViewChanged;
      this.actionSetTreeView.NodeDeselected += this.ActionSetTreeViewOnNodeDeselected;
      this.panelTreeView.Controls.Add(this.actionSetTreeView);
    }

    #region Properties

    public bool IsChanged { get; set; }

    #endregion

    #region Events

    public event EventHandler Changed;

    private void OnChanged(EventArgs e) {
      // IsChanged is assigned on every call: true outside setup and false during setup, so a
      // change raised during setup also clears an earlier true.
      this.IsChanged = !this.isSetup;
      if (this.Changed != null && !this.isSetup) {
        this.Changed(this, e);
      }
    }

    public event EventHandler SavedOrReverted;

    /// <summary>
    /// Raises SavedOrReverted to any subscribers; Save and Revert below do not call it.
    /// </summary>
    public void OnSaveOrReverted(EventArgs e) {
      if (this.SavedOrReverted != null) {
        this.SavedOrReverted(this, e);
      }
    }
    #endregion

    #region Events - Local

    /// <summary>
    /// Clears the detail panel by disposing its controls when the tree loses its selection.
    /// </summary>
    private void ActionSetTreeViewOnNodeDeselected(object sender, EventArgs e) {
      this.panelContent.Controls.DisposeCollectionOfControls();
    }

    private void ActionSetTreeViewNodeRemoved(Object sender, EventArgs e) {
      this.panelContent.Controls.DisposeCollectionOfControls();
    }

    private void ActionSetTreeViewActionSelected(Object sender, RadTreeViewEventArgs e) {
      if (e == null) {
        return;
      }

      RadTreeNode selectedNode = e.Node;

      if (selectedNode == null) {
        return;
      }

      // A node's Tag is either an ActionSet or an ActionItem, so at most one cast succeeds; if
      // both are null, CreateRightHandSideView only empties the panel.
      ActionSet setToShow = selectedNode.Tag as ActionSet;
      ActionItem itemToShow = selectedNode.Tag as ActionItem;

      CreateRightHandSideView(itemToShow, setToShow);
    }

    /// <summary>
    /// Restyles the selected node when an item is toggled: "On" gives black regular Segoe UI 9, and
    /// any other state gives gray italic; e must be a StateChangedEventArgs or the cast throws.
    /// </summary>
    private void ActionItemViewActionItemEnableChanged(Object sender, EventArgs e) {
      Font regFont = new Font("Segoe UI", 9);
      Font italFont = new Font("Segoe UI", 9, FontStyle.Italic);

      if (this.actionSetTreeView.SelectedNode != null) {
        // The toggle state is tested by the text of its name, so only the "On" value counts as
        // enabled.
        Boolean on = ((StateChangedEventArgs)e).ToggleState.ToString() == "On";
        this.actionSetTreeView.SelectedNode.ForeColor = on ? Color.Black : Color.Gray;
        this.actionSetTreeView.SelectedNode.Font = on ? regFont : italFont;
      }

      this.actionSetTreeView.RefreshTreeAfterEnableChange();
    }

    /// <summary>
    /// Applies the same node styling as the item toggle handler, for a set's enabled state.
    /// </summary>
    private void ActionSetViewActionSetEnableChanged(Object sender, EventArgs e) {
      Font regFont = new Font("Segoe UI", 9);
      Font italFont = new Font("Segoe UI", 9, FontStyle.Italic);

      if (this.actionSetTreeView.SelectedNode != null) {
        Boolean on = ((StateChangedEventArgs)e).ToggleState.ToString() == "On";
        this.actionSetTreeView.SelectedNode.ForeColor = on ? Color.Black : Color.Gray;
        this.actionSetTreeView.SelectedNode.Font = on ? regFont : italFont;
      }

      this.actionSetTreeView.RefreshTreeAfterEnableChange();
    }

    /// <summary>
    /// When the set's name box loses focus, the node text is synced to the set's Name, and the tree
    /// is refreshed only if the two differ.
    /// </summary>
    private void ActionSetViewTextBoxFocusLost(object sender, EventArgs e) {
      var actionSetViewControl = sender as ActionSetView;
      if (actionSetViewControl != null) {
        if (this.actionSetTreeView.SelectedNode != null) {
          var text = actionSetViewControl.Value.Name;
          if (!this.actionSetTreeView.SelectedNode.Text.Equals(text)) {
            this.actionSetTreeView.SelectedNode.Text = actionSetViewControl.Value.Name;
            this.actionSetTreeView.RefreshTreeAfterEnableChange();
          }
        }
      }
    }

    /// <summary>
    /// Does the same name sync as the set handler, for an item's name box.
    /// </summary>
    private void ActionItemViewTextBoxFocusLost(object sender, EventArgs e) {
      var actionItemViewControl = sender as ActionItemView;
      if (actionItemViewControl != null) {
        if (this.actionSetTreeView.SelectedNode != null) {
          var text = actionItemViewControl.Value.Name;
          if (!this.actionSetTreeView.SelectedNode.Text.Equals(text)) {
            this.actionSetTreeView.SelectedNode.Text = actionItemViewControl.Value.Name;
            this.actionSetTreeView.RefreshTreeAfterEnableChange();
          }
        }
      }
    }

    /// <summary>
    /// Picks the node icon from two facts: whether the node has children (open or closed folder)
    /// and whether the set's FilterExpression is non-empty (filtered variant); for example, a set
    /// with children and filter "x" gets folder_filtered, and a set with no children and an empty
    /// filter gets folder_closed. A Tag that is not a set gets Browse.
    /// </summary>
    private void ActionSetViewFilterAdded(object sender, EventArgs e) {
      var actionSetViewControl = sender as ActionSetView;
      RadTreeNode selectedNode = this.actionSetTreeView.SelectedNode;
      if (actionSetViewControl != null && selectedNode != null) {
        var selectedSet = this.actionSetTreeView.SelectedNode.Tag as ActionSet;
        if (selectedNode.Nodes.Count > 0) {
          if (selectedSet != null) {
            selectedNode.Image = !String.IsNullOrEmpty(selectedSet.FilterExpression)
              ? Resources.folder_filtered
              : Resources.Folder;
          } else {
            selectedNode.Image = Resources.Browse;
          }
        } else {
          if (selectedSet != null) {
            selectedNode.Image = !String.IsNullOrEmpty(selectedSet.FilterExpression)
            ? Resources.folder_closed_filtered
            : Resources.folder_closed;
          } else {
            selectedNode.Image = Resources.Browse;
          }

        }
      }
    }

    /// <summary>
    /// Shared Changed handler for the tree view and both detail views; events from the tree view
    /// match neither cast and only reach OnChanged.
    /// </summary>
    private void ActionSetTreeViewChanged(object sender, EventArgs e) {

      ActionItemView actionItemViewControl = sender as ActionItemView;
      if (actionItemViewControl != null) {
        {
          // All is true on an empty list, so the first change for an Id always stores a copy;
          // later changes for the same Id skip this, keeping the earliest state.
          if (this.originalActionItems.All(act => act.Id != actionItemViewControl.OriginalActionItem.Id)) {
            ActionItem deeplyCopiedActionItem;
            // The copy is made by writing OriginalActionItem into a memory stream with
            // BinaryFormatter and reading it back, so later edits to the live object do not reach
            // the stored copy.
            using (var ms = new MemoryStream()) {
              var formatter = new BinaryFormatter();
              formatter.Serialize(ms, actionItemViewControl.OriginalActionItem);
              // Serialize leaves the stream at its end, so it is rewound before Deserialize.
              ms.Position = 0;
              deeplyCopiedActionItem = ((ActionItem)formatter.Deserialize(ms));
            }
            // Only item copies are flagged IsOriginal; set copies below are stored as they come
            // out of the stream.
            deeplyCopiedActionItem.IsOriginal = true;
            this.originalActionItems.Add(deeplyCopiedActionItem);
          }
          actionItemViewControl.DoBinding();
        }
      }

      ActionSetView actionSetViewControl = sender as ActionSetView;
      if (actionSetViewControl != null) {
        {
          if (this.originalActionSets.All(act => act.Id != actionSetViewControl.OriginalActionSet.Id)) {
            ActionSet deeplyCopiedActionSet;
            using (var ms = new MemoryStream()) {
              var formatter = new BinaryFormatter();
              formatter.Serialize(ms, actionSetViewControl.OriginalActionSet);
              ms.Position = 0;
              deeplyCopiedActionSet = (ActionSet)formatter.Deserialize(ms);
            }
            this.originalActionSets.Add(deeplyCopiedActionSet);
          }
          actionSetViewControl.DoBinding();
        }
      }
      OnChanged(e);
    }
    #endregion

    #region Local methods

    /// <summary>
    /// Always clears the panel first, which unhooks and disposes the old view, then shows at most
    /// one view; if both arguments are non-null, the set wins, and if both are null the panel stays
    /// empty.
    /// </summary>
    private void CreateRightHandSideView(ActionItem actionItem, ActionSet actionSet) {
      this.RemoveControlsFromPanelContent();
      if (actionSet != null) {
        var actionSetView = AMControlsFactory.CreateActionSetView(actionSet);
        actionSetView.Changed += this.ActionSetTreeViewChanged;
        actionSetView.TextBoxFocusLost += this.ActionSetViewTextBoxFocusLost;
        actionSetView.ActionSetEnableChanged += this.ActionSetViewActionSetEnableChanged;
        actionSetView.FilterAdded += this.ActionSetViewFilterAdded;
        this.panelContent.Controls.Add(actionSetView);
      } else if (actionItem != null) {
        var actionItemView = AMControlsFactory.CreateActionItemView(actionItem);
        actionItemView.Changed += this.ActionSetTreeViewChanged;
        actionItemView.TextBoxNameFocusLost += this.ActionItemViewTextBoxFocusLost;
        actionItemView.ActionItemEnableChanged += this.ActionItemViewActionItemEnableChanged;
        this.panelContent.Controls.Add(actionItemView);
      }
    }

    #endregion

    #region Public methods

    public void BeginSetup() {
      this.isSetup = true;
    }

    public void EndSetup() {
      this.isSetup = false;
    }

    /// <summary>
    /// Does nothing unless IsChanged; if TryLockConditions fails, nothing is saved and IsChanged
    /// and the copies are kept. Otherwise the steps are: note name changes, bind the item views,
    /// save the tree, save each shown item through the manager, save the detail views, clear
    /// pending-change flags, then call EditPackage if needed.
    /// </summary>
    public void Save() {
      if (this.IsChanged) {
        var manager = AMMenuController.DataController;
        if (manager.TryLockConditions(this.package)) {
          var nameChanged = false;
          // nameChanged becomes true when any shown ActionSetView has IsChanged and a non-null
          // Value; no names are compared.
          foreach (ActionSetView actionSetView in this.panelContent.Controls.Cast<Control>().Where(cont => cont is ActionSetView).Cast<ActionSetView>()) {
            if (actionSetView.IsChanged && actionSetView.Value != null) {
              nameChanged = true;
            }
          }

          // Item views are bound here, before any of the saves below run.
          foreach (Control control in this.panelContent.Controls.Cast<Control>().Where(cont => cont is ActionItemView)) {
            ((ActionItemView)control).DoBinding();
          }

          foreach (ICustomControl control in this.panelTreeView.Controls.Cast<Control>().Where(cont => cont is ICustomControl).Cast<ICustomControl>()) {
            control.Save();
          }

          foreach (var actionItemView in this.panelContent.Controls.Cast<Control>().Where(cont => cont is ActionItemView).Cast<ActionItemView>()) {

            ActionItem actionItem = actionItemView.Value;
            // Passes the Id of the tree view's Value.Value, the same object later given to
            // EditPackage, then the item's ActionSetId and its Id.
            UIDataController.Controller.Manager.SaveActionItem(
              this.actionSetTreeView.Value.Value.Id,
              actionItem.ActionSetId,
              actionItem.Id);
          }
          foreach (ICustomControl control in this.panelContent.Controls.Cast<Control>().Where(cont => cont is ICustomControl).Cast<ICustomControl>()) {
            control.Save();
          }

          foreach (ActionSet actionSet in this.package.ActionSets) {
            foreach (ActionItem actionItem in actionSet.ActionItems) {
              // Clears HasPendingChanges on the variables returned for every item of every set in
              // the package, not only the edited ones.
              foreach (IVariable variable in UIDataController.Controller.Environment.GetVariables(null, null, null, actionItem)) {
                variable.HasPendingChanges = false;
              }
            }
          }

          if (nameChanged) {
            AMMenuController.DataController.EditPackage(this.actionSetTreeView.Value.Value);
          }

          // The flag and the snapshots are reset only when the lock was obtained and the changes
          // were saved.
          this.IsChanged = false;
          this.originalActionItems.Clear();
          this.originalActionSets.Clear();
        }
      }
    }

    /// <summary>
    /// Does nothing unless IsChanged. The selected node's Tag is read first, because the detail
    /// view is rebuilt later from a fresh package lookup.
    /// </summary>
    public void Revert() {
      if (this.IsChanged) {
        var selectedItem = this.actionSetTreeView.SelectedNode != null ? this.actionSetTreeView.SelectedNode.Tag : null;

        foreach (ICustomControl control in this.panelTreeView.Controls.Cast<Control>().Where(cont => cont is ICustomControl).Cast<ICustomControl>()) {
          control.Revert();
        }

        foreach (ICustomControl control in this.panelContent.Controls.Cast<Control>().Where(cont => cont is ICustomControl).Cast<ICustomControl>()) {
          control.Revert();
        }

        foreach (ActionItem listActionItem in this.originalActionItems) {
          // A stored item copy is matched to its live set by ActionSetId, then to the live item by
          // Id, skipping any object that is itself in the copy list.
          ActionSet actionSet = this.package.ActionSets.FirstOrDefault(set => set.Id == listActionItem.ActionSetId);
          if (actionSet != null) {
            ActionItem actionItem = actionSet.ActionItems
              .Where(actItem => !this.originalActionItems.Contains(actItem))
              .FirstOrDefault(item => item.Id == listActionItem.Id);
            if (actionItem != null) {
              // Hands the stored copy to the live item's Set, so the object in the package stays
              // the same.
              actionItem.Set(listActionItem);
            }
          }
        }

        foreach (ActionSet listActionSet in this.originalActionSets) {
          ActionSet actionSet = this.package.ActionSets.FirstOrDefault(set => set.Id == listActionSet.Id && set.PluginId == listActionSet.PluginId);
          if (actionSet != null) {
            actionSet.Set(listActionSet);
          }
        }

        this.originalActionItems.Clear();
        this.originalActionSets.Clear();

        // With no node selected, the method returns here: the copies are already cleared, but the
        // tree refresh and the IsChanged reset below do not run.
        if (selectedItem == null) {
          return;
        }

        var setToRevert = selectedItem as ActionSet;
        if (setToRevert != null) {
          // The Id is recorded on the tree view before RefreshTreeWithOriginalData runs at the
          // end.
          this.actionSetTreeView.PreviouslySelectedNodesGuid = setToRevert.Id;
          // The view is rebuilt from the set that the package returns for this Id, not from the
          // remembered Tag.
          CreateRightHandSideView(null, this.package.GetActionSet(setToRevert.Id));
        }

        var itemToRevert = selectedItem as ActionItem;
        if (itemToRevert != null) {
          this.actionSetTreeView.PreviouslySelectedNodesGuid = itemToRevert.Id;
          CreateRightHandSideView(this.package.GetActionItem(itemToRevert.ActionSetId, itemToRevert.Id), null);
        }

        this.actionSetTreeView.RefreshTreeWithOriginalData(this.plugin, this.package);
        this.IsChanged = false;
      }
    }
    #endregion

    #region IDisposable

    private bool disposed;
    /// <summary>
    /// Dispose(true) runs the full cleanup, and SuppressFinalize stops the finalizer from running
    /// it again.
    /// </summary>
    void IDisposable.Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The finalizer passes false, so the control and container cleanup in Dispose is skipped.
    /// </summary>
    ~PluginPackageActionsView() {
      Dispose(false);
    }

    /// <summary>
    /// The control cleanup and the components container disposal run only when disposing, not on
    /// the finalizer path.
    /// </summary>
    protected override void Dispose(Boolean disposing) {
      if (!this.disposed) {
        if (disposing) {
          this.DisposeControls();

          if (this.components != null) {
            this.components.Dispose();
          }
        }

        base.Dispose(disposing);
      }
      // disposed is set on every call, so any later call skips all cleanup.
      this.disposed = true;
    }
    #endregion

    /// <summary>
    /// The order matters: the detail views are unhooked and disposed first, then the tree view's
    /// four handlers are removed, then the tree panel's and this control's own children are
    /// disposed.
    /// </summary>
    private void DisposeControls() {

      this.RemoveControlsFromPanelContent();


      this.actionSetTreeView.ActionSelected -= this.ActionSetTreeViewActionSelected;
      this.actionSetTreeView.NodeRemoved -= this.ActionSetTreeViewNodeRemoved;
      this.actionSetTreeView.Changed -= this.ActionSetTreeViewChanged;
      this.actionSetTreeView.NodeDeselected -= this.ActionSetTreeViewOnNodeDeselected;

      this.panelTreeView.Controls.DisposeCollectionOfControls();
      this.Controls.DisposeCollectionOfControls();
    }

    /// <summary>
    /// Removes the Changed, focus-lost and enable handlers that CreateRightHandSideView attached,
    /// then disposes every control in the panel.
    /// </summary>
    private void RemoveControlsFromPanelContent() {
      foreach (Control control in this.panelContent.Controls) {
        var actionSetView = control as ActionSetView;
        if (actionSetView != null) {
          actionSetView.Changed -= this.ActionSetTreeViewChanged;
          actionSetView.TextBoxFocusLost -= this.ActionSetViewTextBoxFocusLost;
          actionSetView.ActionSetEnableChanged -= this.ActionSetViewActionSetEnableChanged;
        }

        var actionItemView = control as ActionItemView;
        if (actionItemView != null) {
          actionItemView.Changed -= this.ActionSetTreeViewChanged;
          actionItemView.TextBoxNameFocusLost -= this.ActionItemViewTextBoxFocusLost;
          actionItemView.ActionItemEnableChanged -= this.ActionItemViewActionItemEnableChanged;
        }
      }

      this.panelContent.Controls.DisposeCollectionOfControls();
    }

    /// <summary>
    /// Builds the layout: the tree panel is docked left at 258 wide with its border primitive
    /// collapsed, and the content panel fills the rest of a 676x528 control with 10 padding.
    /// </summary>
    private void InitializeComponent() {
      this.panelTreeView = new RadPanel();
      this.panelContent = new RadPanel();
      ((System.ComponentModel.ISupportInitialize)this.panelTreeView).BeginInit();
      ((System.ComponentModel.ISupportInitialize)this.panelContent).BeginInit();
      this.SuspendLayout();
      // panelTreeView
      this.panelTreeView.BackColor = Color.White;
      this.panelTreeView.Dock = DockStyle.Left;
      this.panelTreeView.Location = new Point(10, 10);
      this.panelTreeView.Name = "panelTreeView";
      this.panelTreeView.RootElement.Padding = new Padding(0, 0, 5, 0);
      this.panelTreeView.Size = new Size(258, 508);
      this.panelTreeView.TabIndex = 0;
      ((BorderPrimitive)this.panelTreeView.GetChildAt(0).GetChildAt(1)).Visibility = ElementVisibility.Collapsed;
      // panelContent
      this.panelContent.BackColor = Color.White;
      this.panelContent.Dock = DockStyle.Fill;
      this.panelContent.Location = new Point(268, 10);
      this.panelContent.Name = "panelContent";
      this.panelContent.Padding = new Padding(1);
      this.panelContent.RootElement.Padding = new Padding(1);
      this.panelContent.Size = new Size(398, 508);
      this.panelContent.TabIndex = 1;
      // PluginPackageActionsView
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.Controls.Add(this.panelContent);
      this.Controls.Add(this.panelTreeView);
      this.Name = "PluginPackageActionsView";
      this.Padding = new Padding(10);
      this.Size = new Size(676, 528);
      ((System.ComponentModel.ISupportInitialize)this.panelTreeView).EndInit();
      ((System.ComponentModel.ISupportInitialize)this.panelContent).EndInit();
      this.ResumeLayout(false);
    }

  }
}
