/*
 * Owner-draws a WinForms tree view with a fixed font, a white borderless background, no lines or
 * expand glyphs, and a 16x16 image list of two folder images. Each row is filled across the full
 * control width. The selected node gets a dark fill when the control has focus and a light fill
 * otherwise. Other nodes with children get the light fill, and leaves get the window colour. A
 * click on a node toggles its expansion and selects it before the base handler runs.
 */
using System.Drawing;
using System.Windows.Forms;
using BraviDor.UI.Entities;

namespace BraviDor.UI.Controls.ActionSetControls
{
    /// <summary>
    /// Provides a customized TreeView tailored for BraviDor.
    /// </summary>
    public class CustomTreeView : TreeView
    {
        private readonly ImageList imageList;

        /// <summary>
        /// Initializes a new instance of the CustomTreeView class.
        /// </summary>
        public CustomTreeView()
        {
            Font = new Font("Segoe UI", 9.75f);
            BackColor = Color.White;
            BorderStyle = BorderStyle.None;
            ShowLines = false;
            ShowPlusMinus = false;
            // OwnerDrawAll hands all node painting, text included, to OnDrawNode, so nothing is
            // drawn by the default renderer.
            DrawMode = TreeViewDrawMode.OwnerDrawAll;

            //image list for changing image
            imageList = new ImageList();
            imageList.ColorDepth = ColorDepth.Depth32Bit;
            imageList.ImageSize = new Size(16, 16);
            imageList.Images.Add(Properties.Resources.Folder);
            imageList.Images.Add(Properties.Resources.folder_closed);
            ImageList = imageList;
        }

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            // Falls back to the tree's own font when the node sets none.
            var treeNodeFont = e.Node.NodeFont ?? e.Node.TreeView.Font;
            Color fore = e.Node.ForeColor;

            var dark = AMColors.Color3();
            var light = Color.Gainsboro;

            // These brushes are created on every paint call and disposed at the end of it.
            var darkBrush = new SolidBrush(dark);
            var lightBrush = new SolidBrush(light);

            // Color.Empty means the node has no fore colour of its own, so the tree's colour is
            // used.
            if (fore == Color.Empty)
            {
                fore = e.Node.TreeView.ForeColor;
            }

            // Uses the control Width instead of the node bounds width so the fill spans the whole
            // row, not just the text area.
            var rec = new Rectangle(e.Bounds.X, e.Bounds.Y, Width, e.Bounds.Height);

            if (e.Node == e.Node.TreeView.SelectedNode)
            {
                if (Focused)
                {
                    fore = SystemColors.HighlightText;
                    e.Graphics.FillRectangle(darkBrush, rec);
                    ControlPaint.DrawFocusRectangle(e.Graphics, rec, fore, SystemColors.Highlight);
                    // In the selected state the text is laid out in the node's own bounds, while
                    // the other branches use the full-width row rectangle.
                    TextRenderer.DrawText(e.Graphics, e.Node.Text, treeNodeFont, e.Bounds, fore);
                }
                else
                {
                    fore = SystemColors.HighlightText;
                    e.Graphics.FillRectangle(lightBrush, rec);
                    ControlPaint.DrawFocusRectangle(e.Graphics, rec, fore, SystemColors.Highlight);
                    TextRenderer.DrawText(e.Graphics, e.Node.Text, treeNodeFont, e.Bounds, fore);
                }
            }
            else
            {
                if (e.Node.Nodes.Count > 0)
                {
                    e.Graphics.FillRectangle(lightBrush, rec);
                    TextRenderer.DrawText(e.Graphics, e.Node.Text, treeNodeFont, rec, fore);
                }
                else
                {
                    // SystemBrushes.Window is a shared system brush, so it is not among the
                    // brushes disposed below.
                    e.Graphics.FillRectangle(SystemBrushes.Window, rec);
                    TextRenderer.DrawText(e.Graphics, e.Node.Text, treeNodeFont, rec, fore);
                }

            }

            darkBrush.Dispose();
            lightBrush.Dispose();
        }

        // This occurs when the checkboxes are disabled and the node(s) are clicked.
        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            // Avoid exception when no node was clicked.
            if (e.Node != null)
            {
                // Any click on the node toggles it, because ShowPlusMinus is off and no expand
                // glyph is shown to click.
                if (e.Node.IsExpanded)
                {
                    e.Node.Collapse();
                }
                else
                {
                    e.Node.Expand();
                }

                // Selection is set before the base call raises NodeMouseClick, so handlers already
                // see the clicked node as SelectedNode.
                SelectedNode = e.Node;
                base.OnNodeMouseClick(e);
            }
        }
    }
}
