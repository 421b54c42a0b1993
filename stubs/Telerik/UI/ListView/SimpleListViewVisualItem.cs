// Stand-in for Telerik UI for WinForms: the element that shows an item in a list view's list layout.
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Shows an item as one row: image, then text.
    /// </summary>
    public class SimpleListViewVisualItem : BaseListViewVisualItem
    {
        /// <inheritdoc />
        protected override void InitializeFields()
        {
            base.InitializeFields();
            Padding = new Padding(4, 0, 4, 0);
            TextImageRelation = TextImageRelation.ImageBeforeText;
            ImageAlignment = ContentAlignment.MiddleLeft;
        }
    }
}
