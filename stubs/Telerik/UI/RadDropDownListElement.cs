// Stand-in for Telerik UI for WinForms: the drop-down list element: a list with one chosen item, shown as
// its text and an arrow.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A drop-down list: the items and selection live in <see cref="ListElement"/>; the element shows the
    /// chosen item's text (or <see cref="NullText"/>) with an arrow. Inside a <see cref="RadDropDownList"/> a
    /// native combo box shows it; placed elsewhere (a menu, a list view cell) a click on it opens the list.
    /// </summary>
    public class RadDropDownListElement : LightVisualElement, ISupportInitialize
    {
        /// <summary>Whether the text can be typed in or only an item chosen.</summary>
        public static readonly RadProperty DropDownStyleProperty = RadProperty.Register("DropDownStyle", typeof(RadDropDownStyle), typeof(RadDropDownListElement), RadDropDownStyle.DropDown);

        private const int ArrowWidth = 16;
        private RadListElement _listElement;
        private ToolStripDropDown _popup;

        /// <summary>Raised when the chosen position changes.</summary>
        public event PositionChangedEventHandler SelectedIndexChanged;

        /// <summary>Raised when the chosen value changes.</summary>
        public event EventHandler SelectedValueChanged;

        /// <summary>Raised when the list opens.</summary>
        public event EventHandler PopupOpened;

        /// <summary>Raised when the list closes.</summary>
        public event EventHandler PopupClosed;

        /// <summary>The list: items, binding, selection.</summary>
        public RadListElement ListElement => _listElement;

        /// <summary>The items.</summary>
        public RadListDataItemCollection Items => _listElement.Items;

        /// <summary>The data the items are made from; null unbinds.</summary>
        public object DataSource
        {
            get => _listElement.DataSource;
            set => _listElement.DataSource = value;
        }

        /// <summary>The property of the data objects shown as text.</summary>
        public string DisplayMember
        {
            get => _listElement.DisplayMember;
            set => _listElement.DisplayMember = value;
        }

        /// <summary>The property of the data objects used as value.</summary>
        public string ValueMember
        {
            get => _listElement.ValueMember;
            set => _listElement.ValueMember = value;
        }

        /// <summary>The position of the chosen item, or -1.</summary>
        public int SelectedIndex
        {
            get => _listElement.SelectedIndex;
            set => _listElement.SelectedIndex = value;
        }

        /// <summary>The chosen item, or null.</summary>
        public RadListDataItem SelectedItem
        {
            get => _listElement.SelectedItem;
            set => _listElement.SelectedItem = value;
        }

        /// <summary>The chosen item's value.</summary>
        public object SelectedValue
        {
            get => _listElement.SelectedValue;
            set => _listElement.SelectedValue = value;
        }

        /// <summary>Whether the text can be typed in (DropDown) or only an item chosen (DropDownList).</summary>
        public RadDropDownStyle DropDownStyle
        {
            get => (RadDropDownStyle)GetValue(DropDownStyleProperty);
            set => SetValue(DropDownStyleProperty, value);
        }

        /// <summary>The text shown while nothing is chosen or typed.</summary>
        public string NullText { get; set; }

        /// <summary>How typing completes items.</summary>
        public AutoCompleteMode AutoCompleteMode { get; set; }

        /// <summary>The property completion matches on.</summary>
        public string AutoCompleteDisplayMember { get; set; }

        /// <summary>The property completion returns.</summary>
        public string AutoCompleteValueMember { get; set; }

        /// <summary>Whether the list opens with an animation (kept).</summary>
        public bool DropDownAnimationEnabled { get; set; } = true;

        /// <summary>How many items the open list shows at most.</summary>
        public int MaxDropDownItems { get; set; } = 8;

        /// <summary>The helper that appends completions while typing (kept).</summary>
        public object AutoCompleteAppend { get; set; }

        /// <summary>The helper that suggests completions while typing (kept).</summary>
        public object AutoCompleteSuggest { get; set; }

        /// <summary>The data completions come from (kept).</summary>
        public object AutoCompleteDataSource { get; set; }

        /// <summary>The list within the data source that is bound (kept).</summary>
        public string DataMember { get; set; }

        /// <summary>How many items the open list shows before it scrolls.</summary>
        public int DefaultItemsCountInDropDown
        {
            get => MaxDropDownItems;
            set => MaxDropDownItems = value;
        }

        /// <summary>The value the editor starts with (kept).</summary>
        public object DefaultValue { get; set; }

        /// <summary>The curve of the opening animation (kept).</summary>
        public RadEasingType DropDownAnimationEasing { get; set; }

        /// <summary>The text of the editable part.</summary>
        public string EditableElementText
        {
            get => Text;
            set => Text = value ?? string.Empty;
        }

        /// <summary>The element that edits the value (the element itself).</summary>
        public RadElement EditorElement { get; set; }

        /// <summary>The manager of editors (kept).</summary>
        public object EditorManager { get; set; }

        /// <summary>A condition items must meet to show in the open list; null shows all.</summary>
        public Predicate<RadListDataItem> Filter { get; set; }

        /// <summary>A filter expression (kept).</summary>
        public string FilterExpression { get; set; }

        /// <summary>Whether the element can take the focus.</summary>
        public bool Focusable { get; set; } = true;

        /// <summary>The format of the item texts (kept).</summary>
        public string FormatString { get; set; }

        /// <summary>Whether FormatString is used (kept).</summary>
        public bool FormattingEnabled { get; set; }

        /// <summary>The height of an item in the list.</summary>
        public int ItemHeight
        {
            get => _listElement.ItemHeight;
            set => _listElement.ItemHeight = value;
        }

        /// <summary>The longest text that can be typed.</summary>
        public int MaxLength { get; set; } = 32767;

        /// <summary>The largest value (kept).</summary>
        public object MaxValue { get; set; }

        /// <summary>The smallest value (kept).</summary>
        public object MinValue { get; set; }

        /// <summary>The value that stands for none (kept).</summary>
        public object NullValue { get; set; }

        /// <summary>The horizontal offset of the open list (kept).</summary>
        public int OwnerOffset { get; set; }

        /// <summary>Whether the chosen item's image shows in the text part (kept).</summary>
        public bool ShowImageInEditorArea { get; set; } = true;

        /// <summary>How the items are ordered by text.</summary>
        public Telerik.WinControls.Enumerations.SortStyle SortStyle
        {
            get => _listElement.SortStyle;
            set => _listElement.SortStyle = value;
        }

        /// <summary>The chosen item's value; null clears the choice.</summary>
        public object Value
        {
            get => SelectedValue;
            set => SelectedValue = value;
        }

        /// <summary>Whether the list is open.</summary>
        public bool IsPopupOpen => _popup != null && _popup.Visible;

        /// <summary>Starts a batch of designer settings.</summary>
        public void BeginInit()
        {
            _listElement.BeginUpdate();
        }

        /// <summary>Ends a batch of designer settings.</summary>
        public void EndInit()
        {
            _listElement.EndUpdate();
        }

        /// <summary>Holds list change notices until <see cref="EndUpdate"/>.</summary>
        public void BeginUpdate()
        {
            _listElement.BeginUpdate();
        }

        /// <summary>Sends the list change notice held back.</summary>
        public void EndUpdate()
        {
            _listElement.EndUpdate();
        }

        /// <summary>
        /// Opens the list below the element; choosing an item selects it.
        /// </summary>
        public void ShowPopup()
        {
            var control = ElementTree?.Control;
            if (control == null || _listElement.Items.Count == 0)
            {
                return;
            }

            ClosePopup();
            _popup = new ContextMenuStrip();
            foreach (var item in _listElement.Items.Where(candidate => Filter == null || Filter(candidate)))
            {
                var menuItem = new ToolStripMenuItem(item.Text)
                {
                    Checked = item == SelectedItem,
                    Enabled = item.Enabled,
                    Tag = item
                };
                menuItem.Click += (sender, e) => SelectedItem = (RadListDataItem)((ToolStripItem)sender).Tag;
                _popup.Items.Add(menuItem);
            }

            _popup.Closed += (sender, e) => PopupClosed?.Invoke(this, EventArgs.Empty);
            var bounds = ControlBoundingRectangle;
            _popup.Show(control, new Point(bounds.Left, bounds.Bottom));
            PopupOpened?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Closes the list if it is open.
        /// </summary>
        public void ClosePopup()
        {
            if (_popup == null)
            {
                return;
            }

            _popup.Close();
            _popup.Dispose();
            _popup = null;
        }

        /// <inheritdoc />
        protected override void CreateChildElements()
        {
            base.CreateChildElements();
            _listElement = new RadListElement();
            _listElement.SelectedIndexChanged += (sender, e) =>
            {
                UpdateText();
                SelectedIndexChanged?.Invoke(this, e);
            };
            _listElement.SelectedValueChanged += (sender, e) => SelectedValueChanged?.Invoke(this, e);
            _listElement.ItemsChanged += (sender, e) => UpdateText();
            DrawBorder = true;
            DrawFill = true;
            BackColor = SystemColors.Window;
            Padding = new Padding(2, 0, ArrowWidth + 2, 0);
        }

        /// <inheritdoc />
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (IsPopupOpen)
            {
                ClosePopup();
            }
            else
            {
                ShowPopup();
            }
        }

        /// <summary>
        /// Paints the text and the arrow.
        /// </summary>
        protected internal override void PaintOverChildren(Graphics graphics)
        {
            base.PaintOverChildren(graphics);
            var bounds = ControlBoundingRectangle;
            var arrow = new Rectangle(bounds.Right - ArrowWidth, bounds.Top, ArrowWidth, bounds.Height);
            var middle = new Point(arrow.Left + arrow.Width / 2, arrow.Top + arrow.Height / 2);
            using (var brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
            {
                graphics.FillPolygon(brush, new[]
                {
                    new Point(middle.X - 4, middle.Y - 2),
                    new Point(middle.X + 4, middle.Y - 2),
                    new Point(middle.X, middle.Y + 2)
                });
            }
        }

        /// <inheritdoc />
        protected override void DisposeManagedResources()
        {
            ClosePopup();
            base.DisposeManagedResources();
        }

        private void UpdateText()
        {
            var item = _listElement.SelectedItem;
            if (item != null)
            {
                Text = item.Text;
            }
            else if (DropDownStyle == RadDropDownStyle.DropDownList)
            {
                Text = NullText ?? string.Empty;
            }
        }
    }
}
