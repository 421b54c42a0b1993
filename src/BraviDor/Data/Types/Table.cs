using System;
using System.Linq;

namespace BraviDor.Data.Types
{
    /// <summary>
    /// Value of a "table" setting: named properties with a text value each.
    /// </summary>
    public class Table : ICloneable
    {
        public TableRowDataList Items { get; set; } = new TableRowDataList();

        /// <summary>
        /// The rows as "property=value", comma separated.
        /// </summary>
        public override string ToString()
        {
            return string.Join(", ", Items.Select(row => row.Key + "=" + row.Value));
        }

        public object Clone()
        {
            var copy = new Table();
            if (Items != null)
            {
                copy.Items.AddRange(Items.Select(row => new TableRowData(row.Key, row.Value)));
            }
            else
            {
                copy.Items = null;
            }

            return copy;
        }
    }
}
