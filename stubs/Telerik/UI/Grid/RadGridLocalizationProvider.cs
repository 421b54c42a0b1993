// Stand-in for Telerik UI for WinForms: the user-interface strings of the grid.
using Telerik.WinControls.Localization;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The grid's user-interface strings (context menu items, new row and empty grid texts) by id.
    /// </summary>
    public class RadGridLocalizationProvider : RadLocalizationProvider<RadGridLocalizationProvider>
    {
        private static readonly Dictionary<string, string> Strings = new Dictionary<string, string>(StringComparer.Ordinal)
        {
            { "SortAscendingMenuItem", "Sort Ascending" },
            { "SortDescendingMenuItem", "Sort Descending" },
            { "ClearSortingMenuItem", "Clear Sorting" },
            { "HideMenuItem", "Hide Column" },
            { "BestFitMenuItem", "Best Fit" },
            { "CopyMenuItem", "Copy" },
            { "EditMenuItem", "Edit" },
            { "DeleteRowMenuItem", "Delete Row" },
            { "ConditionalFormattingMenuItem", "Conditional Formatting" },
            { "ColumnChooserMenuItem", "Column Chooser" },
            { "PinMenuItem", "Pinned state" },
            { "NoDataText", "No data to display" },
            { "AddNewRowString", "Click here to add a new row" }
        };

        /// <inheritdoc />
        public override string GetLocalizedString(string id)
        {
            return id != null && Strings.TryGetValue(id, out var text) ? text : string.Empty;
        }
    }
}
