using System;
using System.Collections.Generic;
using BraviDor.Data.Types;

namespace BraviDor.Data
{
    /// <summary>
    /// A managed computer and the collection it belongs to (Guid.Empty: none).
    /// </summary>
    public class Computer : IAMObject
    {
        public Guid Id { get; set; }

        public string Name { get; set; } = string.Empty;

        public Guid CollectionId { get; set; }

        /// <summary>
        /// Values of settings overridden for this computer.
        /// </summary>
        public List<OverriddenVariable> OverriddenVariables { get; set; } = new List<OverriddenVariable>();

        /// <summary>
        /// Overrides found in the computer's file whose variable no longer exists.
        /// </summary>
        public List<OverriddenVariable> ObsoleteOverriddenVariables { get; set; } = new List<OverriddenVariable>();

        public override string ToString()
        {
            return Name;
        }
    }
}
