// Stand-in for Telerik UI for WinForms: compares the objects of a grid's data source by reference.
using System.Runtime.CompilerServices;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Compares data objects by reference, so a row keeps its object even when the object overrides Equals.
    /// </summary>
    internal sealed class GridViewItemKeyComparer : IEqualityComparer<object>
    {
        /// <summary>The comparer.</summary>
        public static readonly GridViewItemKeyComparer Instance = new GridViewItemKeyComparer();

        private GridViewItemKeyComparer()
        {
        }

        /// <inheritdoc />
        public new bool Equals(object x, object y)
        {
            return ReferenceEquals(x, y);
        }

        /// <inheritdoc />
        public int GetHashCode(object obj)
        {
            return RuntimeHelpers.GetHashCode(obj);
        }
    }
}
