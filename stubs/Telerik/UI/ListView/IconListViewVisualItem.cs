// Stand-in for Telerik UI for WinForms: the element that shows an item in a list view's icons layout.
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Shows an item as a tile: image above text, centred.
    /// </summary>
    public class IconListViewVisualItem : BaseListViewVisualItem
    {
        /// <inheritdoc />
        protected override void InitializeFields()
        {
            base.InitializeFields();
            Padding = new Padding(2);
            TextImageRelation = TextImageRelation.ImageAboveText;
            ImageAlignment = ContentAlignment.MiddleCenter;
        }

        /// <inheritdoc />
        protected override void SynchronizeProperties()
        {
            base.SynchronizeProperties();
            TextAlignment = ContentAlignment.MiddleCenter;
        }
    }
}
