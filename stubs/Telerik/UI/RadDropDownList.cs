// Stand-in for Telerik UI for WinForms: the drop-down list.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A drop-down list: the items, binding and selection live in <see cref="DropDownListElement"/>
    /// (GetChildAt(0)); a hosted WinForms combo box shows them and takes the user's choice or typing.
    /// </summary>
    public class RadDropDownList : RadControl
    {
        private readonly ComboBox _comboBox;
        private RadDropDownListElement _element;
        private bool _syncing;
        private int _textChanges;

        /// <summary>
        /// Creates the drop-down list.
        /// </summary>
        public RadDropDownList()
        {
            _comboBox = new ComboBox { IntegralHeight = false };
            HostControl(_comboBox);
            _comboBox.SelectedIndexChanged += (sender, e) =>
            {
                if (!_syncing)
                {
                    _element.SelectedIndex = _comboBox.SelectedIndex;
                }
            };
            _comboBox.TextChanged += (sender, e) =>
            {
                _textChanges++;
                OnTextChanged(e);
            };
            _element.ListElement.ItemsChanged += (sender, e) => FillComboBox();
            _element.SelectedIndexChanged += (sender, e) =>
            {
                ShowSelection();
                OnSelectedIndexChanged(e);
            };
            _element.SelectedValueChanged += (sender, e) => SelectedValueChanged?.Invoke(this, e);
            ApplyDropDownStyle();
        }

        /// <summary>Raised when the chosen position changes.</summary>
        public event PositionChangedEventHandler SelectedIndexChanged;

        /// <summary>Raised when the chosen value changes.</summary>
        public event EventHandler SelectedValueChanged;

        /// <summary>The main element.</summary>
        [Browsable(false)]
        public RadDropDownListElement DropDownListElement => _element;

        /// <summary>The items.</summary>
        public RadListDataItemCollection Items => _element.Items;

        /// <summary>The data the items are made from; null unbinds.</summary>
        public object DataSource
        {
            get => _element.DataSource;
            set => _element.DataSource = value;
        }

        /// <summary>The property of the data objects shown as text.</summary>
        public string DisplayMember
        {
            get => _element.DisplayMember;
            set => _element.DisplayMember = value;
        }

        /// <summary>The property of the data objects used as value.</summary>
        public string ValueMember
        {
            get => _element.ValueMember;
            set => _element.ValueMember = value;
        }

        /// <summary>The position of the chosen item, or -1.</summary>
        public int SelectedIndex
        {
            get => _element.SelectedIndex;
            set => _element.SelectedIndex = value;
        }

        /// <summary>The chosen item, or null.</summary>
        public RadListDataItem SelectedItem
        {
            get => _element.SelectedItem;
            set => _element.SelectedItem = value;
        }

        /// <summary>The chosen items (none or one).</summary>
        public ReadOnlyCollection<RadListDataItem> SelectedItems => _element.ListElement.SelectedItems;

        /// <summary>The chosen item's value; setting it chooses the item with that value.</summary>
        public object SelectedValue
        {
            get => _element.SelectedValue;
            set => _element.SelectedValue = value;
        }

        /// <summary>Whether text can be typed (DropDown) or only an item chosen (DropDownList).</summary>
        public RadDropDownStyle DropDownStyle
        {
            get => _element.DropDownStyle;
            set => _element.DropDownStyle = value;
        }

        /// <summary>How typing completes items.</summary>
        public AutoCompleteMode AutoCompleteMode
        {
            get => _element.AutoCompleteMode;
            set
            {
                _element.AutoCompleteMode = value;
                _comboBox.AutoCompleteMode = value;
                _comboBox.AutoCompleteSource = value == AutoCompleteMode.None ? AutoCompleteSource.None : AutoCompleteSource.ListItems;
            }
        }

        /// <summary>The property completion matches on.</summary>
        public string AutoCompleteDisplayMember
        {
            get => _element.AutoCompleteDisplayMember;
            set => _element.AutoCompleteDisplayMember = value;
        }

        /// <summary>The property completion returns.</summary>
        public string AutoCompleteValueMember
        {
            get => _element.AutoCompleteValueMember;
            set => _element.AutoCompleteValueMember = value;
        }

        /// <summary>Whether the list opens with an animation (kept).</summary>
        public bool DropDownAnimationEnabled
        {
            get => _element.DropDownAnimationEnabled;
            set => _element.DropDownAnimationEnabled = value;
        }

        /// <summary>How many items the open list shows.</summary>
        public int MaxDropDownItems
        {
            get => _comboBox.MaxDropDownItems;
            set
            {
                _comboBox.MaxDropDownItems = Math.Max(1, value);
                _element.MaxDropDownItems = value;
            }
        }

        /// <summary>The text shown while nothing is chosen (kept).</summary>
        public string NullText
        {
            get => _element.NullText;
            set => _element.NullText = value;
        }

        /// <summary>The chosen item's text, or the typed text.</summary>
        public override string Text
        {
            get => _comboBox != null ? _comboBox.Text : base.Text;
            set
            {
                if (_comboBox != null)
                {
                    // Mono's combo box does not raise TextChanged when the text names the item
                    // already selected while its text was still empty; raise it here then.
                    var before = _comboBox.Text;
                    var changes = _textChanges;
                    _comboBox.Text = value;
                    if (changes == _textChanges && _comboBox.Text != before)
                    {
                        OnTextChanged(EventArgs.Empty);
                    }
                }
                else
                {
                    base.Text = value;
                }
            }
        }

        /// <inheritdoc />
        protected override Size DefaultSize => new Size(125, 20);

        /// <summary>
        /// Holds list changes until <see cref="EndUpdate"/>.
        /// </summary>
        public void BeginUpdate()
        {
            _element.BeginUpdate();
        }

        /// <summary>
        /// Shows the changes held back.
        /// </summary>
        public void EndUpdate()
        {
            _element.EndUpdate();
        }

        /// <summary>
        /// Opens the list.
        /// </summary>
        public void ShowDropDown()
        {
            _comboBox.DroppedDown = true;
        }

        /// <summary>
        /// Closes the list.
        /// </summary>
        public void CloseDropDown()
        {
            _comboBox.DroppedDown = false;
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
            _element = new RadDropDownListElement();
            parent.Children.Add(_element);
        }

        /// <inheritdoc />
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            if (_comboBox != null)
            {
                _comboBox.BackColor = BackColor;
            }
        }

        /// <inheritdoc />
        protected override void OnElementPropertyChanged(RadElement element, RadPropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(element, e);
            if (_comboBox != null && element == _element && e.Property == RadDropDownListElement.DropDownStyleProperty)
            {
                ApplyDropDownStyle();
            }
        }

        private void ApplyDropDownStyle()
        {
            _comboBox.DropDownStyle = _element.DropDownStyle == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            ShowSelection();
        }

        private void FillComboBox()
        {
            _syncing = true;
            try
            {
                _comboBox.BeginUpdate();
                _comboBox.Items.Clear();
                foreach (var item in _element.Items)
                {
                    _comboBox.Items.Add(item.Text);
                }

                _comboBox.EndUpdate();
            }
            finally
            {
                _syncing = false;
            }

            ShowSelection();
        }

        private void ShowSelection()
        {
            if (_comboBox == null)
            {
                return;
            }

            _syncing = true;
            try
            {
                var index = _element.SelectedIndex;
                // While the items change the element reports its new selection only afterwards.
                if (_comboBox.Items.Count != _element.Items.Count || index >= _comboBox.Items.Count)
                {
                    return;
                }

                if (_comboBox.SelectedIndex != index)
                {
                    _comboBox.SelectedIndex = index;
                }
            }
            finally
            {
                _syncing = false;
            }
        }
    }
}
