// Stand-in for PowerShell (System.Management.Automation): a thread-safe collection that a
// pipeline fills while it runs.
using System.Collections;
using System.Collections.ObjectModel;

namespace System.Management.Automation
{
    /// <summary>
    /// Items written to a stream; <see cref="ReadAll"/> takes them out.
    /// </summary>
    public class PSDataCollection<T> : IEnumerable<T>
    {
        private readonly List<T> _items = new List<T>();

        public int Count
        {
            get
            {
                lock (_items)
                {
                    return _items.Count;
                }
            }
        }

        public void Add(T item)
        {
            lock (_items)
            {
                _items.Add(item);
            }
        }

        /// <summary>
        /// Returns the items written so far and removes them from the collection.
        /// </summary>
        public Collection<T> ReadAll()
        {
            lock (_items)
            {
                var all = new Collection<T>(_items.ToList());
                _items.Clear();
                return all;
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            lock (_items)
            {
                return _items.ToList().GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
