/*
 * Adds a checkbox to the table header of a grid's "Select" column and keeps it in step with the
 * row checkboxes. Ticking the header writes the same value into that column for every row, then
 * passes the new selection to the enclosing DashboardControl and the action menu. When a row
 * checkbox editor changes, the header is set to match without rerunning the bulk update, because
 * the _suspendProcessingToggleStateChanged flag is raised during that update. The grid reference
 * saved in Attach is what Detach unsubscribes from.
 */
using System;
using System.Linq;
using Telerik.WinControls;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls;

public class CheckBoxHeaderCell : GridHeaderCellElement
{
    private RadCheckBoxElement _checkbox;
    private RadGridView _grid;
    /// <summary>
    /// Styles this cell with the standard header cell theme instead of looking for one for this
    /// subclass.
    /// </summary>
    protected override Type ThemeEffectiveType => typeof(GridHeaderCellElement);

    public CheckBoxHeaderCell(GridViewColumn column, GridRowElement row) : base(column, row) { }
    private bool _suspendProcessingToggleStateChanged;

    public override void Initialize(GridViewColumn column, GridRowElement row)
    {
        base.Initialize(column, row);
        // Turns sorting off so that clicking the header works the checkbox rather than reordering
        // the rows.
        column.AllowSort = false;
    }

    /// <summary>
    /// The empty override skips the base content logic, so the header shows only the checkbox.
    /// </summary>
    public override void SetContent() { }

    protected override void DisposeManagedResources()
    {
        _checkbox.ToggleStateChanged -= CheckboxToggleStateChanged;
        base.DisposeManagedResources();
    }

    protected override void CreateChildElements()
    {
        base.CreateChildElements();

        _checkbox = new RadCheckBoxElement();
        _checkbox.ToggleStateChanged += CheckboxToggleStateChanged;
        Children.Add(_checkbox);
    }

    protected override System.Drawing.SizeF ArrangeOverride(System.Drawing.SizeF finalSize)
    {
        var size = base.ArrangeOverride(finalSize);
        var clientRect = GetClientRectangle(finalSize);
        // Centres a fixed 20×20 box; for example, a width of 100, a desired width of 20 and a
        // client height of 30 give x = 40 and y = 5.
        _checkbox.Arrange(new System.Drawing.RectangleF((finalSize.Width - _checkbox.DesiredSize.Width) / 2, (clientRect.Height - 20) / 2, 20, 20));
        return size;
    }

    public override bool IsCompatible(GridViewColumn data, object context)
    {
        // Limits this cell to the column named "Select" and only inside the table header row.
        return data.Name == "Select" && context is GridTableHeaderRowElement && base.IsCompatible(data, context);
    }

    private void CheckboxToggleStateChanged(object sender, StateChangedEventArgs args)
    {
        // Walks three parents up from the grid; if the result is not a DashboardControl, only the
        // row values change.
        var theParent = GridControl?.Parent?.Parent?.Parent as DashboardControl;

        try
        {
            // Set only while SetCheckBoxState runs, so header changes that mirror the rows do not
            // rewrite every row.
            if (!_suspendProcessingToggleStateChanged)
            {
                var toggleIsChecked = args.ToggleState == ToggleState.On;

                ViewTemplate.BeginUpdate();

                try
                {
                    foreach (var row in ViewInfo.Rows)
                    {
                        row.Cells[ColumnIndex].Value = toggleIsChecked;
                    }
                }
                finally
                {
                    // Batches all row writes into a single refresh; EndUpdate runs even if a write
                    // throws.
                    ViewTemplate.EndUpdate(false);
                }

                TableElement?.Update(GridUINotifyAction.StateChanged);

                if (theParent != null)
                {
                    AMControllers.AMActionMenuController.Controller.Selected(theParent);

                    // Re-reads the checked computers after the rows change; the label and commands
                    // below depend on how many there are.
                    var theGuids = theParent.GetRealGuids();

                    theParent.SetCheckedComputers(theGuids);

                    theParent.MultipleSelectionLabel.Visible = theGuids.Count > 1;

                    AMControllers.AMActionMenuController.Controller.EnableCommandViews(theGuids.Count > 0);
                }
            }
        }
        catch (Exception ex)
        {
            AMMessageBox.ShowErrorMessage(ex);
        }

    }

    private void SetCheckBoxState(ToggleState state)
    {
        // Raising the flag around the assignment makes the ToggleStateChanged event it fires a
        // no-op.
        _suspendProcessingToggleStateChanged = true;
        _checkbox.ToggleState = state;
        _suspendProcessingToggleStateChanged = false;
    }

    public override void Attach(GridViewColumn data, object context)
    {
        base.Attach(data, context);
        GridControl.ValueChanged += GridControlValueChanged;
        // Keeps the grid that was subscribed so Detach removes the handler from that same
        // instance.
        _grid = GridControl;
    }

    public override void Detach()
    {
        if (_grid != null)
        {
            _grid.ValueChanged -= GridControlValueChanged;
        }

        _grid = null;
        base.Detach();
    }

    private void GridControlValueChanged(object sender, EventArgs e)
    {
        try
        {
            var editor = sender as RadCheckBoxEditor;

            if (editor != null && GridViewElement != null)
            {
                // Commits the edit so the row cell holds the new value before the header state is
                // worked out.
                GridViewElement.EditorManager.EndEdit();

                if ((ToggleState)editor.Value == ToggleState.Off)
                {
                    // If any row is unticked, the header is unticked too.
                    SetCheckBoxState(ToggleState.Off);
                }
                else if ((ToggleState)editor.Value == ToggleState.On && !ViewInfo.Rows.Any(row => row != RowInfo
                             && row.Cells[ColumnIndex].Value == null || !(bool)row.Cells[ColumnIndex].Value))
                {
                    SetCheckBoxState(ToggleState.On);
                }
            }
        }
        catch (Exception)
        {

        }

    }
}
