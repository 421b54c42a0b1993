// Stand-in for Telerik UI for WinForms: the input behaviour of a grid.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// How a grid handles input: <see cref="DisableMouseEvents"/> makes it ignore mouse presses and clicks.
    /// </summary>
    public class BaseGridBehavior
    {
        /// <summary>Creates the behaviour of a grid element.</summary>
        internal BaseGridBehavior(GridViewElement gridViewElement)
        {
            DataRowBehavior = new GridDataRowBehavior { GridViewElement = gridViewElement };
        }

        /// <summary>Whether the grid ignores mouse presses and clicks.</summary>
        public bool DisableMouseEvents { get; set; }

        /// <summary>The behaviour of the data rows.</summary>
        internal GridDataRowBehavior DataRowBehavior { get; }
    }
}
