using System;
using System.ComponentModel;

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Provides a standard set of methods, properties, and events for control/forms that save, edit and
    /// revert properties of business objects.
    /// </summary>
    public interface ICustomControl
    {
        /// <summary>
        /// Indicates whether or not a property has changed that requires save.
        /// </summary>
        bool IsChanged { get; set; }

        /// <summary>
        /// Triggered when one of the values in the view is changed. Not triggered on programmatic changes.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        event EventHandler Changed;

        /// <summary>
        /// Disable changed from firing during programmatic changes.
        /// </summary>
        void BeginSetup();

        /// <summary>
        /// Allow changed to fire after programmatic changes.
        /// </summary>
        void EndSetup();

        /// <summary>
        /// Call DoBinding than Save all changes.
        /// </summary>
        void Save();

        /// <summary>
        /// Set control values back to original values, if IsChanged.
        /// </summary>
        void Revert();
    }
}
