using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using BraviDor.Data.Variables;

namespace BraviDor.Data
{
    /// <summary>
    /// A stored setting of a package or plugin with its value: a global variable
    /// (<see cref="Environment.Variables"/>), a private one (<see cref="Component.PrivateVariables"/>)
    /// or, as <see cref="ActionItemVariable"/>, a parameter of an action item. A new variable gets
    /// a new <see cref="Id"/>.
    /// </summary>
    [Serializable]
    public class Variable : IVariable, ISerializable
    {
        private object _entity;

        public Variable()
        {
            Id = Guid.NewGuid();
        }

        public Variable(Guid parentId)
            : this()
        {
            ParentId = parentId;
        }

        public Variable(Guid parentId, VariableScope scope)
            : this(parentId)
        {
            VariableScope = scope;
        }

        /// <summary>
        /// Rebuilds a variable written by <see cref="GetObjectData"/>; the value is kept in its
        /// stored XML form, so any value type can be copied this way.
        /// </summary>
        protected Variable(SerializationInfo info, StreamingContext context)
            : this()
        {
            VariableXml.Read(XElement.Parse(info.GetString("Xml")), this);
            HasPendingChanges = info.GetBoolean("HasPendingChanges");
        }

        public Guid Id { get; set; }

        public Guid ParentId { get; set; }

        public string Name { get; set; } = string.Empty;

        public string FriendlyName { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;

        public Type Type { get; set; } = typeof(string);

        public object Value { get; set; } = string.Empty;

        public string VariableDisplayGroup { get; set; } = string.Empty;

        /// <summary>
        /// Position among the settings shown together; 0 means unordered (shown last).
        /// </summary>
        public int DisplayOrderNumber { get; set; }

        public ConfigurationCategory ConfigurationCategory { get; set; }

        public List<VariableFilter> VariableFilters { get; set; } = new List<VariableFilter>();

        /// <summary>
        /// The scopes at which the value may be overridden.
        /// </summary>
        public List<Scope> OverrideRules { get; set; } = new List<Scope>();

        public VariableScope VariableScope { get; set; }

        public bool HasPendingChanges { get; set; }

        /// <summary>
        /// The stored object this setting stands for; the variable itself unless set otherwise.
        /// </summary>
        public object Entity
        {
            get => _entity ?? this;
            set => _entity = ReferenceEquals(value, this) ? null : value;
        }

        /// <summary>
        /// A deep copy (value, conditional values and rules are copied too) of the same kind.
        /// </summary>
        public virtual object Clone()
        {
            var copy = (Variable)MemberwiseClone();
            copy.Value = VariableValues.Clone(Value);
            copy.VariableFilters = VariableFilters?.Select(filter => (VariableFilter)filter.Clone()).ToList();
            copy.OverrideRules = OverrideRules == null ? null : new List<Scope>(OverrideRules);
            return copy;
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Xml", VariableXml.ToElement(this).ToString(SaveOptions.DisableFormatting));
            info.AddValue("HasPendingChanges", HasPendingChanges);
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(FriendlyName) ? Name : FriendlyName;
        }
    }
}
