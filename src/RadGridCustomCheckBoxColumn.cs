using System;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls;

/// <summary>
/// A grid column in a cell that allows the user to select all computers
/// or only the computer on that row.
/// </summary>
public class RadGridCustomCheckBoxColumn : GridViewCheckBoxColumn, IDisposable
{
    public override Type GetCellType(GridViewRowInfo row)
    {
        // Only the table header row gets the checkbox header cell; data rows keep the standard
        // checkbox cell.
        return (row is GridViewTableHeaderRowInfo) ? typeof(CheckBoxHeaderCell) : base.GetCellType(row);
    }

    void IDisposable.Dispose()
    {
        base.Dispose();
    }
}
