// Stand-in for Telerik UI for WinForms: the drag-and-drop service of the trees and list views.
using Telerik.WinControls.UI;

namespace Telerik.WinControls
{
    /// <summary>
    /// Runs the preview steps of a drag inside a control: whether a drag may start, whether the element under
    /// the mouse takes the drop, and the drop itself. The control that owns the service calls
    /// <see cref="Start"/>, <see cref="DragOver"/> and <see cref="Drop"/> from its WinForms drag events; handlers
    /// and subclasses decide through the Preview events and the On... methods.
    /// </summary>
    public class RadDragDropService
    {
        /// <summary>Raised when a drag is about to start; clear CanStart to refuse it.</summary>
        public event EventHandler<PreviewDragStartEventArgs> PreviewDragStart;

        /// <summary>Raised while dragging over an element; set CanDrop to accept it.</summary>
        public event EventHandler<RadDragOverEventArgs> PreviewDragOver;

        /// <summary>Raised on the drop; set Handled to keep the service from doing its default move.</summary>
        public event EventHandler<RadDropEventArgs> PreviewDragDrop;

        /// <summary>The element being dragged, while a drag runs.</summary>
        public object DragInstance { get; private set; }

        /// <summary>The element the drag started from, from <see cref="Start"/> until the drag ends.</summary>
        public object Context { get; private set; }

        /// <summary>Whether a drag runs.</summary>
        public bool IsDragging => DragInstance != null;

        /// <summary>
        /// Asks whether a drag of the given element may start; on yes the drag runs until <see cref="Drop"/> or
        /// <see cref="Stop"/>.
        /// </summary>
        public bool Start(object dragInstance)
        {
            Context = dragInstance;
            var args = new PreviewDragStartEventArgs(dragInstance);
            OnPreviewDragStart(args);
            if (!args.CanStart)
            {
                Context = null;
                return false;
            }

            DragInstance = dragInstance;
            PerformStart();
            return true;
        }

        /// <summary>
        /// Asks whether the element under the mouse takes the drop; <paramref name="canDrop"/> is the owner's
        /// own answer, which handlers may change.
        /// </summary>
        public bool DragOver(object hitTarget, bool canDrop)
        {
            if (DragInstance == null)
            {
                return false;
            }

            var args = new RadDragOverEventArgs(DragInstance, hitTarget) { CanDrop = canDrop };
            OnPreviewDragOver(args);
            return args.CanDrop;
        }

        /// <summary>
        /// Drops on the element; returns whether a handler handled it (otherwise the owner does its default).
        /// </summary>
        public bool Drop(object hitTarget)
        {
            if (DragInstance == null)
            {
                return true;
            }

            var args = new RadDropEventArgs(DragInstance, hitTarget);
            try
            {
                OnPreviewDragDrop(args);
            }
            finally
            {
                Stop();
            }

            return args.Handled;
        }

        /// <summary>
        /// Ends a drag without a drop.
        /// </summary>
        public void Stop()
        {
            if (DragInstance == null)
            {
                return;
            }

            PerformStop();
            DragInstance = null;
            Context = null;
        }

        /// <summary>
        /// Called when a drag has started (after PreviewDragStart allowed it); Context is the dragged element.
        /// </summary>
        protected virtual void PerformStart()
        {
        }

        /// <summary>
        /// Called when a drag ends, by a drop or by <see cref="Stop"/>, while Context is still set.
        /// </summary>
        protected virtual void PerformStop()
        {
        }

        /// <summary>Raises <see cref="PreviewDragStart"/>.</summary>
        protected virtual void OnPreviewDragStart(PreviewDragStartEventArgs e)
        {
            PreviewDragStart?.Invoke(this, e);
        }

        /// <summary>Raises <see cref="PreviewDragOver"/>.</summary>
        protected virtual void OnPreviewDragOver(RadDragOverEventArgs e)
        {
            PreviewDragOver?.Invoke(this, e);
        }

        /// <summary>Raises <see cref="PreviewDragDrop"/>.</summary>
        protected virtual void OnPreviewDragDrop(RadDropEventArgs e)
        {
            PreviewDragDrop?.Invoke(this, e);
        }
    }
}
