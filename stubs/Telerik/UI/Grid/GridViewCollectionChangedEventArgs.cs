// Stand-in for Telerik UI for WinForms: the data of a changed grid collection (sort keys).
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The sort keys of a template changed.
    /// </summary>
    public class GridViewCollectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the data for the template whose keys changed.
        /// </summary>
        public GridViewCollectionChangedEventArgs(GridViewTemplate template)
        {
            GridViewTemplate = template;
        }

        /// <summary>The template whose keys changed.</summary>
        public GridViewTemplate GridViewTemplate { get; }
    }
}
