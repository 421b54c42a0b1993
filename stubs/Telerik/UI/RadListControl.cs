// Stand-in for Telerik UI for WinForms: the list box.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A list box: the items, binding, order and selection live in <see cref="ListElement"/> (GetChildAt(0));
    /// a hosted WinForms list box shows them (text and image, at <see cref="ItemHeight"/>) and takes the
    /// user's selection. Hit tests over an item return its <see cref="RadListVisualItem"/>.
    /// </summary>
    public class RadListControl : RadControl
    {
        private readonly ListBox _listBox;
        private readonly Dictionary<RadListDataItem, RadListVisualItem> _visualItems = new Dictionary<RadListDataItem, RadListVisualItem>();
        private RadListElement _listElement;
        private bool _syncing;

        /// <summary>
        /// Creates the list.
        /// </summary>
        public RadListControl()
        {
            _listBox = new ListBox { DrawMode = DrawMode.OwnerDrawFixed, IntegralHeight = false, ItemHeight = _listElement.ItemHeight };
            HostControl(_listBox);
            _listBox.DrawItem += DrawListItem;
            _listBox.SelectedIndexChanged += (sender, e) => ReadSelection();
            _listElement.ItemsChanged += (sender, e) => FillListBox();
            _listElement.SelectedItemsChanged += (sender, e) => ShowSelection();
            _listElement.SelectedIndexChanged += (sender, e) =>
            {
                ShowSelection();
                OnSelectedIndexChanged(e);
            };
            _listElement.SelectedValueChanged += (sender, e) => SelectedValueChanged?.Invoke(this, e);
        }

        /// <summary>Raised when the (first) selected position changes.</summary>
        public event PositionChangedEventHandler SelectedIndexChanged;

        /// <summary>Raised when the selected value changes.</summary>
        public event EventHandler SelectedValueChanged;

        /// <summary>The list element.</summary>
        [Browsable(false)]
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

        /// <summary>The position of the first selected item, or -1.</summary>
        public int SelectedIndex
        {
            get => _listElement.SelectedIndex;
            set => _listElement.SelectedIndex = value;
        }

        /// <summary>The first selected item, or null; null clears the selection.</summary>
        public RadListDataItem SelectedItem
        {
            get => _listElement.SelectedItem;
            set => _listElement.SelectedItem = value;
        }

        /// <summary>The selected items.</summary>
        public ReadOnlyCollection<RadListDataItem> SelectedItems => _listElement.SelectedItems;

        /// <summary>The selected item's value.</summary>
        public object SelectedValue
        {
            get => _listElement.SelectedValue;
            set => _listElement.SelectedValue = value;
        }

        /// <summary>How many items can be selected at once.</summary>
        public SelectionMode SelectionMode
        {
            get => _listElement.SelectionMode;
            set
            {
                _listElement.SelectionMode = value;
                _listBox.SelectionMode = value;
            }
        }

        /// <summary>How the items are ordered by text.</summary>
        public SortStyle SortStyle
        {
            get => _listElement.SortStyle;
            set => _listElement.SortStyle = value;
        }

        /// <summary>The height of an item, in pixels.</summary>
        public int ItemHeight
        {
            get => _listElement.ItemHeight;
            set
            {
                _listElement.ItemHeight = value;
                _listBox.ItemHeight = Math.Max(1, value);
            }
        }

        /// <summary>The most items the list is meant to hold (kept).</summary>
        public int ItemLimit { get; set; }

        /// <summary>The style name of the edit panel (kept).</summary>
        public string EditPanelStyle { get; set; }

        /// <summary>Whether the vertical scroll bar always shows.</summary>
        public bool ShowScrollbars
        {
            get => _listBox.ScrollAlwaysVisible;
            set => _listBox.ScrollAlwaysVisible = value;
        }

        /// <inheritdoc />
        protected override Size DefaultSize => new Size(120, 95);

        /// <summary>
        /// Holds list changes until <see cref="EndUpdate"/>.
        /// </summary>
        public void BeginUpdate()
        {
            _listElement.BeginUpdate();
        }

        /// <summary>
        /// Shows the changes held back.
        /// </summary>
        public void EndUpdate()
        {
            _listElement.EndUpdate();
        }

        /// <summary>Raises <see cref="SelectedIndexChanged"/>.</summary>
        protected virtual void OnSelectedIndexChanged(PositionChangedEventArgs e)
        {
            SelectedIndexChanged?.Invoke(this, e);
        }

        /// <inheritdoc />
        protected override void CreateChildItems(RadElement parent)
        {
            base.CreateChildItems(parent);
            _listElement = new RadListElement();
            parent.Children.Add(_listElement);
        }

        /// <summary>
        /// The visual item of the list item under the point, if any.
        /// </summary>
        protected override RadElement HitTestElement(Point location)
        {
            var point = new Point(location.X - _listBox.Left, location.Y - _listBox.Top);
            var index = _listBox.IndexFromPoint(point);
            if (index < 0 || index >= _listElement.Items.Count || !_listBox.GetItemRectangle(index).Contains(point))
            {
                return null;
            }

            var item = _listElement.Items[index];
            if (!_visualItems.TryGetValue(item, out var visual))
            {
                visual = new RadListVisualItem { Data = item };
                _visualItems[item] = visual;
            }

            visual.Text = item.Text;
            return visual;
        }

        /// <inheritdoc />
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            if (_listBox != null)
            {
                _listBox.BackColor = BackColor;
            }
        }

        /// <inheritdoc />
        protected override void OnElementPropertyChanged(RadElement element, RadPropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(element, e);
            if (_listBox != null && element == _listElement && e.Property == RadElement.PaddingProperty)
            {
                Padding = (Padding)e.NewValue;
            }
        }

        private void DrawListItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= _listElement.Items.Count)
            {
                return;
            }

            e.DrawBackground();
            var item = _listElement.Items[e.Index];
            var bounds = e.Bounds;
            if (item.Image != null)
            {
                e.Graphics.DrawImage(item.Image, bounds.X + 2, bounds.Y + (bounds.Height - item.Image.Height) / 2);
                bounds = new Rectangle(bounds.X + item.Image.Width + 4, bounds.Y, Math.Max(0, bounds.Width - item.Image.Width - 4), bounds.Height);
            }

            var selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            var color = !item.Enabled ? SystemColors.GrayText : selected ? SystemColors.HighlightText : e.ForeColor;
            TextRenderer.DrawText(e.Graphics, item.Text, e.Font, bounds, color, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
            e.DrawFocusRectangle();
        }

        private void FillListBox()
        {
            _syncing = true;
            try
            {
                _listBox.BeginUpdate();
                _listBox.Items.Clear();
                foreach (var item in _listElement.Items)
                {
                    _listBox.Items.Add(item.Text);
                }

                _listBox.EndUpdate();
                foreach (var stale in _visualItems.Keys.Where(key => key.Owner != _listElement).ToList())
                {
                    _visualItems.Remove(stale);
                }
            }
            finally
            {
                _syncing = false;
            }

            ShowSelection();
        }

        private void ReadSelection()
        {
            if (_syncing)
            {
                return;
            }

            _syncing = true;
            try
            {
                var selected = _listBox.SelectedIndices.Cast<int>()
                    .Where(index => index < _listElement.Items.Count)
                    .Select(index => _listElement.Items[index])
                    .ToList();
                _listElement.SetSelection(selected);
            }
            finally
            {
                _syncing = false;
            }
        }

        private void ShowSelection()
        {
            if (_syncing || _listBox == null || _listBox.Items.Count != _listElement.Items.Count)
            {
                return;
            }

            _syncing = true;
            try
            {
                if (_listBox.SelectionMode == SelectionMode.One)
                {
                    _listBox.SelectedIndex = _listElement.SelectedIndex;
                }
                else if (_listBox.SelectionMode != SelectionMode.None)
                {
                    for (var i = 0; i < _listElement.Items.Count; i++)
                    {
                        var wanted = _listElement.SelectedItems.Contains(_listElement.Items[i]);
                        if (_listBox.GetSelected(i) != wanted)
                        {
                            _listBox.SetSelected(i, wanted);
                        }
                    }
                }
            }
            finally
            {
                _syncing = false;
            }
        }
    }
}
