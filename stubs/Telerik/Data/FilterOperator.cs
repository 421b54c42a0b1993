// Stand-in for Telerik UI for WinForms: how a filter compares a value.
namespace Telerik.WinControls.Data
{
    /// <summary>
    /// How a <see cref="FilterDescriptor"/> compares an item's value with its own.
    /// </summary>
    public enum FilterOperator
    {
        /// <summary>Every item passes.</summary>
        None,

        /// <summary>Equal.</summary>
        IsEqualTo,

        /// <summary>Not equal.</summary>
        IsNotEqualTo,

        /// <summary>Less.</summary>
        IsLessThan,

        /// <summary>Less or equal.</summary>
        IsLessThanOrEqualTo,

        /// <summary>Greater.</summary>
        IsGreaterThan,

        /// <summary>Greater or equal.</summary>
        IsGreaterThanOrEqualTo,

        /// <summary>The text starts with the value.</summary>
        StartsWith,

        /// <summary>The text ends with the value.</summary>
        EndsWith,

        /// <summary>The text contains the value.</summary>
        Contains,

        /// <summary>The text does not contain the value.</summary>
        NotContains,

        /// <summary>The item has no value.</summary>
        IsNull,

        /// <summary>The item has a value.</summary>
        IsNotNull
    }
}
