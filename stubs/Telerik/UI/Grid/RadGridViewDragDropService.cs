// Stand-in for Telerik UI for WinForms: the drag and drop service of a grid.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The grid's drag and drop service (<see cref="GridViewElement.GetService{T}"/>): started with a row
    /// element as the dragged instance.
    /// </summary>
    public class RadGridViewDragDropService : RadDragDropService
    {
        /// <summary>
        /// Creates the service of a grid element.
        /// </summary>
        public RadGridViewDragDropService(GridViewElement gridViewElement)
        {
            GridViewElement = gridViewElement;
        }

        /// <summary>The grid element the service belongs to.</summary>
        public GridViewElement GridViewElement { get; }
    }
}
