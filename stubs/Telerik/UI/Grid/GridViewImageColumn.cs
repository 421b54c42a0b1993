// Stand-in for Telerik UI for WinForms: a grid column of images.
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A column whose cells show their value, an image.
    /// </summary>
    public class GridViewImageColumn : GridViewDataColumn
    {
        /// <summary>Creates an unbound column.</summary>
        public GridViewImageColumn()
        {
            DataType = typeof(Image);
            TextAlignment = ContentAlignment.MiddleCenter;
        }

        /// <summary>Creates a column bound to a field.</summary>
        public GridViewImageColumn(string fieldName)
            : base(fieldName)
        {
            DataType = typeof(Image);
            TextAlignment = ContentAlignment.MiddleCenter;
        }
    }
}
