// Stand-in for Telerik UI for WinForms: opens and closes the editors of a grid's cells.
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Opens and closes a grid's cell editors: a text box over a text cell, a check box editor for a clicked
    /// check box cell. <see cref="EndEdit"/> writes the editor's value to the cell.
    /// </summary>
    public class GridViewEditManager
    {
        private readonly RadGridView _grid;

        /// <summary>
        /// Creates the editor manager of a grid.
        /// </summary>
        public GridViewEditManager(RadGridView grid)
        {
            _grid = grid;
        }

        /// <summary>The open editor (a text box control or a <see cref="RadCheckBoxEditor"/>), or null.</summary>
        public object ActiveEditor => (object)CheckBoxEditor ?? _grid.Presenter.EditingControl;

        /// <summary>Whether an editor is open.</summary>
        public bool IsInEditMode => ActiveEditor != null;

        /// <summary>The open check box editor, or null.</summary>
        internal RadCheckBoxEditor CheckBoxEditor { get; set; }

        /// <summary>
        /// Opens the editor of the current cell.
        /// </summary>
        public bool BeginEdit()
        {
            return _grid.Presenter.BeginEditCurrentCell();
        }

        /// <summary>
        /// Closes the open editor and writes its value to the cell.
        /// </summary>
        public bool EndEdit()
        {
            var editor = CheckBoxEditor;
            if (editor != null)
            {
                CheckBoxEditor = null;
                var threeState = (editor.Column as GridViewCheckBoxColumn)?.ThreeState ?? false;
                object value;
                switch (editor.Value is ToggleState state ? state : ToggleState.Off)
                {
                    case ToggleState.On:
                        value = true;
                        break;
                    case ToggleState.Indeterminate:
                        value = threeState ? null : (object)false;
                        break;
                    default:
                        value = false;
                        break;
                }

                editor.Row.SetValue(editor.Column, value);
                return true;
            }

            return _grid.Presenter.EndEdit();
        }

        /// <summary>
        /// Closes the open editor without writing its value.
        /// </summary>
        public bool CancelEdit()
        {
            if (CheckBoxEditor != null)
            {
                CheckBoxEditor = null;
                return true;
            }

            return _grid.Presenter.CancelEdit();
        }
    }
}
