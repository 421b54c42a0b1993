// Stand-in for Telerik UI for WinForms: a grid column of buttons.
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A column whose cells hold a button (<see cref="GridCommandCellElement.CommandButton"/>); a click on it
    /// raises <see cref="RadGridView.CommandCellClick"/>.
    /// </summary>
    public class GridViewCommandColumn : GridViewDataColumn
    {
        private string _defaultText = string.Empty;
        private bool _useDefaultText;
        private Image _image;
        private ContentAlignment _imageAlignment = ContentAlignment.MiddleCenter;

        /// <summary>Creates an unbound column.</summary>
        public GridViewCommandColumn()
        {
        }

        /// <summary>Creates a column bound to a field whose value is the buttons' text.</summary>
        public GridViewCommandColumn(string fieldName)
            : base(fieldName)
        {
        }

        /// <summary>The buttons' text when <see cref="UseDefaultText"/>.</summary>
        public string DefaultText
        {
            get => _defaultText;
            set
            {
                _defaultText = value ?? string.Empty;
                OnChanged(false);
            }
        }

        /// <summary>Whether the buttons show <see cref="DefaultText"/> rather than the cell value.</summary>
        public bool UseDefaultText
        {
            get => _useDefaultText;
            set
            {
                _useDefaultText = value;
                OnChanged(false);
            }
        }

        /// <summary>The buttons' image.</summary>
        public Image Image
        {
            get => _image;
            set
            {
                _image = value;
                OnChanged(false);
            }
        }

        /// <summary>Where the image sits on the buttons.</summary>
        public ContentAlignment ImageAlignment
        {
            get => _imageAlignment;
            set
            {
                _imageAlignment = value;
                OnChanged(false);
            }
        }

        /// <inheritdoc />
        public override Type GetCellType(GridViewRowInfo row)
        {
            return row is GridViewTableHeaderRowInfo ? typeof(GridHeaderCellElement) : typeof(GridCommandCellElement);
        }
    }
}
