using System.Collections.Generic;
using System.Linq;
using BraviDor.Data;
using BraviDor.Data.Variables;

namespace BraviDor.UI.Data.Blueprints
{
    /// <summary>
    /// A setting of a blueprint: a copy of the variable (its value is what the blueprint gives
    /// it), the value it had when the blueprint was read, and the filtered values that go with
    /// it.
    /// </summary>
    public class UiVariable
    {
        private object _defaultValue;
        private List<VariableFilter> _defaultFilters;

        public UiVariable(Variable variable)
        {
            Variable = variable;
            Filters = variable.VariableFilters ?? (variable.VariableFilters = new List<VariableFilter>());
            StoredSettings = new StoredSettings();
            RememberValueAsDefault();
        }

        public Variable Variable { get; set; }

        /// <summary>
        /// The variable's value; editors change the variable itself, so both stay the same.
        /// </summary>
        public object Value
        {
            get { return Variable.Value; }
            set { Variable.Value = value; }
        }

        public string DisplayName
        {
            get { return string.IsNullOrEmpty(Variable.FriendlyName) ? Variable.Name : Variable.FriendlyName; }
            set { Variable.FriendlyName = value; }
        }

        /// <summary>
        /// Values that apply only to computers matching a filter expression.
        /// </summary>
        public List<VariableFilter> Filters { get; set; }

        public StoredSettings StoredSettings { get; set; }

        /// <summary>
        /// Puts back the value the setting had when the blueprint was read.
        /// </summary>
        public void DefaultValue()
        {
            Value = VariableValues.Clone(_defaultValue);
        }

        /// <summary>
        /// Whether the value is still the one the setting had when the blueprint was read.
        /// </summary>
        public bool IsDefault()
        {
            return ValueText(Value) == ValueText(_defaultValue);
        }

        /// <summary>
        /// Adds to the variable the filtered values it does not have yet (same expression), so
        /// that an editor built from the variable shows all of them; afterwards both lists are
        /// one.
        /// </summary>
        public void MergeFilters()
        {
            var variableFilters = Variable.VariableFilters ?? new List<VariableFilter>();
            if (!ReferenceEquals(Filters, variableFilters))
            {
                foreach (var filter in Filters ?? new List<VariableFilter>())
                {
                    if (variableFilters.All(f => f.FilterExpression != filter.FilterExpression))
                    {
                        variableFilters.Add(new VariableFilter(Variable, filter.FilterExpression, VariableValues.Clone(filter.Value), filter.Priority));
                    }
                }
            }

            Variable.VariableFilters = variableFilters;
            Filters = variableFilters;
        }

        internal bool Is(System.Guid id, System.Guid parentId)
        {
            return Variable.Id == id && Variable.ParentId == parentId;
        }

        /// <summary>
        /// The value or the filtered values differ from those the setting had when the blueprint
        /// was read.
        /// </summary>
        internal bool DiffersFromDefault()
        {
            return !IsDefault() || FiltersText(Filters) != FiltersText(_defaultFilters);
        }

        /// <summary>
        /// A copy of the variable with the value it had when the blueprint was read.
        /// </summary>
        internal Variable VariableWithDefaultValue()
        {
            var copy = (Variable)Variable.Clone();
            copy.Value = VariableValues.Clone(_defaultValue);
            copy.VariableFilters = _defaultFilters.Select(f => new VariableFilter(copy, f.FilterExpression, VariableValues.Clone(f.Value), f.Priority)).ToList();
            return copy;
        }

        internal void RememberValueAsDefault()
        {
            _defaultValue = VariableValues.Clone(Variable.Value);
            _defaultFilters = (Filters ?? new List<VariableFilter>()).Select(f => (VariableFilter)f.Clone()).ToList();
        }

        private string FiltersText(IEnumerable<VariableFilter> filters)
        {
            return string.Join("|", (filters ?? Enumerable.Empty<VariableFilter>())
                .Select(f => $"{f.Priority}:{f.FilterExpression}={ValueText(f.Value)}"));
        }

        internal string ValueText(object value)
        {
            return VariableValues.ToElement("Value", Variable.Type, value).ToString();
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
