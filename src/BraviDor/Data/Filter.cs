using System;

namespace BraviDor.Data
{
    /// <summary>
    /// A named filter expression of the environment, offered when building auto-add rules and
    /// action-set filters.
    /// </summary>
    [Serializable]
    public class Filter
    {
        public string Name { get; set; }

        public string FilterExpression { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
