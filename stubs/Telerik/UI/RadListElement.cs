// Stand-in for Telerik UI for WinForms: the list behind a list control or drop-down list: items, binding
// and selection.
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The list behind a <see cref="RadListControl"/> or a drop-down list: its items (added one by one or made
    /// from <see cref="DataSource"/> with <see cref="DisplayMember"/> and <see cref="ValueMember"/>), their order
    /// (<see cref="SortStyle"/>) and the selection. The control that shows it follows
    /// <see cref="ItemsChanged"/> and <see cref="SelectedIndexChanged"/>.
    /// </summary>
    public class RadListElement : VisualElement
    {
        private readonly RadListDataItemCollection _items;
        private readonly List<RadListDataItem> _selectedItems = new List<RadListDataItem>();
        private readonly ReadOnlyCollection<RadListDataItem> _selectedItemsView;
        private object _dataSource;
        private IBindingList _boundList;
        private string _displayMember;
        private string _valueMember;
        private SortStyle _sortStyle;
        private int _selectedIndex = -1;
        private int _updateCount;
        private bool _itemsChangedPending;

        /// <summary>
        /// Creates an empty list.
        /// </summary>
        public RadListElement()
        {
            _items = new RadListDataItemCollection(this);
            _selectedItemsView = new ReadOnlyCollection<RadListDataItem>(_selectedItems);
        }

        /// <summary>Raised when the items or their texts change.</summary>
        public event EventHandler ItemsChanged;

        /// <summary>Raised when the selected position changes.</summary>
        public event PositionChangedEventHandler SelectedIndexChanged;

        /// <summary>Raised when the selected value changes.</summary>
        public event EventHandler SelectedValueChanged;

        /// <summary>Raised when the set of selected items changes.</summary>
        public event EventHandler SelectedItemsChanged;

        /// <summary>The items.</summary>
        public RadListDataItemCollection Items => _items;

        /// <summary>The selected items, first selected first.</summary>
        public ReadOnlyCollection<RadListDataItem> SelectedItems => _selectedItemsView;

        /// <summary>How many items can be selected at once.</summary>
        public SelectionMode SelectionMode { get; set; } = SelectionMode.One;

        /// <summary>The height of an item, in pixels.</summary>
        public int ItemHeight { get; set; } = 18;

        /// <summary>The data the items are made from (a list, an array, a binding list); null unbinds.</summary>
        public object DataSource
        {
            get => _dataSource;
            set
            {
                if (_boundList != null)
                {
                    _boundList.ListChanged -= OnBoundListChanged;
                    _boundList = null;
                }

                _dataSource = value;
                _boundList = (value is IListSource source ? source.GetList() : value) as IBindingList;
                if (_boundList != null)
                {
                    _boundList.ListChanged += OnBoundListChanged;
                }

                Rebind(true);
            }
        }

        /// <summary>The property of the data objects shown as text.</summary>
        public string DisplayMember
        {
            get => _displayMember;
            set
            {
                _displayMember = value;
                if (_dataSource != null)
                {
                    Rebind(false);
                }
            }
        }

        /// <summary>The property of the data objects used as value.</summary>
        public string ValueMember
        {
            get => _valueMember;
            set => _valueMember = value;
        }

        /// <summary>How the items are ordered by text.</summary>
        public SortStyle SortStyle
        {
            get => _sortStyle;
            set
            {
                _sortStyle = value;
                ApplySort();
                OnItemsChanged();
            }
        }

        /// <summary>The position of the (first) selected item, or -1.</summary>
        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                if (value < 0 || value >= _items.Count)
                {
                    SetSelection(Array.Empty<RadListDataItem>());
                    return;
                }

                SetSelection(new[] { _items[value] });
            }
        }

        /// <summary>The (first) selected item, or null; null clears the selection.</summary>
        public RadListDataItem SelectedItem
        {
            get => _selectedIndex >= 0 && _selectedIndex < _items.Count ? _items[_selectedIndex] : null;
            set => SetSelection(value == null ? Array.Empty<RadListDataItem>() : new[] { value });
        }

        /// <summary>The value of the selected item; setting it selects the first item with that value.</summary>
        public object SelectedValue
        {
            get => SelectedItem?.Value;
            set
            {
                var item = _items.FirstOrDefault(candidate => Equals(candidate.Value, value));
                SelectedItem = item;
            }
        }

        /// <summary>
        /// Holds change notices until <see cref="EndUpdate"/>.
        /// </summary>
        public void BeginUpdate()
        {
            _updateCount++;
        }

        /// <summary>
        /// Ends a batch of changes and sends the notice held back.
        /// </summary>
        public void EndUpdate()
        {
            if (_updateCount > 0)
            {
                _updateCount--;
            }

            if (_updateCount == 0 && _itemsChangedPending)
            {
                OnItemsChanged();
            }
        }

        /// <summary>
        /// Selects the given items (a control's own selection, or a caller's) and reports the change.
        /// </summary>
        public void SetSelection(IEnumerable<RadListDataItem> items)
        {
            var wanted = items.Where(item => item != null && item.Owner == this).Distinct().ToList();
            if (SelectionMode == SelectionMode.One && wanted.Count > 1)
            {
                wanted.RemoveRange(1, wanted.Count - 1);
            }

            if (SelectionMode == SelectionMode.None)
            {
                wanted.Clear();
            }

            var oldValue = SelectedValue;
            var sameItems = wanted.Count == _selectedItems.Count && wanted.All(_selectedItems.Contains);
            _selectedItems.Clear();
            _selectedItems.AddRange(wanted);
            var newIndex = wanted.Count > 0 ? _items.IndexOf(wanted[0]) : -1;
            var indexChanged = newIndex != _selectedIndex;
            _selectedIndex = newIndex;
            if (!sameItems)
            {
                SelectedItemsChanged?.Invoke(this, EventArgs.Empty);
            }

            if (indexChanged)
            {
                SelectedIndexChanged?.Invoke(this, new PositionChangedEventArgs(newIndex));
            }

            if (!Equals(oldValue, SelectedValue))
            {
                SelectedValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reads a property of a data object by name; with no name, the object itself.
        /// </summary>
        internal object GetMemberValue(object dataItem, string member)
        {
            if (dataItem == null || string.IsNullOrEmpty(member))
            {
                return dataItem;
            }

            var property = TypeDescriptor.GetProperties(dataItem).Find(member, true);
            return property != null ? property.GetValue(dataItem) : dataItem;
        }

        internal void OnItemChanged(RadListDataItem item)
        {
            OnItemsChanged();
        }

        internal void OnItemsChanged()
        {
            if (_updateCount > 0)
            {
                _itemsChangedPending = true;
                return;
            }

            _itemsChangedPending = false;
            ApplySort();
            // The selected position is settled before the control refills, so it never points
            // past the items that are left.
            var newIndex = _selectedItems.Count > 0 ? _items.IndexOf(_selectedItems[0]) : -1;
            var indexChanged = newIndex != _selectedIndex;
            _selectedIndex = newIndex;
            ItemsChanged?.Invoke(this, EventArgs.Empty);
            if (indexChanged)
            {
                SelectedIndexChanged?.Invoke(this, new PositionChangedEventArgs(newIndex));
            }
        }

        internal void OnItemRemoved(RadListDataItem item)
        {
            if (item.DataBoundItem != null && _dataSource is IList list && !list.IsReadOnly && !list.IsFixedSize && list.Contains(item.DataBoundItem))
            {
                if (_boundList != null)
                {
                    _boundList.ListChanged -= OnBoundListChanged;
                }

                list.Remove(item.DataBoundItem);
                if (_boundList != null)
                {
                    _boundList.ListChanged += OnBoundListChanged;
                }
            }

            if (_selectedItems.Remove(item))
            {
                SelectedItemsChanged?.Invoke(this, EventArgs.Empty);
            }

            OnItemsChanged();
        }

        internal void OnItemsCleared()
        {
            if (_boundList != null)
            {
                _boundList.ListChanged -= OnBoundListChanged;
                _boundList = null;
            }

            _dataSource = null;
            var hadSelection = _selectedItems.Count > 0;
            _selectedItems.Clear();
            if (hadSelection)
            {
                SelectedItemsChanged?.Invoke(this, EventArgs.Empty);
            }

            OnItemsChanged();
        }

        private void OnBoundListChanged(object sender, ListChangedEventArgs e)
        {
            Rebind(false);
        }

        private void Rebind(bool selectFirst)
        {
            var previous = _selectedItems.Select(item => item.DataBoundItem).ToList();
            if (_dataSource == null)
            {
                _items.Reset(Enumerable.Empty<RadListDataItem>());
            }
            else
            {
                var source = _dataSource is IListSource listSource ? listSource.GetList() : _dataSource as IEnumerable;
                var made = new List<RadListDataItem>();
                if (source != null)
                {
                    foreach (var dataItem in source)
                    {
                        made.Add(new RadListDataItem(Convert.ToString(GetMemberValue(dataItem, _displayMember))) { DataBoundItem = dataItem });
                    }
                }

                _items.Reset(made);
            }

            _selectedItems.Clear();
            _selectedIndex = -1;
            var oldUpdate = _updateCount;
            _updateCount = 0;
            OnItemsChanged();
            _updateCount = oldUpdate;
            var reselect = _items.Where(item => previous.Contains(item.DataBoundItem)).ToList();
            if (reselect.Count == 0 && selectFirst && _items.Count > 0)
            {
                reselect.Add(_items[0]);
            }

            SetSelection(reselect);
        }

        private void ApplySort()
        {
            if (_sortStyle == SortStyle.None || _items.Count < 2)
            {
                return;
            }

            var sorted = _sortStyle == SortStyle.Ascending
                ? _items.OrderBy(item => item.Text, StringComparer.CurrentCultureIgnoreCase).ToList()
                : _items.OrderByDescending(item => item.Text, StringComparer.CurrentCultureIgnoreCase).ToList();
            if (!sorted.SequenceEqual(_items))
            {
                _items.Reset(sorted);
            }
        }
    }
}
