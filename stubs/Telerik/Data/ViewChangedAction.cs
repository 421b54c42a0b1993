// Stand-in for Telerik UI for WinForms: what changed in a data view.
namespace Telerik.WinControls.Data
{
    /// <summary>
    /// What changed in a view's data.
    /// </summary>
    public enum ViewChangedAction
    {
        /// <summary>Items were added.</summary>
        Add,

        /// <summary>Items were removed.</summary>
        Remove,

        /// <summary>Everything may have changed.</summary>
        Reset,

        /// <summary>Values of items changed.</summary>
        ValueChanged
    }
}
