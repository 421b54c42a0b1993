// Stand-in for Telerik UI for WinForms: a group of list view items.
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A group a list view shows its items under (items name it in their Group), with a header that
    /// expands and collapses it.
    /// </summary>
    public class ListViewDataItemGroup
    {
        private string _text;
        private bool _expanded = true;
        private Color _backColor = Color.Empty;
        private Color _foreColor = Color.Empty;
        private Font _font;

        /// <summary>
        /// Creates a group without text.
        /// </summary>
        public ListViewDataItemGroup()
        {
            _text = string.Empty;
        }

        /// <summary>
        /// Creates a group with the given header text.
        /// </summary>
        public ListViewDataItemGroup(string text)
        {
            _text = text ?? string.Empty;
        }

        /// <summary>The header text.</summary>
        public string Text
        {
            get => _text;
            set
            {
                _text = value ?? string.Empty;
                Owner?.OnGroupsChanged();
            }
        }

        /// <summary>Data the caller attaches.</summary>
        public object Tag { get; set; }

        /// <summary>Whether the group's items show.</summary>
        public bool Expanded
        {
            get => _expanded;
            set
            {
                _expanded = value;
                Owner?.OnGroupsChanged();
            }
        }

        /// <summary>The header's background colour; empty takes the list's header look.</summary>
        public Color BackColor
        {
            get => _backColor;
            set
            {
                _backColor = value;
                Owner?.OnGroupsChanged();
            }
        }

        /// <summary>The header's text colour; empty takes the list's.</summary>
        public Color ForeColor
        {
            get => _foreColor;
            set
            {
                _foreColor = value;
                Owner?.OnGroupsChanged();
            }
        }

        /// <summary>The header's font; null takes the list's, in bold.</summary>
        public Font Font
        {
            get => _font;
            set
            {
                _font = value;
                Owner?.OnGroupsChanged();
            }
        }

        /// <summary>The items of the list that show in this group.</summary>
        public IEnumerable<ListViewDataItem> Items => Owner?.GetGroupItems(this) ?? Enumerable.Empty<ListViewDataItem>();

        /// <summary>The list the group belongs to.</summary>
        internal RadListViewElement Owner { get; set; }

        /// <inheritdoc />
        public override string ToString()
        {
            return _text;
        }
    }
}
