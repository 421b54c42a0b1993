/*
 * Displays a track object and all its descendants as a checkbox tree. The root node has no
 * checkbox, and each child node starts checked according to its object's Selected flag. Checking
 * or unchecking a node writes Selected back to the object stored in the node's Tag and then calls
 * CallBack.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraviDor.UI.Controls.AMWizards.DtapWizControllers;
using BraviDor.UI.Entities;

namespace BraviDor.UI.Controls.AMWizards.DtapWizViews
{
  public class DtapContentsView : BaseDtapWizardPage
  {
    public UiDtapTrackObject TrackObject;
    private IContainer components;
    private Telerik.WinControls.UI.RadTreeView contentsTreeView;

    public string PageDescriptionTemplate { get; set; }

    /// <summary>
    /// The handler is attached only here; the public constructor chains to this one, so it is
    /// attached exactly once.
    /// </summary>
    private DtapContentsView()
    {
      InitializeComponent();

      contentsTreeView.NodeCheckedChanged += ContentsTreeViewOnNodeCheckedChanged;
    }

    public DtapContentsView(UiDtapTrackObject trackObject, IDtapWizardCallBackHandler wizardCallBackHandler) : this()
    {
      TrackObject = trackObject;
      CallBackHandler = wizardCallBackHandler;
    }

    /// <summary>
    /// Builds the tree depth-first, filling each child's subtree before adding the child to its
    /// parent. The Tag of every node holds its track object, and the check handler relies on that.
    /// </summary>
    private void FillTreeView(Telerik.WinControls.UI.RadTreeNode parentNode)
    {
      foreach (UiDtapTrackObject childTrackObject in ((UiDtapTrackObject)parentNode.Tag).ChildItems)
      {
        var child = new Telerik.WinControls.UI.RadTreeNode(childTrackObject.Name)
        {
          Tag = childTrackObject,
          Image = childTrackObject.Icon,
          Checked = childTrackObject.Selected
        };
        FillTreeView(child);
        parentNode.Nodes.Add(child);
      }
    }

    public override void LoadData()
    {
      // For example, the template "Promote to" with next environment "Test" gives "Promote to
      // Test.".
      PageDescription = string.Format("{0} {1}.", PageDescriptionTemplate, CallBackHandler.NextEnvironmentName);
      // BeginEdit and EndEdit bracket the rebuild, and clearing the nodes first stops a repeated
      // LoadData from adding a second root.
      contentsTreeView.BeginEdit();
      contentsTreeView.Nodes.Clear();
      var rootNode = new Telerik.WinControls.UI.RadTreeNode(TrackObject.Name)
      {
        Tag = TrackObject,
        Image = TrackObject.Icon,
        CheckType = Telerik.WinControls.UI.CheckType.None,
      };
      FillTreeView(rootNode);
      contentsTreeView.Nodes.Add(rootNode);
      contentsTreeView.ExpandAll();
      contentsTreeView.EndEdit();
    }

    private void ContentsTreeViewOnNodeCheckedChanged(object sender, Telerik.WinControls.UI.TreeNodeCheckedEventArgs e)
    {
      var changedTrackObject = (UiDtapTrackObject)e.Node.Tag;

      // A node without a track object in its Tag is ignored and does not trigger CallBack.
      if (changedTrackObject != null)
      {
        changedTrackObject.Selected = e.Node.Checked;

        CallBack();
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      contentsTreeView = new Telerik.WinControls.UI.RadTreeView();
      ((ISupportInitialize)contentsTreeView).BeginInit();
      SuspendLayout();
      // 
      // contentsTreeView
      // 
      contentsTreeView.CheckBoxes = true;
      contentsTreeView.Dock = DockStyle.Fill;
      contentsTreeView.Location = new Point(0, 0);
      contentsTreeView.Name = "contentsTreeView";
      contentsTreeView.ShowLines = true;
      contentsTreeView.Size = new Size(150, 150);
      contentsTreeView.SpacingBetweenNodes = -1;
      contentsTreeView.TabIndex = 0;
      contentsTreeView.TriStateMode = true;
      // 
      // DtapContentsView
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      Controls.Add(contentsTreeView);
      Name = "DtapContentsView";
      ((ISupportInitialize)contentsTreeView).EndInit();
      ResumeLayout(false);
    }
  }
}
