// Stand-in for Telerik UI for WinForms: one filter condition on a named value of the items.
using System.ComponentModel;
using System.Globalization;

namespace Telerik.WinControls.Data
{
    /// <summary>
    /// A condition on one value of an item: the value named <see cref="PropertyName"/> compared with
    /// <see cref="Value"/> by <see cref="Operator"/>. Text comparisons ignore case. A control that filters asks
    /// <see cref="Evaluate"/> with a function that returns an item's value for a name.
    /// </summary>
    public class FilterDescriptor : INotifyPropertyChanged
    {
        private string _propertyName;
        private FilterOperator _operator;
        private object _value;

        /// <summary>
        /// Creates an empty condition.
        /// </summary>
        public FilterDescriptor()
        {
        }

        /// <summary>
        /// Creates a condition on the named value.
        /// </summary>
        public FilterDescriptor(string propertyName, FilterOperator filterOperator, object value)
        {
            _propertyName = propertyName;
            _operator = filterOperator;
            _value = value;
        }

        /// <summary>Raised when the condition changes.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The name of the item value (column or property) the condition reads.</summary>
        public string PropertyName
        {
            get => _propertyName;
            set
            {
                _propertyName = value;
                OnPropertyChanged(nameof(PropertyName));
            }
        }

        /// <summary>How the value is compared.</summary>
        public FilterOperator Operator
        {
            get => _operator;
            set
            {
                _operator = value;
                OnPropertyChanged(nameof(Operator));
            }
        }

        /// <summary>The value compared with.</summary>
        public object Value
        {
            get => _value;
            set
            {
                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        /// <summary>
        /// Whether an item passes: <paramref name="getValue"/> returns the item's value for a name.
        /// </summary>
        public virtual bool Evaluate(Func<string, object> getValue)
        {
            if (_operator == FilterOperator.None || string.IsNullOrEmpty(_propertyName))
            {
                return true;
            }

            var itemValue = getValue(_propertyName);
            switch (_operator)
            {
                case FilterOperator.IsNull:
                    return itemValue == null || itemValue is DBNull;
                case FilterOperator.IsNotNull:
                    return !(itemValue == null || itemValue is DBNull);
                case FilterOperator.Contains:
                    return ToText(itemValue).IndexOf(ToText(_value), StringComparison.OrdinalIgnoreCase) >= 0;
                case FilterOperator.NotContains:
                    return ToText(itemValue).IndexOf(ToText(_value), StringComparison.OrdinalIgnoreCase) < 0;
                case FilterOperator.StartsWith:
                    return ToText(itemValue).StartsWith(ToText(_value), StringComparison.OrdinalIgnoreCase);
                case FilterOperator.EndsWith:
                    return ToText(itemValue).EndsWith(ToText(_value), StringComparison.OrdinalIgnoreCase);
                case FilterOperator.IsEqualTo:
                    return CompareValues(itemValue, _value) == 0;
                case FilterOperator.IsNotEqualTo:
                    return CompareValues(itemValue, _value) != 0;
                case FilterOperator.IsLessThan:
                    return CompareValues(itemValue, _value) < 0;
                case FilterOperator.IsLessThanOrEqualTo:
                    return CompareValues(itemValue, _value) <= 0;
                case FilterOperator.IsGreaterThan:
                    return CompareValues(itemValue, _value) > 0;
                case FilterOperator.IsGreaterThanOrEqualTo:
                    return CompareValues(itemValue, _value) >= 0;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Compares two item values: as their own type when both are comparable and of one type, otherwise as
        /// text ignoring case; no value sorts first.
        /// </summary>
        public static int CompareValues(object x, object y)
        {
            if (x is DBNull)
            {
                x = null;
            }

            if (y is DBNull)
            {
                y = null;
            }

            if (x == null || y == null)
            {
                return x == null ? (y == null ? 0 : -1) : 1;
            }

            if (x.GetType() == y.GetType() && x is IComparable comparable)
            {
                return comparable.CompareTo(y);
            }

            return string.Compare(ToText(x), ToText(y), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Raises <see cref="PropertyChanged"/>.</summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private static string ToText(object value)
        {
            return value == null || value is DBNull ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }
}
