using System;
using System.Collections.Generic;
using System.Linq;
using BraviDor.Data.Variables;

namespace BraviDor.Data
{
    /// <summary>
    /// The value of a global variable overridden for one collection, package or computer
    /// (<see cref="Scope"/> and <see cref="ScopeElementId"/>). It carries the identity and the
    /// description of its variable; its value and conditional values are its own.
    /// </summary>
    [Serializable]
    public class OverriddenVariable : IVariable
    {
        private object _entity;

        public OverriddenVariable()
        {
        }

        /// <summary>
        /// An override that starts from a copy of the variable's value and conditional values.
        /// </summary>
        public OverriddenVariable(IVariable variable)
        {
            Id = variable.Id;
            ParentId = variable.ParentId;
            Type = variable.Type;
            Value = VariableValues.Clone(variable.Value);
            VariableFilters = (variable.VariableFilters ?? new List<VariableFilter>()).Select(filter => (VariableFilter)filter.Clone()).ToList();
            Describe(variable);
        }

        public Scope Scope { get; set; }

        public Guid ScopeElementId { get; set; }

        public Guid Id { get; set; }

        public Guid ParentId { get; set; }

        public string Name { get; set; } = string.Empty;

        public string FriendlyName { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;

        public Type Type { get; set; } = typeof(string);

        public object Value { get; set; }

        public string VariableDisplayGroup { get; set; } = string.Empty;

        public int DisplayOrderNumber { get; set; }

        public ConfigurationCategory ConfigurationCategory { get; set; }

        public List<VariableFilter> VariableFilters { get; set; } = new List<VariableFilter>();

        public List<Scope> OverrideRules { get; set; } = new List<Scope>();

        public VariableScope VariableScope { get; set; }

        public bool HasPendingChanges { get; set; }

        /// <summary>
        /// The stored object this setting stands for; the override itself unless set otherwise.
        /// </summary>
        public object Entity
        {
            get => _entity ?? this;
            set => _entity = ReferenceEquals(value, this) ? null : value;
        }

        /// <summary>
        /// Takes the descriptive fields (names, description, group, order, category, rules and
        /// scope) from the variable this override belongs to.
        /// </summary>
        internal void Describe(IVariable variable)
        {
            Name = variable.Name;
            FriendlyName = variable.FriendlyName;
            Description = variable.Description;
            VariableDisplayGroup = variable.VariableDisplayGroup;
            DisplayOrderNumber = variable.DisplayOrderNumber;
            ConfigurationCategory = variable.ConfigurationCategory;
            OverrideRules = variable.OverrideRules == null ? new List<Scope>() : new List<Scope>(variable.OverrideRules);
            VariableScope = variable.VariableScope;
        }

        public object Clone()
        {
            var copy = (OverriddenVariable)MemberwiseClone();
            copy.Value = VariableValues.Clone(Value);
            copy.VariableFilters = VariableFilters?.Select(filter => (VariableFilter)filter.Clone()).ToList();
            copy.OverrideRules = OverrideRules == null ? null : new List<Scope>(OverrideRules);
            return copy;
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(FriendlyName) ? Name : FriendlyName;
        }
    }
}
