// Stand-in for Telerik UI for WinForms: the data of a drop on an element.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Says what was dropped on what; set <see cref="Handled"/> when the handler did the move itself.
    /// </summary>
    public class RadDropEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the data for dropping the given element on the given target.
        /// </summary>
        public RadDropEventArgs(object dragInstance, object hitTarget)
        {
            DragInstance = dragInstance;
            HitTarget = hitTarget;
        }

        /// <summary>The dropped element.</summary>
        public object DragInstance { get; }

        /// <summary>The element it was dropped on.</summary>
        public object HitTarget { get; }

        /// <summary>Whether the handler did the move, so the owner does none.</summary>
        public bool Handled { get; set; }
    }
}
