// Stand-in for Telerik UI for WinForms: the owner-drawn, scrolling surface that trees and list views paint on.
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A control that paints content larger than itself and scrolls it with native scroll bars shown as
    /// needed. Subclasses report the content size with <see cref="SetContentSize"/> and paint with
    /// <see cref="ScrollOffset"/> taken off.
    /// </summary>
    internal abstract class ScrollableCanvas : Control
    {
        private readonly VScrollBar _vBar;
        private readonly HScrollBar _hBar;
        private Size _contentSize;
        private int _topReserved;
        private bool _updatingBars;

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

        private (bool, int, int, int, bool, int, int, int) BarState()
        {
            return (_vBar.Visible, _vBar.Maximum, _vBar.LargeChange, _vBar.Value, _hBar.Visible, _hBar.Maximum, _hBar.LargeChange, _hBar.Value);
        }
    }
}
