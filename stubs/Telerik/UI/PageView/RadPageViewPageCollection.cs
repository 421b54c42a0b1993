// Stand-in for Telerik UI for WinForms: the pages of a page view.
using System.Collections;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The pages of a page view, in tab order. Adding the first page selects it; removing the selected page
    /// selects a neighbour.
    /// </summary>
    public class RadPageViewPageCollection : IEnumerable<RadPageViewPage>
    {
        private readonly RadPageView _owner;
        private readonly List<RadPageViewPage> _pages = new List<RadPageViewPage>();

        internal RadPageViewPageCollection(RadPageView owner)
        {
            _owner = owner;
        }

        /// <summary>How many pages there are.</summary>
        public int Count => _pages.Count;

        /// <summary>The page at an index.</summary>
        public RadPageViewPage this[int index] => _pages[index];

        /// <summary>The first page with the given name, or null.</summary>
        public RadPageViewPage this[string name] => _pages.FirstOrDefault(page => page.Name == name);

        /// <summary>
        /// Adds a page at the end.
        /// </summary>
        public void Add(RadPageViewPage page)
        {
            Insert(_pages.Count, page);
        }

        /// <summary>
        /// Inserts a page at an index.
        /// </summary>
        public void Insert(int index, RadPageViewPage page)
        {
            if (_pages.Contains(page))
            {
                return;
            }

            page.Owner?.Pages.Remove(page);
            _pages.Insert(index, page);
            _owner.OnPageAdded(page, index);
        }

        /// <summary>
        /// Removes a page; returns whether it was there.
        /// </summary>
        public bool Remove(RadPageViewPage page)
        {
            var index = _pages.IndexOf(page);
            if (index < 0)
            {
                return false;
            }

            _pages.RemoveAt(index);
            _owner.OnPageRemoved(page, index);
            return true;
        }

        /// <summary>
        /// Removes the page at an index.
        /// </summary>
        public void RemoveAt(int index)
        {
            Remove(_pages[index]);
        }

        /// <summary>
        /// Removes all pages.
        /// </summary>
        public void Clear()
        {
            for (var i = _pages.Count - 1; i >= 0; i--)
            {
                RemoveAt(i);
            }
        }

        /// <summary>
        /// Whether the page is in the view.
        /// </summary>
        public bool Contains(RadPageViewPage page)
        {
            return _pages.Contains(page);
        }

        /// <summary>
        /// The index of a page, or -1.
        /// </summary>
        public int IndexOf(RadPageViewPage page)
        {
            return _pages.IndexOf(page);
        }

        /// <inheritdoc />
        public IEnumerator<RadPageViewPage> GetEnumerator()
        {
            return _pages.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
