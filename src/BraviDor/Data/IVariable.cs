using System;
using System.Collections.Generic;

namespace BraviDor.Data
{
    /// <summary>
    /// A setting as the editors see it: a variable definition with its value, or an override of
    /// one. <see cref="Type"/> is the exact type of <see cref="Value"/>; <see cref="Entity"/> is the
    /// stored object behind it (a <see cref="Variable"/> or an <see cref="OverriddenVariable"/>).
    /// </summary>
    public interface IVariable : ICloneable
    {
        Guid Id { get; set; }

        Guid ParentId { get; set; }

        string Name { get; set; }

        string FriendlyName { get; set; }

        string Description { get; set; }

        Type Type { get; set; }

        object Value { get; set; }

        string VariableDisplayGroup { get; set; }

        int DisplayOrderNumber { get; set; }

        ConfigurationCategory ConfigurationCategory { get; set; }

        List<VariableFilter> VariableFilters { get; set; }

        List<Scope> OverrideRules { get; set; }

        VariableScope VariableScope { get; set; }

        bool HasPendingChanges { get; set; }

        object Entity { get; }
    }
}
