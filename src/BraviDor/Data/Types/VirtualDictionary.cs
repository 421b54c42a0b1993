/*
 * Wraps a private Dictionary and forwards each IDictionary member to it, with most members virtual
 * so a subclass can intercept them. Only the pair-based ICollection Add is routed through the
 * virtual Add. The pair-based Contains, CopyTo and Remove and the enumerator go straight to the
 * inner dictionary, so they never consult overrides of ContainsKey, Remove or TryGetValue.
 */
using System.Collections;
using System.Collections.Generic;

namespace BraviDor.Data.Types
{
    /// <summary>
    /// A dictionary whose members can be overridden (unlike <see cref="Dictionary{TKey,TValue}"/>),
    /// so a derived class can change how entries are added or removed.
    /// </summary>
    public class VirtualDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> _inner = new Dictionary<TKey, TValue>();

        /// <summary>
        /// Reading a missing key throws KeyNotFoundException. Setting adds or replaces directly in
        /// the inner dictionary without calling Add, so an override of Add does not see entries set
        /// this way.
        /// </summary>
        public virtual TValue this[TKey key]
        {
            get => _inner[key];
            set => _inner[key] = value;
        }

        /// <summary>
        /// These are live views of the inner dictionary, not snapshots.
        /// </summary>
        public virtual ICollection<TKey> Keys => _inner.Keys;

        public virtual ICollection<TValue> Values => _inner.Values;

        public virtual int Count => _inner.Count;

        public bool IsReadOnly => false;

        public virtual void Add(TKey key, TValue value)
        {
            _inner.Add(key, value);
        }

        public virtual bool ContainsKey(TKey key)
        {
            return _inner.ContainsKey(key);
        }

        public virtual bool Remove(TKey key)
        {
            return _inner.Remove(key);
        }

        public virtual bool TryGetValue(TKey key, out TValue value)
        {
            return _inner.TryGetValue(key, out value);
        }

        public virtual void Clear()
        {
            _inner.Clear();
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return _inner.GetEnumerator();
        }

        void ICollection<KeyValuePair<TKey, TValue>>.Add(KeyValuePair<TKey, TValue> item)
        {
            Add(item.Key, item.Value);
        }

        bool ICollection<KeyValuePair<TKey, TValue>>.Contains(KeyValuePair<TKey, TValue> item)
        {
            return ((ICollection<KeyValuePair<TKey, TValue>>)_inner).Contains(item);
        }

        void ICollection<KeyValuePair<TKey, TValue>>.CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<TKey, TValue>>)_inner).CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Removes the entry only when both its key and its value match.
        /// </summary>
        bool ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item)
        {
            return ((ICollection<KeyValuePair<TKey, TValue>>)_inner).Remove(item);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
