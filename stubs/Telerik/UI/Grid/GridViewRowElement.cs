// Stand-in for Telerik UI for WinForms: the base of the elements that show grid rows.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// An element that shows a row; <see cref="Data"/> is the row.
    /// </summary>
    public class GridViewRowElement : LightVisualElement
    {
        /// <summary>The row shown.</summary>
        public GridViewRowInfo Data { get; private set; }

        /// <summary>Links the element to its row.</summary>
        internal virtual void Initialize(GridViewRowInfo row)
        {
            Data = row;
        }
    }
}
