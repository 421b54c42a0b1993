// Stand-in for Telerik UI for WinForms: an item of a list view.
using System.Drawing;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// An item of a <see cref="RadListView"/>: text, value, a value per column (by column name or position),
    /// check state, group and look. An item may be built before it joins a list; values given by position then
    /// go to the column at that position. A bound item reads its text and values from its data object.
    /// </summary>
    public class ListViewDataItem : IDisposable
    {
        private readonly Dictionary<string, object> _namedValues = new Dictionary<string, object>();
        private readonly Dictionary<int, object> _indexedValues = new Dictionary<int, object>();
        private string _text;
        private object _value;
        private bool _hasValue;
        private ListViewDataItemGroup _group;
        private ToggleState _checkState;
        private bool _enabled = true;
        private Font _font;
        private Color _foreColor = Color.Empty;
        private Color _backColor = Color.Empty;
        private Color _borderColor = Color.Empty;
        private Image _image;
        private ContentAlignment _textAlignment = ContentAlignment.MiddleLeft;

        /// <summary>
        /// Creates an item without text.
        /// </summary>
        public ListViewDataItem()
        {
        }

        /// <summary>
        /// Creates an item with the given text.
        /// </summary>
        public ListViewDataItem(string text)
        {
            _text = text;
        }

        /// <summary>
        /// Creates an item for a value; its text is the value's text.
        /// </summary>
        public ListViewDataItem(object value)
        {
            _value = value;
            _hasValue = true;
        }

        /// <summary>
        /// Creates an item with the given text and the values of the columns, by position.
        /// </summary>
        public ListViewDataItem(string text, string[] values)
            : this(text)
        {
            if (values == null)
            {
                return;
            }

            for (var i = 0; i < values.Length; i++)
            {
                _indexedValues[i] = values[i];
            }
        }

        /// <summary>The text shown (for a bound item, the display member of its data object).</summary>
        public string Text
        {
            get
            {
                if (DataBoundItem != null && Owner != null)
                {
                    return Owner.GetBoundText(this);
                }

                return _text ?? (_hasValue ? Convert.ToString(_value) : string.Empty);
            }

            set
            {
                _text = value;
                OnChanged();
            }
        }

        /// <summary>The value the item stands for: its data object (or value member), the value it was made for, or its text.</summary>
        public object Value
        {
            get
            {
                if (DataBoundItem != null)
                {
                    return DataBoundItem;
                }

                return _hasValue ? _value : _text;
            }

            set
            {
                _value = value;
                _hasValue = true;
                OnChanged();
            }
        }

        /// <summary>A key the caller attaches.</summary>
        public object Key { get; set; }

        /// <summary>Data the caller attaches.</summary>
        public object Tag { get; set; }

        /// <summary>The data object the item was made from, when the list is bound; otherwise null.</summary>
        public object DataBoundItem { get; internal set; }

        /// <summary>The group the item shows in.</summary>
        public ListViewDataItemGroup Group
        {
            get => _group;
            set
            {
                _group = value;
                OnChanged(true);
            }
        }

        /// <summary>The state of the item's check box.</summary>
        public ToggleState CheckState
        {
            get => _checkState;
            set
            {
                if (_checkState == value)
                {
                    return;
                }

                _checkState = value;
                OnChanged();
                Owner?.OnItemCheckedChanged(this);
            }
        }

        /// <summary>Whether the item's check box is checked.</summary>
        public bool Checked
        {
            get => _checkState == ToggleState.On;
            set => CheckState = value ? ToggleState.On : ToggleState.Off;
        }

        /// <summary>Whether the item can be selected; a disabled item shows greyed.</summary>
        public bool Enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                OnChanged();
            }
        }

        /// <summary>The font of the text; null takes the list's.</summary>
        public Font Font
        {
            get => _font;
            set
            {
                _font = value;
                OnChanged(true);
            }
        }

        /// <summary>The colour of the text; empty takes the list's.</summary>
        public Color ForeColor
        {
            get => _foreColor;
            set
            {
                _foreColor = value;
                OnChanged();
            }
        }

        /// <summary>The background colour; empty draws none.</summary>
        public Color BackColor
        {
            get => _backColor;
            set
            {
                _backColor = value;
                OnChanged();
            }
        }

        /// <summary>The colour of a border around the item; empty draws none.</summary>
        public Color BorderColor
        {
            get => _borderColor;
            set
            {
                _borderColor = value;
                OnChanged();
            }
        }

        /// <summary>The image shown before the text.</summary>
        public Image Image
        {
            get => _image;
            set
            {
                _image = value;
                OnChanged(true);
            }
        }

        /// <summary>Where the text sits.</summary>
        public ContentAlignment TextAlignment
        {
            get => _textAlignment;
            set
            {
                _textAlignment = value;
                OnChanged();
            }
        }

        /// <summary>Whether the item is selected.</summary>
        public bool Selected => Owner != null && Owner.SelectedItems.Contains(this);

        /// <summary>The list the item belongs to, or null.</summary>
        internal RadListViewElement Owner { get; set; }

        /// <summary>The element that shows the item (created when first needed).</summary>
        internal BaseListViewVisualItem VisualItem { get; set; }

        /// <summary>The change counter of the list when the item last changed.</summary>
        internal long ChangeStamp { get; set; }

        /// <summary>
        /// The value of the column with the given name (or, outside a list, the value stored under that name).
        /// </summary>
        public object this[string name]
        {
            get
            {
                var column = Owner?.Columns[name];
                return column != null ? this[column] : _namedValues.TryGetValue(name, out var value) ? value : null;
            }

            set
            {
                var column = Owner?.Columns[name];
                if (column != null)
                {
                    this[column] = value;
                    return;
                }

                _namedValues[name] = value;
                OnChanged();
            }
        }

        /// <summary>
        /// The value of the column at the given position (or, outside a list, the value stored at that position).
        /// </summary>
        public object this[int index]
        {
            get
            {
                var columns = Owner?.Columns;
                if (columns != null && index >= 0 && index < columns.Count)
                {
                    return this[columns[index]];
                }

                return _indexedValues.TryGetValue(index, out var value) ? value : null;
            }

            set
            {
                var columns = Owner?.Columns;
                if (columns != null && index >= 0 && index < columns.Count)
                {
                    this[columns[index]] = value;
                    return;
                }

                _indexedValues[index] = value;
                OnChanged();
            }
        }

        /// <summary>
        /// The value of a column: one set for it (by name or position), else the bound data object's member
        /// of the column's name.
        /// </summary>
        public object this[ListViewDetailColumn column]
        {
            get
            {
                if (column == null)
                {
                    return null;
                }

                if (column.Name != null && _namedValues.TryGetValue(column.Name, out var named))
                {
                    return named;
                }

                var index = Owner?.Columns.IndexOf(column) ?? -1;
                if (index >= 0 && _indexedValues.TryGetValue(index, out var indexed))
                {
                    return indexed;
                }

                return DataBoundItem != null && Owner != null ? Owner.GetBoundValue(this, column.Name) : null;
            }

            set
            {
                if (column?.Name == null)
                {
                    return;
                }

                var index = Owner?.Columns.IndexOf(column) ?? -1;
                if (index >= 0)
                {
                    _indexedValues.Remove(index);
                }

                _namedValues[column.Name] = value;
                OnChanged();
            }
        }

        /// <summary>
        /// Takes the item out of its list and drops its element.
        /// </summary>
        public void Dispose()
        {
            Owner?.Items.Remove(this);
            if (VisualItem != null)
            {
                VisualItem.Parent?.Children.Remove(VisualItem);
                VisualItem.Dispose();
                VisualItem = null;
            }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return Text;
        }

        private void OnChanged(bool layout = false)
        {
            Owner?.OnItemChanged(this, layout);
        }
    }
}
