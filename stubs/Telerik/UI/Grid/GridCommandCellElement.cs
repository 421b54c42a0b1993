// Stand-in for Telerik UI for WinForms: the element of a button cell of a grid.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The element of a command column's cell; its first child, <see cref="CommandButton"/>, is the button
    /// painted in the cell (formatting handlers set its image, colour and border).
    /// </summary>
    public class GridCommandCellElement : GridDataCellElement
    {
        private RadButtonElement _commandButton;

        /// <summary>Creates an element not yet linked.</summary>
        public GridCommandCellElement()
        {
        }

        /// <summary>Creates the element of a column in a row.</summary>
        public GridCommandCellElement(GridViewColumn column, GridRowElement row)
            : base(column, row)
        {
        }

        /// <summary>The button.</summary>
        public RadButtonElement CommandButton => _commandButton;

        /// <inheritdoc />
        public override void SetContent()
        {
            Text = string.Empty;
            if (ColumnInfo is GridViewCommandColumn column)
            {
                _commandButton.Text = column.UseDefaultText ? column.DefaultText : GridViewTemplate.FormatValue(Value);
                _commandButton.Image = column.Image;
                _commandButton.ImageAlignment = column.ImageAlignment;
            }
        }

        /// <inheritdoc />
        protected override void CreateChildElements()
        {
            base.CreateChildElements();
            _commandButton = new RadButtonElement();
            Children.Add(_commandButton);
        }
    }
}
