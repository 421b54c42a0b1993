namespace BraviDor.Data.Types
{
    /// <summary>
    /// One row of a <see cref="Table"/>: a property name and its value.
    /// </summary>
    public class TableRowData
    {
        public TableRowData()
        {
        }

        public TableRowData(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; set; }

        public string Value { get; set; }
    }
}
