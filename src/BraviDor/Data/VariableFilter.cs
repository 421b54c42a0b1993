using System;
using BraviDor.Data.Variables;

namespace BraviDor.Data
{
    /// <summary>
    /// A conditional value of a setting: <see cref="Value"/> applies where
    /// <see cref="FilterExpression"/> matches; of several matching filters the one with the
    /// highest <see cref="Priority"/> wins.
    /// </summary>
    [Serializable]
    public class VariableFilter : ICloneable
    {
        public VariableFilter()
        {
        }

        /// <summary>
        /// A conditional value for the given setting (the setting is not kept; the filter is added
        /// to its list by the caller).
        /// </summary>
        public VariableFilter(IVariable owner, string filterExpression, object value, int priority)
        {
            FilterExpression = filterExpression;
            Value = value;
            Priority = priority;
        }

        public string FilterExpression { get; set; } = string.Empty;

        public object Value { get; set; }

        public int Priority { get; set; }

        public object Clone()
        {
            return new VariableFilter
            {
                FilterExpression = FilterExpression,
                Value = VariableValues.Clone(Value),
                Priority = Priority
            };
        }
    }
}
