using System;
using System.Collections.Generic;
using System.Linq;

namespace BraviDor.Data.Types
{
    /// <summary>
    /// Value of a list setting whose entries the user adds and removes (texts or targets).
    /// </summary>
    public class EditableList<T> : ICloneable
    {
        public List<T> Items { get; set; } = new List<T>();

        /// <summary>
        /// The entries, comma separated (a target by its name), as the list shows them.
        /// </summary>
        public override string ToString()
        {
            return string.Join(", ", Items);
        }

        /// <summary>
        /// Copies the list; entries that can be cloned (targets) are cloned too.
        /// </summary>
        public object Clone()
        {
            return new EditableList<T>
            {
                Items = Items?.Select(item => item is ICloneable cloneable ? (T)cloneable.Clone() : item).ToList()
            };
        }
    }
}
