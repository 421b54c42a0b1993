// Stand-in for Telerik UI for WinForms: the element base class, with its property bag, child elements,
// layout, painting and mouse events.
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    /// <summary>
    /// A node of a control's element tree. It keeps its values in a property bag (<see cref="GetValue"/>,
    /// <see cref="SetValue"/>, <see cref="ResetValue(RadProperty, ValueResetFlags)"/>), holds child elements,
    /// is measured and arranged inside its parent, paints itself and raises mouse events. A change of any
    /// value is reported to the control that owns the tree, which applies it to the WinForms control it is
    /// built on.
    /// </summary>
    public class RadElement : IDisposable
    {
        /// <summary>Whether the element is drawn and takes space.</summary>
        public static readonly RadProperty VisibilityProperty = RadProperty.Register("Visibility", typeof(ElementVisibility), typeof(RadElement), ElementVisibility.Visible, false, true);

        /// <summary>The space between the element's edge and its content.</summary>
        public static readonly RadProperty PaddingProperty = RadProperty.Register("Padding", typeof(Padding), typeof(RadElement), Padding.Empty, false, true);

        /// <summary>The space around the element inside its parent.</summary>
        public static readonly RadProperty MarginProperty = RadProperty.Register("Margin", typeof(Padding), typeof(RadElement), Padding.Empty, false, true);

        /// <summary>The smallest size; 0 in a dimension means no limit.</summary>
        public static readonly RadProperty MinSizeProperty = RadProperty.Register("MinSize", typeof(Size), typeof(RadElement), Size.Empty, false, true);

        /// <summary>The largest size; 0 in a dimension means no limit.</summary>
        public static readonly RadProperty MaxSizeProperty = RadProperty.Register("MaxSize", typeof(Size), typeof(RadElement), Size.Empty, false, true);

        /// <summary>Whether the element takes its parent's full width.</summary>
        public static readonly RadProperty StretchHorizontallyProperty = RadProperty.Register("StretchHorizontally", typeof(bool), typeof(RadElement), true, false, true);

        /// <summary>Whether the element takes its parent's full height.</summary>
        public static readonly RadProperty StretchVerticallyProperty = RadProperty.Register("StretchVertically", typeof(bool), typeof(RadElement), true, false, true);

        /// <summary>Whether the element takes input.</summary>
        public static readonly RadProperty EnabledProperty = RadProperty.Register("Enabled", typeof(bool), typeof(RadElement), true);

        /// <summary>The tooltip shown over the element.</summary>
        public static readonly RadProperty ToolTipTextProperty = RadProperty.Register("ToolTipText", typeof(string), typeof(RadElement), string.Empty);

        /// <summary>Whether the element sizes itself to its content.</summary>
        public static readonly RadProperty AutoSizeProperty = RadProperty.Register("AutoSize", typeof(bool), typeof(RadElement), true, false, true);

        /// <summary>Where the element sits in its parent when it is not stretched.</summary>
        public static readonly RadProperty AlignmentProperty = RadProperty.Register("Alignment", typeof(ContentAlignment), typeof(RadElement), ContentAlignment.TopLeft, false, true);

        /// <summary>The space a border takes inside the element's edge, added to the padding in layout.</summary>
        public static readonly RadProperty BorderThicknessProperty = RadProperty.Register("BorderThickness", typeof(Padding), typeof(RadElement), Padding.Empty, false, true);

        private readonly Dictionary<RadProperty, object> _values = new Dictionary<RadProperty, object>();
        private readonly RadElementCollection _children;
        private RadElement _parent;
        private RadElementTree _elementTree;
        private Rectangle _bounds;
        private SizeF _desiredSize;
        private bool _isMouseOver;

        /// <summary>
        /// Creates the element and its child elements (<see cref="CreateChildElements"/>).
        /// </summary>
        public RadElement()
        {
            _children = new RadElementCollection(this);
            InitializeFields();
            CreateChildElements();
        }

        /// <summary>Raised when a value in the property bag changes.</summary>
        public event RadPropertyChangedEventHandler RadPropertyChanged;

        /// <summary>Raised when the element is clicked.</summary>
        public event EventHandler Click;

        /// <summary>Raised when the element is double-clicked.</summary>
        public event EventHandler DoubleClick;

        /// <summary>Raised when a mouse button goes down over the element.</summary>
        public event MouseEventHandler MouseDown;

        /// <summary>Raised when a mouse button goes up over the element.</summary>
        public event MouseEventHandler MouseUp;

        /// <summary>Raised when the mouse moves over the element.</summary>
        public event MouseEventHandler MouseMove;

        /// <summary>Raised when the mouse enters the element.</summary>
        public event EventHandler MouseEnter;

        /// <summary>Raised when the mouse leaves the element.</summary>
        public event EventHandler MouseLeave;

        /// <summary>Raised when the mouse rests over the element.</summary>
        public event EventHandler MouseHover;

        /// <summary>The element's name.</summary>
        public string Name { get; set; }

        /// <summary>Data the caller attaches.</summary>
        public object Tag { get; set; }

        /// <summary>The child elements, in layout and paint order.</summary>
        public RadElementCollection Children => _children;

        /// <summary>The element that holds this one, or null.</summary>
        public RadElement Parent => _parent;

        /// <summary>The tree (and so the control) the element belongs to, or null while it is detached.</summary>
        public RadElementTree ElementTree => _elementTree ?? _parent?.ElementTree;

        /// <summary>Whether the element was disposed.</summary>
        public bool IsDisposed { get; private set; }

        /// <summary>Whether the element is drawn and takes space.</summary>
        public ElementVisibility Visibility
        {
            get => (ElementVisibility)GetValue(VisibilityProperty);
            set => SetValue(VisibilityProperty, value);
        }

        /// <summary>Whether the element and all its parents are visible.</summary>
        public bool IsVisible => Visibility == ElementVisibility.Visible && (_parent == null || _parent.IsVisible);

        /// <summary>The space between the element's edge and its content.</summary>
        public Padding Padding
        {
            get => (Padding)GetValue(PaddingProperty);
            set => SetValue(PaddingProperty, value);
        }

        /// <summary>The space around the element inside its parent.</summary>
        public Padding Margin
        {
            get => (Padding)GetValue(MarginProperty);
            set => SetValue(MarginProperty, value);
        }

        /// <summary>The smallest size; 0 in a dimension means no limit.</summary>
        public Size MinSize
        {
            get => (Size)GetValue(MinSizeProperty);
            set => SetValue(MinSizeProperty, value);
        }

        /// <summary>The largest size; 0 in a dimension means no limit.</summary>
        public Size MaxSize
        {
            get => (Size)GetValue(MaxSizeProperty);
            set => SetValue(MaxSizeProperty, value);
        }

        /// <summary>Where the element sits in its parent when it is not stretched.</summary>
        public ContentAlignment Alignment
        {
            get => (ContentAlignment)GetValue(AlignmentProperty);
            set => SetValue(AlignmentProperty, value);
        }

        /// <summary>The space a border takes inside the element's edge, added to the padding in layout.</summary>
        public Padding BorderThickness
        {
            get => (Padding)GetValue(BorderThicknessProperty);
            set => SetValue(BorderThicknessProperty, value);
        }

        /// <summary>Whether the element takes its parent's full width.</summary>
        public bool StretchHorizontally
        {
            get => (bool)GetValue(StretchHorizontallyProperty);
            set => SetValue(StretchHorizontallyProperty, value);
        }

        /// <summary>Whether the element takes its parent's full height.</summary>
        public bool StretchVertically
        {
            get => (bool)GetValue(StretchVerticallyProperty);
            set => SetValue(StretchVerticallyProperty, value);
        }

        /// <summary>Whether the element takes input.</summary>
        public bool Enabled
        {
            get => (bool)GetValue(EnabledProperty);
            set => SetValue(EnabledProperty, value);
        }

        /// <summary>Whether the element sizes itself to its content.</summary>
        public bool AutoSize
        {
            get => (bool)GetValue(AutoSizeProperty);
            set => SetValue(AutoSizeProperty, value);
        }

        /// <summary>The tooltip shown over the element; a control's ToolTipTextNeeded handlers may change it.</summary>
        public string ToolTipText
        {
            get => (string)GetValue(ToolTipTextProperty);
            set => SetValue(ToolTipTextProperty, value);
        }

        /// <summary>
        /// Whether the element fills its parent's whole bounds, ignoring the parent's padding (fills and borders do).
        /// </summary>
        public virtual bool FitToParentBounds => false;

        /// <summary>Whether the element is found by hit tests and gets mouse events.</summary>
        public virtual bool ShouldHandleMouseInput => true;

        /// <summary>The size the last <see cref="Measure"/> asked for.</summary>
        public SizeF DesiredSize => _desiredSize;

        /// <summary>The element's place within its parent, set by <see cref="Arrange"/>.</summary>
        public Rectangle Bounds => _bounds;

        /// <summary>The element's size.</summary>
        public Size Size => _bounds.Size;

        /// <summary>The element's place in the coordinates of the control that holds the tree.</summary>
        public Rectangle ControlBoundingRectangle
        {
            get
            {
                var location = _bounds.Location;
                for (var p = _parent; p != null; p = p._parent)
                {
                    location.Offset(p._bounds.Location);
                }

                return new Rectangle(location, _bounds.Size);
            }
        }

        /// <summary>Whether the mouse is over the element.</summary>
        public bool IsMouseOver => _isMouseOver;

        /// <summary>The theme type the element is styled as.</summary>
        protected virtual Type ThemeEffectiveType => GetType();

        /// <summary>
        /// Returns the child at the given index, or null when there is none.
        /// </summary>
        public RadElement GetChildAt(int index)
        {
            return index >= 0 && index < _children.Count ? _children[index] : null;
        }

        /// <summary>
        /// Returns the value of a property: the local value, else the parent's (for inherited properties), else
        /// the default.
        /// </summary>
        public object GetValue(RadProperty property)
        {
            if (_values.TryGetValue(property, out var value))
            {
                return value;
            }

            if (property.Inherits)
            {
                if (_parent != null)
                {
                    return _parent.GetValue(property);
                }

                var inherited = GetInheritedValueFromControl(property);
                if (inherited != null)
                {
                    return inherited;
                }
            }

            return GetDefaultValue(property);
        }

        /// <summary>
        /// Sets the local value of a property and reports the change.
        /// </summary>
        public void SetValue(RadProperty property, object value)
        {
            var oldValue = GetValue(property);
            _values[property] = value;
            if (!Equals(oldValue, value))
            {
                OnPropertyChanged(new RadPropertyChangedEventArgs(property, oldValue, value));
            }
        }

        /// <summary>
        /// Whether the property has a local value.
        /// </summary>
        public bool HasLocalValue(RadProperty property)
        {
            return _values.ContainsKey(property);
        }

        /// <summary>
        /// Clears the local value of a property.
        /// </summary>
        public void ResetValue(RadProperty property)
        {
            ResetValue(property, ValueResetFlags.Local);
        }

        /// <summary>
        /// Clears the given sources of a property's value; the stand-in keeps local values only.
        /// </summary>
        public void ResetValue(RadProperty property, ValueResetFlags flags)
        {
            if (flags == ValueResetFlags.None || !_values.ContainsKey(property))
            {
                return;
            }

            var oldValue = GetValue(property);
            _values.Remove(property);
            var newValue = GetValue(property);
            if (!Equals(oldValue, newValue))
            {
                OnPropertyChanged(new RadPropertyChangedEventArgs(property, oldValue, newValue));
            }
        }

        /// <summary>
        /// Measures the element: its content (<see cref="MeasureOverride"/>) plus padding, within MinSize and MaxSize.
        /// </summary>
        public void Measure(SizeF availableSize)
        {
            if (Visibility == ElementVisibility.Collapsed)
            {
                _desiredSize = SizeF.Empty;
                return;
            }

            var padding = Padding + BorderThickness;
            var inner = new SizeF(
                Math.Max(0, availableSize.Width - padding.Horizontal),
                Math.Max(0, availableSize.Height - padding.Vertical));
            var content = MeasureOverride(inner);
            _desiredSize = Constrain(new SizeF(content.Width + padding.Horizontal, content.Height + padding.Vertical));
        }

        /// <summary>
        /// Places the element within its parent and lays out its children (<see cref="ArrangeOverride"/>).
        /// </summary>
        public void Arrange(RectangleF finalRect)
        {
            _bounds = Rectangle.Round(finalRect);
            ArrangeOverride(finalRect.Size);
        }

        /// <summary>
        /// The part of the given size that is left for content once the padding is taken off.
        /// </summary>
        public RectangleF GetClientRectangle(SizeF finalSize)
        {
            var padding = Padding + BorderThickness;
            return new RectangleF(
                padding.Left,
                padding.Top,
                Math.Max(0, finalSize.Width - padding.Horizontal),
                Math.Max(0, finalSize.Height - padding.Vertical));
        }

        /// <summary>
        /// Converts a point on the screen to the element's own coordinates.
        /// </summary>
        public Point PointFromScreen(Point point)
        {
            var control = ElementTree?.Control;
            var client = control != null ? control.PointToClient(point) : point;
            var origin = ControlBoundingRectangle.Location;
            return new Point(client.X - origin.X, client.Y - origin.Y);
        }

        /// <summary>
        /// Converts a point in the element's coordinates to the screen.
        /// </summary>
        public Point PointToScreen(Point point)
        {
            var origin = ControlBoundingRectangle.Location;
            var client = new Point(point.X + origin.X, point.Y + origin.Y);
            var control = ElementTree?.Control;
            return control != null ? control.PointToScreen(client) : client;
        }

        /// <summary>
        /// Asks the owning control to lay out and repaint the tree.
        /// </summary>
        public void Invalidate()
        {
            ElementTree?.Invalidate(false);
        }

        /// <summary>
        /// Asks the owning control to lay the tree out again.
        /// </summary>
        public void InvalidateMeasure()
        {
            ElementTree?.Invalidate(true);
        }

        /// <summary>
        /// Raises <see cref="Click"/>, as a mouse click would.
        /// </summary>
        public void PerformClick()
        {
            OnClick(EventArgs.Empty);
        }

        /// <summary>
        /// Whether the point (in control coordinates) lies on the element.
        /// </summary>
        public virtual bool HitTest(Point point)
        {
            return ControlBoundingRectangle.Contains(point);
        }

        /// <summary>
        /// Disposes the element and its children.
        /// </summary>
        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }

            foreach (var child in _children.ToArray())
            {
                child.Dispose();
            }

            DisposeManagedResources();
            IsDisposed = true;
        }

        /// <summary>
        /// The value a property has when nothing was set on this element or inherited.
        /// </summary>
        protected virtual object GetDefaultValue(RadProperty property)
        {
            return property.DefaultValue;
        }

        /// <summary>
        /// Sets fields before the child elements are created.
        /// </summary>
        protected virtual void InitializeFields()
        {
        }

        /// <summary>
        /// Creates the child elements; called once, from the constructor.
        /// </summary>
        protected virtual void CreateChildElements()
        {
        }

        /// <summary>
        /// Frees what the element holds; called once by <see cref="Dispose"/>.
        /// </summary>
        protected virtual void DisposeManagedResources()
        {
        }

        /// <summary>
        /// Measures the content: by default the largest of the visible children.
        /// </summary>
        protected virtual SizeF MeasureOverride(SizeF availableSize)
        {
            var result = SizeF.Empty;
            foreach (var child in _children)
            {
                if (child.Visibility == ElementVisibility.Collapsed)
                {
                    continue;
                }

                child.Measure(availableSize);
                var margin = child.Margin;
                result.Width = Math.Max(result.Width, child.DesiredSize.Width + margin.Horizontal);
                result.Height = Math.Max(result.Height, child.DesiredSize.Height + margin.Vertical);
            }

            return result;
        }

        /// <summary>
        /// Lays out the children: fills and borders take the whole bounds, the others the client area (less
        /// their margin), stretched or at their desired size.
        /// </summary>
        protected virtual SizeF ArrangeOverride(SizeF finalSize)
        {
            var client = GetClientRectangle(finalSize);
            foreach (var child in _children)
            {
                if (child.Visibility == ElementVisibility.Collapsed)
                {
                    continue;
                }

                if (child.FitToParentBounds)
                {
                    child.Arrange(new RectangleF(PointF.Empty, finalSize));
                    continue;
                }

                child.Arrange(GetArrangeRectangle(child, client));
            }

            return finalSize;
        }

        /// <summary>
        /// The rectangle a child takes within the given area: stretched per its Stretch values, else its
        /// desired size at the area's top left, always less its margin.
        /// </summary>
        protected RectangleF GetArrangeRectangle(RadElement child, RectangleF area)
        {
            var margin = child.Margin;
            var x = area.X + margin.Left;
            var y = area.Y + margin.Top;
            var width = Math.Max(0, area.Width - margin.Horizontal);
            var height = Math.Max(0, area.Height - margin.Vertical);
            if (!child.StretchHorizontally || !child.StretchVertically)
            {
                child.Measure(new SizeF(width, height));
                if (!child.StretchHorizontally)
                {
                    width = Math.Min(width, child.DesiredSize.Width);
                }

                if (!child.StretchVertically)
                {
                    height = Math.Min(height, child.DesiredSize.Height);
                }
            }

            var size = child.Constrain(new SizeF(width, height));
            var slot = new Rectangle((int)x, (int)y, (int)Math.Max(0, area.Width - margin.Horizontal), (int)Math.Max(0, area.Height - margin.Vertical));
            var placed = Telerik.WinControls.RenderingHelpers.ElementPainter.Align(slot, Size.Round(size), child.Alignment);
            return new RectangleF(
                child.StretchHorizontally ? x : placed.X,
                child.StretchVertically ? y : placed.Y,
                size.Width,
                size.Height);
        }

        /// <summary>
        /// Keeps a size within MinSize and MaxSize.
        /// </summary>
        protected SizeF Constrain(SizeF size)
        {
            var min = MinSize;
            var max = MaxSize;
            var width = Math.Max(size.Width, min.Width);
            var height = Math.Max(size.Height, min.Height);
            if (max.Width > 0)
            {
                width = Math.Min(width, max.Width);
            }

            if (max.Height > 0)
            {
                height = Math.Min(height, max.Height);
            }

            return new SizeF(width, height);
        }

        /// <summary>
        /// Paints the element itself, under its children, at <see cref="ControlBoundingRectangle"/>.
        /// </summary>
        protected internal virtual void PaintElement(Graphics graphics)
        {
        }

        /// <summary>
        /// Paints what goes over the children (text over a fill primitive, for example).
        /// </summary>
        protected internal virtual void PaintOverChildren(Graphics graphics)
        {
        }

        /// <summary>
        /// Raises <see cref="RadPropertyChanged"/> and reports the change to the owning control.
        /// </summary>
        protected virtual void OnPropertyChanged(RadPropertyChangedEventArgs e)
        {
            RadPropertyChanged?.Invoke(this, e);
            ElementTree?.OnElementPropertyChanged(this, e);
        }

        /// <summary>Raises <see cref="Click"/>.</summary>
        protected virtual void OnClick(EventArgs e)
        {
            Click?.Invoke(this, e);
        }

        /// <summary>Raises <see cref="DoubleClick"/>.</summary>
        protected virtual void OnDoubleClick(EventArgs e)
        {
            DoubleClick?.Invoke(this, e);
        }

        /// <summary>Raises <see cref="MouseDown"/>.</summary>
        protected virtual void OnMouseDown(MouseEventArgs e)
        {
            MouseDown?.Invoke(this, e);
        }

        /// <summary>Raises <see cref="MouseUp"/>.</summary>
        protected virtual void OnMouseUp(MouseEventArgs e)
        {
            MouseUp?.Invoke(this, e);
        }

        /// <summary>Raises <see cref="MouseMove"/>.</summary>
        protected virtual void OnMouseMove(MouseEventArgs e)
        {
            MouseMove?.Invoke(this, e);
        }

        /// <summary>Raises <see cref="MouseEnter"/>.</summary>
        protected virtual void OnMouseEnter(EventArgs e)
        {
            MouseEnter?.Invoke(this, e);
        }

        /// <summary>Raises <see cref="MouseLeave"/>.</summary>
        protected virtual void OnMouseLeave(EventArgs e)
        {
            MouseLeave?.Invoke(this, e);
        }

        /// <summary>Raises <see cref="MouseHover"/>.</summary>
        protected virtual void OnMouseHover(EventArgs e)
        {
            MouseHover?.Invoke(this, e);
        }

        /// <summary>Called when the element joins or leaves a parent.</summary>
        protected virtual void OnParentChanged(RadElement oldParent)
        {
        }

        /// <summary>
        /// The value an inherited property takes at the top of the tree, from the control (Font, ForeColor).
        /// </summary>
        internal object GetInheritedValueFromControl(RadProperty property)
        {
            var control = _elementTree?.Control;
            if (control == null)
            {
                return null;
            }

            if (property.Name == "Font")
            {
                return control.Font;
            }

            if (property.Name == "ForeColor")
            {
                return control.ForeColor;
            }

            return null;
        }

        /// <summary>Links the element to its parent; called by <see cref="RadElementCollection"/>.</summary>
        internal void SetParent(RadElement parent)
        {
            var old = _parent;
            _parent = parent;
            OnParentChanged(old);
            InvalidateMeasure();
        }

        /// <summary>Makes the element the root of a tree.</summary>
        internal void SetElementTree(RadElementTree tree)
        {
            _elementTree = tree;
        }

        /// <summary>Paints the element and then its children, unless it is hidden.</summary>
        internal void PaintTree(Graphics graphics)
        {
            if (Visibility != ElementVisibility.Visible || _bounds.Width <= 0 || _bounds.Height <= 0)
            {
                return;
            }

            PaintElement(graphics);
            foreach (var child in _children)
            {
                child.PaintTree(graphics);
            }

            PaintOverChildren(graphics);
        }

        /// <summary>
        /// The deepest visible element under the point that takes mouse input, or null.
        /// </summary>
        internal RadElement HitTestTree(Point point)
        {
            if (Visibility != ElementVisibility.Visible || !HitTest(point))
            {
                return null;
            }

            for (var i = _children.Count - 1; i >= 0; i--)
            {
                var hit = _children[i].HitTestTree(point);
                if (hit != null)
                {
                    return hit;
                }
            }

            return ShouldHandleMouseInput ? this : null;
        }

        internal void DoClick(EventArgs e)
        {
            OnClick(e);
        }

        internal void DoDoubleClick(EventArgs e)
        {
            OnDoubleClick(e);
        }

        internal void DoMouseDown(MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        internal void DoMouseUp(MouseEventArgs e)
        {
            OnMouseUp(e);
        }

        internal void DoMouseMove(MouseEventArgs e)
        {
            OnMouseMove(e);
        }

        internal void DoMouseEnter(EventArgs e)
        {
            _isMouseOver = true;
            OnMouseEnter(e);
        }

        internal void DoMouseLeave(EventArgs e)
        {
            _isMouseOver = false;
            OnMouseLeave(e);
        }

        internal void DoMouseHover(EventArgs e)
        {
            OnMouseHover(e);
        }
    }
}
