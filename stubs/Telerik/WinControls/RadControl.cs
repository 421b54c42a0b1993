// Stand-in for Telerik UI for WinForms: the base class of the controls, a WinForms control that holds an
// element tree and, where a native control does the work, hosts it.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    /// <summary>
    /// A WinForms control that holds an element tree (<see cref="RootElement"/>). The tree is laid out on the
    /// client area and painted behind any child controls; element values that WinForms can show are applied
    /// to the control (<see cref="OnElementPropertyChanged"/>). A control whose work a native WinForms control
    /// does hosts it with <see cref="HostControl"/>: it fills the client area and its input events are raised
    /// as this control's own. Mouse events reach the element under the mouse, and the tooltip of that element
    /// is asked for with <see cref="ToolTipTextNeeded"/>.
    /// </summary>
    public class RadControl : ScrollableControl, ISupportInitialize, IElementTreeHost
    {
        private readonly RadElementTree _elementTree;
        private Control _hostedControl;
        private ToolTip _toolTip;
        private RadElement _mouseElement;
        private Control _mouseTarget;
        private string _themeClassName;
        private int _initializing;
        private bool _loaded;

        /// <summary>
        /// Creates the control, its root element (<see cref="CreateRootElement"/>) and its elements
        /// (<see cref="CreateChildItems"/>).
        /// </summary>
        public RadControl()
        {
            SetStyle(
                ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor,
                true);
            _elementTree = new RadElementTree(this, CreateRootElement());
            CreateChildItems(_elementTree.RootElement);
        }

        /// <summary>
        /// Raised, with the element under the mouse as sender (or the control), to ask for that element's tooltip.
        /// </summary>
        public event ToolTipTextNeededEventHandler ToolTipTextNeeded;

        /// <summary>The root of the element tree.</summary>
        [Browsable(false)]
        public RootRadElement RootElement => _elementTree.RootElement;

        /// <summary>The element tree.</summary>
        [Browsable(false)]
        public RadElementTree ElementTree => _elementTree;

        /// <summary>The theme the control is styled with (kept; the stand-in draws one look).</summary>
        public string ThemeName { get; set; }

        /// <summary>The class the theme styles the control as.</summary>
        public virtual string ThemeClassName
        {
            get => _themeClassName ?? GetType().FullName;
            set => _themeClassName = value;
        }

        /// <summary>Whether tooltips of elements are shown.</summary>
        public bool ShowItemToolTips { get; set; } = true;

        /// <summary>Whether the control draws focus cues (kept).</summary>
        public bool AllowShowFocusCues { get; set; }

        /// <summary>Whether UI test tools see the elements (kept).</summary>
        public bool EnableCodedUITests { get; set; }

        /// <summary>Whether BeginInit was called without its EndInit.</summary>
        [Browsable(false)]
        public bool IsInitializing => _initializing > 0;

        /// <summary>The native control that does this control's work, or null.</summary>
        protected Control HostedControl => _hostedControl;

        /// <inheritdoc />
        public override bool AllowDrop
        {
            get => base.AllowDrop;
            set
            {
                base.AllowDrop = value;
                if (_hostedControl != null)
                {
                    _hostedControl.AllowDrop = value;
                }
            }
        }

        /// <summary>
        /// Returns the root element's child at the given index.
        /// </summary>
        public RadElement GetChildAt(int index)
        {
            return RootElement.GetChildAt(index);
        }

        /// <summary>Starts a batch of designer settings.</summary>
        public virtual void BeginInit()
        {
            _initializing++;
        }

        /// <summary>Ends a batch of designer settings and lays the elements out.</summary>
        public virtual void EndInit()
        {
            if (_initializing > 0)
            {
                _initializing--;
            }

            _elementTree.InvalidateLayout();
            Invalidate();
        }

        void IElementTreeHost.OnElementPropertyChanged(RadElement element, RadPropertyChangedEventArgs e)
        {
            if (element == RootElement)
            {
                ApplyRootElementValue(e);
            }

            OnElementPropertyChanged(element, e);
        }

        RadElement IElementTreeHost.HitTestElement(Point location)
        {
            return HitTestElement(location);
        }

        void IElementTreeHost.ArrangeElements()
        {
            ArrangeElements();
        }

        /// <summary>
        /// Creates the root element.
        /// </summary>
        protected virtual RootRadElement CreateRootElement()
        {
            return new RootRadElement();
        }

        /// <summary>
        /// Creates the control's elements under the root. Called from the constructor: a subclass creates the
        /// elements it keeps in fields here, not in its own constructor.
        /// </summary>
        protected virtual void CreateChildItems(RadElement parent)
        {
        }

        /// <summary>
        /// Applies a changed element value to the WinForms control; a subclass maps the values its native
        /// control can show. The base applies nothing beyond the root's values.
        /// </summary>
        protected virtual void OnElementPropertyChanged(RadElement element, RadPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Returns the element under a point (control coordinates) that the tree's bounds don't know about, such
        /// as an item of a hosted list; null lets the tree hit-test its elements.
        /// </summary>
        protected virtual RadElement HitTestElement(Point location)
        {
            return null;
        }

        /// <summary>
        /// Lays the element tree out on the client area.
        /// </summary>
        protected virtual void ArrangeElements()
        {
            var size = ClientSize;
            RootElement.Measure(size);
            RootElement.Arrange(new RectangleF(0, 0, size.Width, size.Height));
        }

        /// <summary>
        /// Makes a native control do this control's work: it fills the client area, and its mouse, key, click
        /// and drag events are raised as this control's own (mouse positions in this control's coordinates).
        /// </summary>
        protected void HostControl(Control control)
        {
            _hostedControl = control;
            control.Dock = DockStyle.Fill;
            control.AllowDrop = AllowDrop;
            control.ContextMenuStrip = ContextMenuStrip;
            Controls.Add(control);

            control.Click += (sender, e) => OnClick(e);
            control.DoubleClick += (sender, e) => OnDoubleClick(e);
            control.MouseClick += (sender, e) => OnMouseClick(ToClient(control, e));
            control.MouseDoubleClick += (sender, e) => OnMouseDoubleClick(ToClient(control, e));
            control.MouseDown += (sender, e) => OnMouseDown(ToClient(control, e));
            control.MouseUp += (sender, e) => OnMouseUp(ToClient(control, e));
            control.MouseMove += (sender, e) => OnMouseMove(ToClient(control, e));
            control.MouseWheel += (sender, e) => OnMouseWheel(ToClient(control, e));
            control.MouseEnter += (sender, e) => OnMouseEnter(e);
            control.MouseLeave += (sender, e) => OnMouseLeave(e);
            control.MouseHover += (sender, e) => OnMouseHover(e);
            control.GotFocus += (sender, e) => OnGotFocus(e);
            control.LostFocus += (sender, e) => OnLostFocus(e);
            control.KeyDown += (sender, e) => OnKeyDown(e);
            control.KeyUp += (sender, e) => OnKeyUp(e);
            control.KeyPress += (sender, e) => OnKeyPress(e);
            control.DragEnter += (sender, e) => OnDragEnter(e);
            control.DragOver += (sender, e) => OnDragOver(e);
            control.DragDrop += (sender, e) => OnDragDrop(e);
            control.DragLeave += (sender, e) => OnDragLeave(e);
        }

        /// <summary>
        /// Called once, when the control is first created on screen, with the size its elements want.
        /// </summary>
        protected virtual void OnLoad(Size desiredSize)
        {
        }

        /// <inheritdoc />
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (_loaded)
            {
                return;
            }

            _loaded = true;
            RootElement.Measure(new SizeF(float.PositiveInfinity, float.PositiveInfinity));
            OnLoad(Size.Ceiling(RootElement.DesiredSize));
        }

        /// <summary>Raises <see cref="ToolTipTextNeeded"/>.</summary>
        protected virtual void OnToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
        {
            ToolTipTextNeeded?.Invoke(sender, e);
        }

        /// <inheritdoc />
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            _elementTree.EnsureLayout();
            RootElement.PaintTree(e.Graphics);
        }

        /// <inheritdoc />
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            _elementTree.InvalidateLayout();
            Invalidate();
        }

        /// <inheritdoc />
        protected override void OnSizeChanged(EventArgs e)
        {
            _elementTree.InvalidateLayout();
            base.OnSizeChanged(e);
        }

        /// <inheritdoc />
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (_hostedControl != null && _hostedControl.CanFocus && !_hostedControl.Focused)
            {
                _hostedControl.Focus();
            }
        }

        /// <inheritdoc />
        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            base.OnContextMenuStripChanged(e);
            if (_hostedControl != null)
            {
                _hostedControl.ContextMenuStrip = ContextMenuStrip;
            }
        }

        /// <inheritdoc />
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            TrackMouse(e.Location);
            _mouseElement?.DoMouseMove(e);
        }

        /// <inheritdoc />
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            SetMouseElement(null, null);
        }

        /// <inheritdoc />
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            _mouseElement?.DoMouseHover(e);
        }

        /// <inheritdoc />
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            GetMouseElement(e.Location)?.DoMouseDown(e);
        }

        /// <inheritdoc />
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            GetMouseElement(e.Location)?.DoMouseUp(e);
        }

        /// <inheritdoc />
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            var element = GetMouseElement(e.Location);
            if (element != null && element != RootElement)
            {
                element.DoClick(e);
            }
        }

        /// <inheritdoc />
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            var element = GetMouseElement(e.Location);
            if (element != null && element != RootElement)
            {
                element.DoDoubleClick(e);
            }
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _toolTip?.Dispose();
                _toolTip = null;
                RootElement.Dispose();
            }

            base.Dispose(disposing);
        }

        private static MouseEventArgs ToClient(Control child, MouseEventArgs e)
        {
            return new MouseEventArgs(e.Button, e.Clicks, e.X + child.Left, e.Y + child.Top, e.Delta);
        }

        private void ApplyRootElementValue(RadPropertyChangedEventArgs e)
        {
            if (e.Property == RadElement.MaxSizeProperty)
            {
                MaximumSize = (Size)e.NewValue;
            }
            else if (e.Property == RadElement.MinSizeProperty)
            {
                MinimumSize = (Size)e.NewValue;
            }
            else if (e.Property == VisualElement.BackColorProperty && !((Color)e.NewValue).IsEmpty)
            {
                BackColor = (Color)e.NewValue;
            }
            else if (e.Property == VisualElement.ForeColorProperty && RootElement.HasLocalValue(e.Property))
            {
                ForeColor = (Color)e.NewValue;
            }
            else if (e.Property == VisualElement.FontProperty && RootElement.HasLocalValue(e.Property))
            {
                Font = (Font)e.NewValue;
            }
            else if (e.Property == RadElement.EnabledProperty)
            {
                Enabled = (bool)e.NewValue;
            }
        }

        /// <summary>
        /// The element that gets the mouse at a point: over the hosted control only what
        /// <see cref="HitTestElement"/> reports (the native control does the rest), elsewhere the tree's element.
        /// </summary>
        private RadElement GetMouseElement(Point location)
        {
            if (_hostedControl != null && _hostedControl.Visible && _hostedControl.Bounds.Contains(location))
            {
                return HitTestElement(location);
            }

            return _elementTree.GetElementAtPoint(location);
        }

        private void TrackMouse(Point location)
        {
            var element = GetMouseElement(location);
            var target = _hostedControl != null && _hostedControl.Bounds.Contains(location) ? _hostedControl : this;
            if (element == _mouseElement && target == _mouseTarget)
            {
                return;
            }

            SetMouseElement(element, target);
        }

        private void SetMouseElement(RadElement element, Control target)
        {
            var old = _mouseElement;
            _mouseElement = element;
            _mouseTarget = target;
            if (old != element)
            {
                old?.DoMouseLeave(EventArgs.Empty);
                element?.DoMouseEnter(EventArgs.Empty);
            }

            UpdateToolTip(element, target);
        }

        private void UpdateToolTip(RadElement element, Control target)
        {
            if (!ShowItemToolTips || target == null)
            {
                return;
            }

            var text = element?.ToolTipText ?? string.Empty;
            if (ToolTipTextNeeded == null && text.Length == 0 && _toolTip == null)
            {
                return;
            }

            if (_toolTip == null)
            {
                _toolTip = new ToolTip();
            }

            var args = new ToolTipTextNeededEventArgs(_toolTip, text);
            OnToolTipTextNeeded(element == null || element == RootElement ? (object)this : element, args);
            _toolTip.SetToolTip(target, args.ToolTipText ?? string.Empty);
        }
    }
}
