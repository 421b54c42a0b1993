using System.Collections.Generic;

namespace BraviDor.Data.Types
{
    /// <summary>
    /// The rows of a <see cref="Table"/>, in the order they were added.
    /// </summary>
    public class TableRowDataList : List<TableRowData>
    {
        public void Add(string key, string value)
        {
            Add(new TableRowData(key, value));
        }
    }
}
