// Stand-in for Telerik UI for WinForms: the data of a drag over an element.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Says what is dragged over what; set <see cref="CanDrop"/> to accept a drop there.
    /// </summary>
    public class RadDragOverEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the data for dragging the given element over the given target.
        /// </summary>
        public RadDragOverEventArgs(object dragInstance, object hitTarget)
        {
            DragInstance = dragInstance;
            HitTarget = hitTarget;
        }

        /// <summary>The dragged element.</summary>
        public object DragInstance { get; }

        /// <summary>The element under the mouse.</summary>
        public object HitTarget { get; }

        /// <summary>Whether a drop here is accepted.</summary>
        public bool CanDrop { get; set; }
    }
}
