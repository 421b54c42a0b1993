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
