// Stand-in for Telerik UI for WinForms: a menu item with a text, an image and sub-items.
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A menu item: text, image, sub-items; clicking it raises Click. Its <see cref="BorderPrimitive"/> frames
    /// it while the menu shows.
    /// </summary>
    public class RadMenuItem : RadMenuItemBase
    {
        private BorderPrimitive _borderPrimitive;

        /// <summary>
        /// Creates an item without text.
        /// </summary>
        public RadMenuItem()
        {
        }

        /// <summary>
        /// Creates an item with the given text.
        /// </summary>
        public RadMenuItem(string text)
        {
            Text = text;
        }

        /// <summary>The item's border.</summary>
        public BorderPrimitive BorderPrimitive => _borderPrimitive;

        /// <summary>Whether the item shows a check mark.</summary>
        public bool IsChecked { get; set; }

        /// <summary>Whether a click switches the check mark.</summary>
        public bool CheckOnClick { get; set; }

        /// <inheritdoc />
        protected override void CreateChildElements()
        {
            base.CreateChildElements();
            _borderPrimitive = new BorderPrimitive { Visibility = ElementVisibility.Collapsed };
            Children.Add(_borderPrimitive);
        }

        /// <inheritdoc />
        protected override void OnClick(EventArgs e)
        {
            if (CheckOnClick)
            {
                IsChecked = !IsChecked;
            }

            base.OnClick(e);
        }
    }
}
