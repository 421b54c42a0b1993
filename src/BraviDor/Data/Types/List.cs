using System;
using System.Collections.Generic;

namespace BraviDor.Data.Types
{
    /// <summary>
    /// Value of a choice setting: the chosen value and the values the user may choose from.
    /// </summary>
    public class List : ICloneable
    {
        public string Value { get; set; } = string.Empty;

        public List<string> PossibleValues { get; set; } = new List<string>();

        /// <summary>
        /// The chosen value, as the choice box shows it.
        /// </summary>
        public override string ToString()
        {
            return Value;
        }

        public object Clone()
        {
            return new List
            {
                Value = Value,
                PossibleValues = PossibleValues == null ? null : new List<string>(PossibleValues)
            };
        }
    }
}
