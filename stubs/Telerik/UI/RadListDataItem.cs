// Stand-in for Telerik UI for WinForms: one item of a list control or drop-down list.
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// One item of a list: its text, value and, in a bound list, the data object it shows.
    /// </summary>
    public class RadListDataItem : IDisposable
    {
        private string _text;
        private object _value;
        private bool _hasValue;

        /// <summary>
        /// Creates an item without text.
        /// </summary>
        public RadListDataItem()
        {
            _text = string.Empty;
        }

        /// <summary>
        /// Creates an item with the given text.
        /// </summary>
        public RadListDataItem(string text)
        {
            _text = text ?? string.Empty;
        }

        /// <summary>
        /// Creates an item with the given text and value.
        /// </summary>
        public RadListDataItem(string text, object value)
            : this(text)
        {
            Value = value;
        }

        /// <summary>The list that holds the item, or null.</summary>
        public RadListElement Owner { get; internal set; }

        /// <summary>The item's text.</summary>
        public string Text
        {
            get => _text;
            set
            {
                _text = value ?? string.Empty;
                Owner?.OnItemChanged(this);
            }
        }

        /// <summary>
        /// The item's value: the value set, else (bound) the data object's ValueMember or the object itself,
        /// else the text.
        /// </summary>
        public object Value
        {
            get
            {
                if (_hasValue)
                {
                    return _value;
                }

                if (DataBoundItem != null)
                {
                    return Owner?.GetMemberValue(DataBoundItem, Owner.ValueMember) ?? DataBoundItem;
                }

                return _text;
            }
            set
            {
                _value = value;
                _hasValue = true;
            }
        }

        /// <summary>The data object the item shows, in a bound list.</summary>
        public object DataBoundItem { get; internal set; }

        /// <summary>Data the caller attaches.</summary>
        public object Tag { get; set; }

        /// <summary>The item's image.</summary>
        public Image Image { get; set; }

        /// <summary>Whether the item can be chosen.</summary>
        public bool Enabled { get; set; } = true;

        /// <summary>Whether the item is selected; setting it selects it (alone, in a single-selection list) or unselects it.</summary>
        public bool Selected
        {
            get => Owner != null && Owner.SelectedItems.Contains(this);
            set
            {
                var owner = Owner;
                if (owner == null || value == Selected)
                {
                    return;
                }

                var selection = owner.SelectedItems.ToList();
                if (value)
                {
                    if (owner.SelectionMode == System.Windows.Forms.SelectionMode.One)
                    {
                        selection.Clear();
                    }

                    selection.Add(this);
                }
                else
                {
                    selection.Remove(this);
                }

                owner.SetSelection(selection);
            }
        }

        /// <summary>What the list shows for the item: its text.</summary>
        public object DisplayValue => _text;

        /// <summary>Whether the item was disposed.</summary>
        public bool IsDisposed { get; private set; }

        /// <summary>The item's position in its list, or -1.</summary>
        public int RowIndex => Owner?.Items.IndexOf(this) ?? -1;

        /// <summary>
        /// Lets go of the data object and image the item refers to.
        /// </summary>
        public void Dispose()
        {
            DataBoundItem = null;
            Image = null;
            Tag = null;
            IsDisposed = true;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return _text;
        }
    }
}
