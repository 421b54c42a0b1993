// Stand-in for Telerik UI for WinForms: the owner-drawn surface a tree view shows its nodes on.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Draws the shown nodes of a <see cref="RadTreeView"/> (lines, expanders, check boxes, images, texts,
    /// selection) and turns mouse and keys into expanding, checking, selecting, editing, context menus and
    /// node drags.
    /// </summary>
    internal class TreeViewCanvas : ScrollableCanvas
    {
        private const int Indent = 19;
        private const int ExpanderSize = 9;
        private const int CheckSize = 13;
        private const int ImageGap = 3;

        private readonly RadTreeView _owner;
        private readonly List<Row> _rows = new List<Row>();
        private readonly Dictionary<RadTreeNode, Row> _rowOfNode = new Dictionary<RadTreeNode, Row>();
        private RadTreeNode _pressedNode;
        private Point _pressPoint;
        private RadTreeNode _editNode;

        /// <summary>
        /// Creates the surface of the given tree view.
        /// </summary>
        public TreeViewCanvas(RadTreeView owner)
        {
            _owner = owner;
        }

        private enum RowPart
        {
            None,
            Indent,
            Expander,
            CheckBox,
            Content
        }

        private RadTreeViewElement Tree => _owner.TreeViewElement;

        /// <inheritdoc />
        protected override RadDragDropService DragService => Tree.DragDropService;

        /// <summary>
        /// Scrolls a shown node into view.
        /// </summary>
        public void EnsureNodeVisible(RadTreeNode node)
        {
            if (node == null)
            {
                return;
            }

            EnsureLayout();
            if (_rowOfNode.TryGetValue(node, out var row))
            {
                EnsureVisible(new Rectangle(0, row.Top, 1, row.Height));
            }
        }

        /// <summary>
        /// The element of the node under a point of the canvas (placed over the node's row, in the control's
        /// coordinates), the tree element over empty space, or null outside the nodes' area.
        /// </summary>
        public override RadElement ElementAt(Point point)
        {
            if (!ViewRectangle.Contains(point))
            {
                return null;
            }

            var row = RowAt(point.Y);
            if (row == null)
            {
                return Tree;
            }

            return PlaceElement(row);
        }

        /// <summary>
        /// Starts editing the selected node's text, when the tree allows editing.
        /// </summary>
        public void BeginEdit()
        {
            var node = Tree.SelectedNode;
            if (!Tree.AllowEdit || node == null || Editor != null)
            {
                return;
            }

            EnsureLayout();
            if (!_rowOfNode.TryGetValue(node, out var row))
            {
                return;
            }

            EnsureNodeVisible(node);
            var bounds = ContentBounds(row);
            bounds.Offset(-ScrollOffset.X, row.Top - ScrollOffset.Y);
            _editNode = node;
            ShowEditor(new TextBox
            {
                Text = node.Text,
                Font = node.Font ?? Font,
                Bounds = new Rectangle(bounds.X, bounds.Y, Math.Max(80, ViewRectangle.Width - bounds.X - 2), bounds.Height)
            });
        }

        /// <inheritdoc />
        protected override void OnPaint(PaintEventArgs e)
        {
            EnsureLayout();
            var g = e.Graphics;
            var tree = Tree;
            PaintBackground(g, tree.BackColor);
            var offset = ScrollOffset;
            var view = ViewRectangle;
            var font = Font;

            using (var linePen = new Pen(tree.LineColor) { DashStyle = tree.LineStyle == TreeLineStyle.Dot ? DashStyle.Dot : DashStyle.Solid })
            {
                foreach (var row in _rows)
                {
                    var y = row.Top - offset.Y;
                    if (y + row.Height < e.ClipRectangle.Top)
                    {
                        continue;
                    }

                    if (y > e.ClipRectangle.Bottom)
                    {
                        break;
                    }

                    PaintRow(g, row, y, offset.X, view, font, linePen);
                }
            }

            if (IsDragging && DropTarget is TreeNodeElement targetElement && _rowOfNode.TryGetValue(targetElement.Data, out var targetRow))
            {
                var rect = ContentBounds(targetRow);
                rect.Offset(-offset.X, targetRow.Top - offset.Y);
                using (var pen = new Pen(CanDrop ? SelectionBorder : Color.IndianRed) { DashStyle = DashStyle.Dash })
                {
                    g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                }
            }

            PaintBorder(g, tree);
        }

        /// <inheritdoc />
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (Editor != null)
            {
                EndEdit(true);
            }

            Focus();
            base.OnMouseDown(e);
            var tree = Tree;
            var row = RowAt(e.Y);
            var part = PartAt(row, e.X);
            if (row == null || !row.Node.Enabled)
            {
                return;
            }

            var node = row.Node;
            if (e.Button == MouseButtons.Left)
            {
                switch (part)
                {
                    case RowPart.Expander:
                        node.Expanded = !node.Expanded;
                        break;
                    case RowPart.CheckBox:
                        tree.SelectNode(node, false);
                        node.CheckState = node.CheckState == ToggleState.On ? ToggleState.Off : ToggleState.On;
                        break;
                    case RowPart.Content:
                    case RowPart.Indent:
                        tree.SelectNode(node, tree.MultiSelect && (ModifierKeys & Keys.Control) != 0);
                        _pressedNode = node;
                        _pressPoint = e.Location;
                        break;
                }
            }
            else if (e.Button == MouseButtons.Right && part != RowPart.None)
            {
                if (!tree.SelectedNodes.Contains(node))
                {
                    tree.SelectNode(node, false);
                }
            }
        }

        /// <inheritdoc />
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (IsDragging)
            {
                UpdateDrag(e.Location);
                return;
            }

            if (_pressedNode == null || e.Button != MouseButtons.Left || !Tree.AllowDragDrop || !IsDragMove(_pressPoint, e.Location))
            {
                return;
            }

            var node = _pressedNode;
            _pressedNode = null;
            EnsureLayout();
            if (!_rowOfNode.TryGetValue(node, out var row))
            {
                return;
            }

            StartDrag(PlaceElement(row), e.Location);
        }

        /// <inheritdoc />
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _pressedNode = null;
            if (IsDragging)
            {
                FinishDrag(true);
                return;
            }

            var row = RowAt(e.Y);
            var part = PartAt(row, e.X);
            if (row != null && part != RowPart.None && part != RowPart.Expander)
            {
                _owner.RaiseNodeMouseUp(new RadTreeViewMouseEventArgs(row.Node, ToOwner(e)));
            }

            if (e.Button == MouseButtons.Right)
            {
                ShowContextMenu(row != null && part != RowPart.None ? row.Node : null, e.Location);
            }
        }

        /// <inheritdoc />
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
            {
                return;
            }

            EnsureLayout();
            var tree = Tree;
            var current = tree.SelectedNode;
            var index = current != null && _rowOfNode.TryGetValue(current, out var currentRow) ? _rows.IndexOf(currentRow) : -1;
            var page = Math.Max(1, ViewRectangle.Height / Math.Max(1, tree.ItemHeight));
            switch (e.KeyCode)
            {
                case Keys.Up:
                    SelectRow(index < 0 ? 0 : index - 1);
                    break;
                case Keys.Down:
                    SelectRow(index + 1);
                    break;
                case Keys.Home:
                    SelectRow(0);
                    break;
                case Keys.End:
                    SelectRow(_rows.Count - 1);
                    break;
                case Keys.PageUp:
                    SelectRow(Math.Max(0, index - page));
                    break;
                case Keys.PageDown:
                    SelectRow(Math.Min(_rows.Count - 1, index + page));
                    break;
                case Keys.Left:
                    if (current != null)
                    {
                        if (current.Expanded && current.Nodes.Count > 0)
                        {
                            current.Expanded = false;
                        }
                        else if (current.Parent != null)
                        {
                            tree.SelectNode(current.Parent, false);
                        }
                    }

                    break;
                case Keys.Right:
                    if (current != null && current.Nodes.Count > 0)
                    {
                        if (!current.Expanded)
                        {
                            current.Expanded = true;
                        }
                        else
                        {
                            SelectRow(index + 1);
                        }
                    }

                    break;
                case Keys.Add:
                    if (current != null)
                    {
                        current.Expanded = true;
                    }

                    break;
                case Keys.Subtract:
                    if (current != null)
                    {
                        current.Expanded = false;
                    }

                    break;
                case Keys.Space:
                    if (current != null && current.CheckType != CheckType.None && current.Enabled)
                    {
                        current.CheckState = current.CheckState == ToggleState.On ? ToggleState.Off : ToggleState.On;
                    }

                    break;
                case Keys.F2:
                    BeginEdit();
                    break;
                default:
                    return;
            }

            e.Handled = true;
        }

        private void SelectRow(int index)
        {
            if (_rows.Count == 0)
            {
                return;
            }

            index = Math.Max(0, Math.Min(_rows.Count - 1, index));
            Tree.SelectNode(_rows[index].Node, false);
        }

        private MouseEventArgs ToOwner(MouseEventArgs e)
        {
            return new MouseEventArgs(e.Button, e.Clicks, e.X + Left, e.Y + Top, e.Delta);
        }

        private void ShowContextMenu(RadTreeNode node, Point location)
        {
            var tree = Tree;
            var custom = _owner.RadContextMenu;
            if (custom == null && (node == null || !tree.AllowDefaultContextMenu))
            {
                return;
            }

            // The default menu made here starts with no items, so unless a ContextMenuOpening
            // handler adds some, nothing is shown. This differs from Telerik's RadTreeView, which
            // fills its default context menu with node commands such as expand, collapse and edit.
            var args = new TreeViewContextMenuOpeningEventArgs(node, custom != null ? custom.DropDown : new RadDropDownMenu());
            _owner.RaiseContextMenuOpening(args);
            if (args.Cancel)
            {
                return;
            }

            if (custom != null && args.Menu == custom.DropDown)
            {
                custom.Show(this, location.X, location.Y);
            }
            else if (args.Menu != null && args.Menu.Items.Count > 0)
            {
                args.Menu.Show(this, location);
            }
        }

        /// <inheritdoc />
        protected override void OnEditEnded(string text, bool commit)
        {
            var node = _editNode;
            _editNode = null;
            if (commit && node != null)
            {
                node.Text = text;
            }
        }

        /// <summary>
        /// The node element under the point, or the tree element over empty space.
        /// </summary>
        protected override object DropTargetAt(Point location)
        {
            return ElementAt(location) ?? Tree;
        }

        /// <inheritdoc />
        protected override bool CanDropOn(object target)
        {
            return Tree.DragDropService.CanDropOn(target);
        }

        /// <inheritdoc />
        protected override void DropOn(object target)
        {
            Tree.DragDropService.DropOn(target);
        }

        private TreeNodeElement PlaceElement(Row row)
        {
            var element = Tree.GetNodeElement(row.Node);
            var origin = Tree.ViewElement.ControlBoundingRectangle.Location;
            var offset = ScrollOffset;
            var bounds = new Rectangle(Left - origin.X, Top + row.Top - offset.Y - origin.Y, ViewRectangle.Width, row.Height);
            element.Arrange(bounds);
            return element;
        }

        private Row RowAt(int y)
        {
            EnsureLayout();
            var contentY = y + ScrollOffset.Y;
            if (y < 0 || y >= ViewRectangle.Height)
            {
                return null;
            }

            var low = 0;
            var high = _rows.Count - 1;
            while (low <= high)
            {
                var mid = (low + high) / 2;
                var row = _rows[mid];
                if (contentY < row.Top)
                {
                    high = mid - 1;
                }
                else if (contentY >= row.Top + row.Height)
                {
                    low = mid + 1;
                }
                else
                {
                    return row;
                }
            }

            return null;
        }

        private RowPart PartAt(Row row, int x)
        {
            if (row == null)
            {
                return RowPart.None;
            }

            var contentX = x + ScrollOffset.X;
            var levelX = row.Level * Indent;
            if (contentX >= levelX && contentX < levelX + Indent)
            {
                return row.HasChildren ? RowPart.Expander : RowPart.Indent;
            }

            if (HasCheckBox(row.Node) && contentX >= levelX + Indent && contentX < levelX + Indent + CheckSize + 4)
            {
                return RowPart.CheckBox;
            }

            var content = ContentBounds(row);
            if (contentX >= content.Left && contentX < content.Right)
            {
                return RowPart.Content;
            }

            return contentX < levelX ? RowPart.Indent : RowPart.None;
        }

        private bool HasCheckBox(RadTreeNode node)
        {
            return node.CheckType != CheckType.None;
        }

        private Rectangle ContentBounds(Row row)
        {
            var x = row.Level * Indent + Indent + (HasCheckBox(row.Node) ? CheckSize + 4 : 0);
            return new Rectangle(x, 0, row.ContentWidth, row.Height);
        }

        private void EnsureLayout()
        {
            if (!LayoutDirty)
            {
                return;
            }

            LayoutDirty = false;
            _rows.Clear();
            _rowOfNode.Clear();
            var width = 0;
            var top = 0;
            var continues = new List<bool>();
            AddRows(Tree.Root, 0, continues, ref top, ref width);
            SetContentSize(new Size(width, top), 0);
        }

        private void AddRows(RadTreeNode parent, int level, List<bool> continues, ref int top, ref int width)
        {
            var tree = Tree;
            var children = tree.GetShownChildren(parent);
            for (var i = 0; i < children.Count; i++)
            {
                var node = children[i];
                var font = node.Font ?? Font;
                var image = tree.GetNodeImage(node);
                var textWidth = TextRenderer.MeasureText(node.Text.Length > 0 ? node.Text : " ", font, Size.Empty, TextFormatFlags.NoPrefix).Width;
                var imageWidth = image != null ? ImageSize(image, tree.ItemHeight).Width + ImageGap : 0;
                var height = Math.Max(tree.ItemHeight, font.Height + 4);
                if (image != null)
                {
                    height = Math.Max(height, ImageSize(image, int.MaxValue).Height + 4);
                }

                var grandChildren = tree.GetShownChildren(node);
                var row = new Row
                {
                    Node = node,
                    Level = level,
                    Top = top,
                    Height = height,
                    HasChildren = grandChildren.Count > 0,
                    HasNextSibling = i < children.Count - 1,
                    Continues = continues.ToArray(),
                    ContentWidth = imageWidth + textWidth + 6
                };
                _rows.Add(row);
                _rowOfNode[node] = row;
                top += Math.Max(1, height + tree.NodeSpacing);
                width = Math.Max(width, ContentBounds(row).Right + 2);
                if (row.HasChildren && tree.IsShownExpanded(node))
                {
                    continues.Add(row.HasNextSibling);
                    AddRows(node, level + 1, continues, ref top, ref width);
                    continues.RemoveAt(continues.Count - 1);
                }
            }
        }

        private static Size ImageSize(Image image, int rowHeight)
        {
            var max = Math.Max(8, rowHeight - 2);
            if (image.Height <= max)
            {
                return image.Size;
            }

            return new Size(Math.Max(1, image.Width * max / image.Height), max);
        }

        private void PaintRow(Graphics g, Row row, int y, int scrollX, Rectangle view, Font defaultFont, Pen linePen)
        {
            var tree = Tree;
            var node = row.Node;
            var height = row.Height;
            var midY = y + height / 2;
            var levelX = row.Level * Indent - scrollX;

            if (!node.BackColor.IsEmpty)
            {
                using (var brush = new SolidBrush(node.BackColor))
                {
                    g.FillRectangle(brush, 0, y, view.Width, height);
                }
            }

            if (tree.ShowLines)
            {
                for (var level = 0; level < row.Continues.Length; level++)
                {
                    if (row.Continues[level] && (level > 0 || tree.ShowRootLines))
                    {
                        var x = level * Indent + Indent / 2 - scrollX;
                        g.DrawLine(linePen, x, y, x, y + height);
                    }
                }

                if (row.Level > 0 || tree.ShowRootLines)
                {
                    var x = levelX + Indent / 2;
                    var isFirstRoot = row.Level == 0 && _rows.Count > 0 && _rows[0] == row;
                    g.DrawLine(linePen, x, isFirstRoot ? midY : y, x, row.HasNextSibling ? y + height : midY);
                    g.DrawLine(linePen, x, midY, levelX + Indent - 2, midY);
                }
            }

            if (row.HasChildren)
            {
                var box = new Rectangle(levelX + (Indent - ExpanderSize) / 2, midY - ExpanderSize / 2, ExpanderSize - 1, ExpanderSize - 1);
                g.FillRectangle(Brushes.White, box);
                using (var pen = new Pen(Color.FromArgb(130, 130, 130)))
                {
                    g.DrawRectangle(pen, box);
                }

                g.DrawLine(Pens.Black, box.Left + 2, midY, box.Right - 2, midY);
                if (!tree.IsShownExpanded(node))
                {
                    g.DrawLine(Pens.Black, box.Left + box.Width / 2, box.Top + 2, box.Left + box.Width / 2, box.Bottom - 2);
                }
            }

            var x0 = levelX + Indent;
            if (HasCheckBox(node))
            {
                var check = new Rectangle(x0 + 2, midY - CheckSize / 2, CheckSize, CheckSize);
                if (node.CheckType == CheckType.RadioButton)
                {
                    var state = node.Enabled ? ButtonState.Normal : ButtonState.Inactive;
                    ControlPaint.DrawRadioButton(g, check, node.CheckState == ToggleState.On ? state | ButtonState.Checked : state);
                }
                else
                {
                    DrawCheckBox(g, check, node.CheckState, node.Enabled);
                }

                x0 += CheckSize + 4;
            }

            var content = new Rectangle(x0, y, row.ContentWidth, Math.Max(1, height - 1));
            var selected = tree.SelectedNode == node || tree.SelectedNodes.Contains(node);
            if (selected && (Focused || Editor != null || !tree.HideSelection))
            {
                using (var brush = new SolidBrush(Focused ? SelectionFill : InactiveSelectionFill))
                {
                    g.FillRectangle(brush, content);
                }

                using (var pen = new Pen(Focused ? SelectionBorder : Color.Silver))
                {
                    g.DrawRectangle(pen, content.X, content.Y, content.Width - 1, content.Height - 1);
                }
            }

            var textX = x0 + 3;
            var image = tree.GetNodeImage(node);
            if (image != null)
            {
                var size = ImageSize(image, tree.ItemHeight);
                var imageRect = new Rectangle(textX, midY - size.Height / 2, size.Width, size.Height);
                if (node.Enabled)
                {
                    g.DrawImage(image, imageRect);
                }
                else
                {
                    using (var attributes = DisabledImageAttributes())
                    {
                        g.DrawImage(image, imageRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
                    }
                }

                textX += size.Width + ImageGap;
            }

            var font = node.Font ?? defaultFont;
            var color = !node.Enabled ? SystemColors.GrayText : !node.ForeColor.IsEmpty ? node.ForeColor : tree.ForeColor;
            var textRect = new Rectangle(textX, y, Math.Max(1, content.Right - textX), height);
            TextRenderer.DrawText(g, node.Text, font, textRect, color, TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.SingleLine);
        }

        private static System.Drawing.Imaging.ImageAttributes DisabledImageAttributes()
        {
            var matrix = new System.Drawing.Imaging.ColorMatrix(new[]
            {
                new[] { 0.3f, 0.3f, 0.3f, 0f, 0f },
                new[] { 0.59f, 0.59f, 0.59f, 0f, 0f },
                new[] { 0.11f, 0.11f, 0.11f, 0f, 0f },
                new[] { 0f, 0f, 0f, 0.5f, 0f },
                new[] { 0f, 0f, 0f, 0f, 1f }
            });
            var attributes = new System.Drawing.Imaging.ImageAttributes();
            attributes.SetColorMatrix(matrix);
            return attributes;
        }

        private sealed class Row
        {
            public RadTreeNode Node;
            public int Level;
            public int Top;
            public int Height;
            public int ContentWidth;
            public bool HasChildren;
            public bool HasNextSibling;
            public bool[] Continues;
        }
    }
}
