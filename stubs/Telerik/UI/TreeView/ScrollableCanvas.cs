// Stand-in for Telerik UI for WinForms: the owner-drawn, scrolling surface that trees and list views paint on.
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A control that paints content larger than itself and scrolls it with native scroll bars shown as
    /// needed. Subclasses report the content size with <see cref="SetContentSize"/> and paint with
    /// <see cref="ScrollOffset"/> taken off. It also runs what trees and list views share: the stale-layout
    /// flag, the in-place text editor, item drags with their drop target, and the selection colours.
    /// </summary>
    internal abstract class ScrollableCanvas : Control
    {
        /// <summary>The fill of selected content while the surface has focus.</summary>
        protected static readonly Color SelectionFill = Color.FromArgb(209, 232, 255);

        /// <summary>The border of selected content while the surface has focus, and of drop targets.</summary>
        protected static readonly Color SelectionBorder = Color.FromArgb(102, 167, 232);

        /// <summary>The fill of selected content while the surface has no focus.</summary>
        protected static readonly Color InactiveSelectionFill = Color.FromArgb(229, 229, 229);

        private readonly VScrollBar _vBar;
        private readonly HScrollBar _hBar;
        private Size _contentSize;
        private int _topReserved;
        private bool _updatingBars;
        private bool _mirroringBar;
        private TextBox _editor;
        private bool _dragging;
        private object _dropTarget;
        private bool _canDrop;

        /// <summary>
        /// Creates the surface and its (hidden) scroll bars.
        /// </summary>
        protected ScrollableCanvas()
        {
            SetStyle(
                ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw | ControlStyles.Selectable,
                true);
            _vBar = new VScrollBar { Visible = false, SmallChange = 20, TabStop = false };
            _hBar = new HScrollBar { Visible = false, SmallChange = 20, TabStop = false };
            _vBar.ValueChanged += (sender, e) => OnScrolled();
            _hBar.ValueChanged += (sender, e) => OnScrolled();
            Controls.Add(_vBar);
            Controls.Add(_hBar);
        }

        /// <summary>Raised when the content scrolls.</summary>
        public event EventHandler Scrolled;

        /// <summary>How far the content is scrolled.</summary>
        public Point ScrollOffset => new Point(_hBar.Visible ? _hBar.Value : 0, _vBar.Visible ? _vBar.Value : 0);

        /// <summary>Whether vertical scrolling is allowed.</summary>
        public bool VerticalScrollEnabled { get; set; } = true;

        /// <summary>Whether horizontal scrolling is allowed.</summary>
        public bool HorizontalScrollEnabled { get; set; } = true;

        /// <summary>The part of the client area the content shows in (less the scroll bars).</summary>
        public Rectangle ViewRectangle
        {
            get
            {
                var width = ClientSize.Width - (_vBar.Visible ? _vBar.Width : 0);
                var height = ClientSize.Height - (_hBar.Visible ? _hBar.Height : 0);
                return new Rectangle(0, 0, Math.Max(0, width), Math.Max(0, height));
            }
        }

        /// <summary>
        /// Whether the surface covers its control's whole client area (then it draws the control's border; with
        /// padding the control's own element draws it around the surface).
        /// </summary>
        protected bool FillsParent => Parent != null && Bounds == Parent.ClientRectangle;

        /// <summary>The vertical scroll position.</summary>
        public int VerticalValue
        {
            get => _vBar.Visible ? _vBar.Value : 0;
            set => _vBar.Value = Clamp(value, _vBar);
        }

        /// <summary>The largest vertical scroll position.</summary>
        public int VerticalMaximum => _vBar.Visible ? Math.Max(0, _vBar.Maximum - _vBar.LargeChange + 1) : 0;

        /// <summary>The vertical bar's range and page size, for elements that mirror it.</summary>
        public (int Maximum, int LargeChange) VerticalRange => (_vBar.Visible ? _vBar.Maximum : 0, _vBar.Visible ? _vBar.LargeChange : 1);

        /// <summary>The horizontal scroll position.</summary>
        public int HorizontalValue
        {
            get => _hBar.Visible ? _hBar.Value : 0;
            set => _hBar.Value = Clamp(value, _hBar);
        }

        /// <summary>Whether the layout is stale; it is rebuilt before the next paint or hit test.</summary>
        protected bool LayoutDirty { get; set; } = true;

        /// <summary>The height of a band at the top that does not scroll (column headers); none by default.</summary>
        protected virtual int HeaderHeight => 0;

        /// <summary>The text box of a running edit, or null.</summary>
        protected TextBox Editor => _editor;

        /// <summary>Whether a drag runs.</summary>
        protected bool IsDragging => _dragging;

        /// <summary>The element the running drag would drop on.</summary>
        protected object DropTarget => _dropTarget;

        /// <summary>Whether the running drag may drop on <see cref="DropTarget"/>.</summary>
        protected bool CanDrop => _canDrop;

        /// <summary>The drag-and-drop service of the owning control.</summary>
        protected abstract RadDragDropService DragService { get; }

        /// <summary>
        /// Marks the layout stale; it is rebuilt before the next paint or hit test.
        /// </summary>
        public void MarkLayoutDirty()
        {
            LayoutDirty = true;
        }

        /// <summary>
        /// Repaints, rebuilding the layout first when asked.
        /// </summary>
        public void RefreshView(bool layout)
        {
            if (layout)
            {
                LayoutDirty = true;
            }

            Invalidate();
        }

        /// <summary>
        /// The element under a point of the owning control, or null where the surface is hidden or does not
        /// reach.
        /// </summary>
        public RadElement ElementAtControlPoint(Point location)
        {
            if (!Visible || !Bounds.Contains(location))
            {
                return null;
            }

            return ElementAt(new Point(location.X - Left, location.Y - Top));
        }

        /// <summary>
        /// The element under a point of the surface, or null outside the content's area.
        /// </summary>
        public abstract RadElement ElementAt(Point point);

        /// <summary>
        /// Ends editing, keeping the edit unless <paramref name="commit"/> is false.
        /// </summary>
        public void EndEdit(bool commit)
        {
            var editor = _editor;
            if (editor == null)
            {
                return;
            }

            _editor = null;
            OnEditEnded(editor.Text, commit);
            Controls.Remove(editor);
            editor.Dispose();
            Focus();
        }

        /// <summary>
        /// Shows the vertical scroll state on a scroll bar element that mirrors the surface, with the given
        /// small change (null keeps the bar's).
        /// </summary>
        internal void MirrorVerticalBar(RadScrollBarElement bar, int? smallChange)
        {
            if (_mirroringBar)
            {
                return;
            }

            _mirroringBar = true;
            try
            {
                var range = VerticalRange;
                bar.Maximum = range.Maximum;
                bar.LargeChange = range.LargeChange;
                if (smallChange.HasValue)
                {
                    bar.SmallChange = smallChange.Value;
                }

                bar.Value = VerticalValue;
            }
            finally
            {
                _mirroringBar = false;
            }
        }

        /// <summary>
        /// Scrolls to the value of a scroll bar element that mirrors the surface (moved by code).
        /// </summary>
        internal void ScrollFromBar(RadScrollBarElement bar)
        {
            if (_mirroringBar)
            {
                return;
            }

            _mirroringBar = true;
            try
            {
                VerticalValue = bar.Value;
            }
            finally
            {
                _mirroringBar = false;
            }
        }

        /// <summary>
        /// Draws a two- or three-state check box.
        /// </summary>
        protected static void DrawCheckBox(Graphics g, Rectangle check, ToggleState checkState, bool enabled)
        {
            var state = enabled ? ButtonState.Normal : ButtonState.Inactive;
            if (checkState == ToggleState.Indeterminate)
            {
                ControlPaint.DrawMixedCheckBox(g, check, state | ButtonState.Checked);
            }
            else
            {
                ControlPaint.DrawCheckBox(g, check, checkState == ToggleState.On ? state | ButtonState.Checked : state);
            }
        }

        /// <summary>
        /// Whether the mouse, held down since <paramref name="pressPoint"/>, moved far enough to start a drag.
        /// </summary>
        protected static bool IsDragMove(Point pressPoint, Point location)
        {
            var drag = SystemInformation.DragSize;
            return Math.Abs(location.X - pressPoint.X) >= drag.Width || Math.Abs(location.Y - pressPoint.Y) >= drag.Height;
        }

        /// <summary>
        /// Clears the surface with the element's back colour, or its own where the element has none.
        /// </summary>
        protected void PaintBackground(Graphics g, Color elementBackColor)
        {
            g.Clear(elementBackColor.IsEmpty || elementBackColor.A == 0 ? BackColor : elementBackColor);
        }

        /// <summary>
        /// Draws the element's border around the surface when it covers its control's whole client area.
        /// </summary>
        protected void PaintBorder(Graphics g, LightVisualElement element)
        {
            if (FillsParent && element.DrawBorder && element.BorderWidth > 0)
            {
                using (var pen = new Pen(element.BorderColor, element.BorderWidth))
                {
                    g.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
                }
            }
        }

        /// <summary>
        /// Shows an editor over the content and focuses it: Enter keeps the edit, Escape drops it, and leaving
        /// the editor keeps it.
        /// </summary>
        protected void ShowEditor(TextBox editor)
        {
            _editor = editor;
            editor.KeyDown += EditorKeyDown;
            editor.LostFocus += (sender, e) => EndEdit(true);
            Controls.Add(editor);
            editor.Focus();
            editor.SelectAll();
        }

        /// <summary>
        /// Called when an edit ends, after the editor was let go: keeps the edited text when
        /// <paramref name="commit"/> is true.
        /// </summary>
        protected abstract void OnEditEnded(string text, bool commit);

        /// <summary>
        /// Starts dragging the given element when the drag service allows it.
        /// </summary>
        protected void StartDrag(object dragInstance, Point location)
        {
            if (DragService.Start(dragInstance))
            {
                _dragging = true;
                Capture = true;
                UpdateDrag(location);
            }
        }

        /// <summary>
        /// Finds the drop target under the mouse, scrolls near the top and bottom edges, and asks whether the
        /// target takes the drop.
        /// </summary>
        protected void UpdateDrag(Point location)
        {
            object target = null;
            if (ClientRectangle.Contains(location))
            {
                target = DropTargetAt(location);
                var view = ViewRectangle;
                if (location.Y < HeaderHeight + 8)
                {
                    VerticalValue -= 10;
                }
                else if (location.Y > view.Bottom - 8)
                {
                    VerticalValue += 10;
                }
            }

            _dropTarget = target;
            _canDrop = CanDropOn(target);
            Cursor = _canDrop ? Cursors.Default : Cursors.No;
            Invalidate();
        }

        /// <summary>
        /// Ends the running drag: drops on the target when <paramref name="drop"/> is true and the target takes
        /// it, else stops the drag.
        /// </summary>
        protected void FinishDrag(bool drop)
        {
            if (!_dragging)
            {
                return;
            }

            _dragging = false;
            var target = _dropTarget;
            var canDrop = _canDrop;
            _dropTarget = null;
            _canDrop = false;
            Capture = false;
            Cursor = Cursors.Default;
            if (drop && canDrop)
            {
                DropOn(target);
            }
            else
            {
                DragService.Stop();
            }

            Invalidate();
        }

        /// <summary>The element a drag over a point of the surface would drop on.</summary>
        protected abstract object DropTargetAt(Point location);

        /// <summary>Whether the dragged element may drop on the target.</summary>
        protected abstract bool CanDropOn(object target);

        /// <summary>Drops the dragged element on the target.</summary>
        protected abstract void DropOn(object target);

        /// <summary>
        /// Sets the size of the content; the scroll bars show when it does not fit. <paramref name="topReserved"/>
        /// is a band at the top that does not scroll vertically (a header).
        /// </summary>
        protected void SetContentSize(Size size, int topReserved)
        {
            _contentSize = size;
            _topReserved = topReserved;
            UpdateBars();
        }

        /// <summary>
        /// Scrolls so that the given content rectangle shows.
        /// </summary>
        protected void EnsureVisible(Rectangle contentRect)
        {
            var view = ViewRectangle;
            var height = view.Height - _topReserved;
            if (_vBar.Visible)
            {
                if (contentRect.Top < _vBar.Value)
                {
                    VerticalValue = contentRect.Top;
                }
                else if (contentRect.Bottom > _vBar.Value + height)
                {
                    VerticalValue = contentRect.Bottom - height;
                }
            }
        }

        /// <summary>Called when the content scrolled; repaints.</summary>
        protected virtual void OnScrolled()
        {
            if (_updatingBars)
            {
                return;
            }

            Invalidate();
            Scrolled?.Invoke(this, EventArgs.Empty);
        }

        /// <inheritdoc />
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateBars();
        }

        /// <inheritdoc />
        protected override void OnMouseCaptureChanged(EventArgs e)
        {
            base.OnMouseCaptureChanged(e);
            if (_dragging && !Capture)
            {
                FinishDrag(false);
            }
        }

        /// <summary>
        /// Raises KeyDown; Escape then stops a running drag.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && _dragging && e.KeyCode == Keys.Escape)
            {
                FinishDrag(false);
                e.Handled = true;
            }
        }

        /// <inheritdoc />
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (_vBar.Visible)
            {
                VerticalValue = _vBar.Value - Math.Sign(e.Delta) * _vBar.SmallChange * 3;
            }
            else if (_hBar.Visible)
            {
                HorizontalValue = _hBar.Value - Math.Sign(e.Delta) * _hBar.SmallChange * 3;
            }
        }

        /// <inheritdoc />
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageUp:
                case Keys.PageDown:
                    return true;
                default:
                    return base.IsInputKey(keyData);
            }
        }

        /// <inheritdoc />
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        /// <inheritdoc />
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        private static int Clamp(int value, ScrollBar bar)
        {
            var max = Math.Max(bar.Minimum, bar.Maximum - bar.LargeChange + 1);
            return Math.Max(bar.Minimum, Math.Min(max, value));
        }

        private void UpdateBars()
        {
            if (_updatingBars)
            {
                return;
            }

            var before = BarState();
            _updatingBars = true;
            try
            {
                var client = ClientSize;
                var needV = false;
                var needH = false;
                for (var pass = 0; pass < 2; pass++)
                {
                    var width = client.Width - (needV ? _vBar.Width : 0);
                    var height = client.Height - (needH ? _hBar.Height : 0) - _topReserved;
                    needV = VerticalScrollEnabled && _contentSize.Height > height && height > 0;
                    needH = HorizontalScrollEnabled && _contentSize.Width > width && width > 0;
                }

                var viewWidth = Math.Max(1, client.Width - (needV ? _vBar.Width : 0));
                var viewHeight = Math.Max(1, client.Height - (needH ? _hBar.Height : 0) - _topReserved);

                _vBar.Bounds = new Rectangle(client.Width - _vBar.Width, 0, _vBar.Width, Math.Max(0, client.Height - (needH ? _hBar.Height : 0)));
                _hBar.Bounds = new Rectangle(0, client.Height - _hBar.Height, Math.Max(0, client.Width - (needV ? _vBar.Width : 0)), _hBar.Height);

                if (needV)
                {
                    _vBar.Maximum = Math.Max(0, _contentSize.Height - 1);
                    _vBar.LargeChange = viewHeight;
                    _vBar.Value = Clamp(_vBar.Value, _vBar);
                }
                else
                {
                    _vBar.Value = 0;
                }

                if (needH)
                {
                    _hBar.Maximum = Math.Max(0, _contentSize.Width - 1);
                    _hBar.LargeChange = viewWidth;
                    _hBar.Value = Clamp(_hBar.Value, _hBar);
                }
                else
                {
                    _hBar.Value = 0;
                }

                _vBar.Visible = needV;
                _hBar.Visible = needH;
            }
            finally
            {
                _updatingBars = false;
            }

            if (BarState() != before)
            {
                Invalidate();
                Scrolled?.Invoke(this, EventArgs.Empty);
            }
        }

        private void EditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                EndEdit(true);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                EndEdit(false);
                e.Handled = true;
            }
        }

        private (bool, int, int, int, bool, int, int, int) BarState()
        {
            return (_vBar.Visible, _vBar.Maximum, _vBar.LargeChange, _vBar.Value, _hBar.Visible, _hBar.Maximum, _hBar.LargeChange, _hBar.Value);
        }
    }
}
