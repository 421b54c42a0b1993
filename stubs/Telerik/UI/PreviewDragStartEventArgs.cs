// Stand-in for Telerik UI for WinForms: the data of a drag that is about to start.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Says which element a drag would take; clear <see cref="CanStart"/> to refuse the drag.
    /// </summary>
    public class PreviewDragStartEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the data for a drag of the given element.
        /// </summary>
        public PreviewDragStartEventArgs(object dragInstance)
        {
            DragInstance = dragInstance;
        }

        /// <summary>The element to drag (a tree node element, a list view item, ...).</summary>
        public object DragInstance { get; }

        /// <summary>Whether the drag may start.</summary>
        public bool CanStart { get; set; } = true;
    }
}
