// Stand-in for Telerik UI for WinForms: the base of the items of a menu.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// An item of a menu; it may hold sub-items, shown as a sub-menu.
    /// </summary>
    public class RadMenuItemBase : RadButtonItem
    {
        private readonly RadItemOwnerCollection _items = new RadItemOwnerCollection();

        /// <summary>The sub-items.</summary>
        public RadItemOwnerCollection Items => _items;

        /// <summary>Whether the item has sub-items.</summary>
        public bool HasChildren => _items.Count > 0;
    }
}
