// Stand-in for Telerik UI for WinForms: how several filters combine.
namespace Telerik.WinControls.Data
{
    /// <summary>
    /// Whether an item must pass all filters of a group or one of them.
    /// </summary>
    public enum FilterLogicalOperator
    {
        /// <summary>All filters must pass.</summary>
        And,

        /// <summary>One filter must pass.</summary>
        Or
    }
}
