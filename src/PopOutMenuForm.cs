/*
 * Shows a borderless popup menu under the bottom-right corner of an owner control. Callers add
 * items to Items before the form loads. On load, each item is stacked vertically and wired to
 * raise ClickOutside, and the form height is set to fit the items. Clicking an item or the form
 * losing activation both raise ClickOutside. While the menu is visible the owner is tinted, and
 * its original back color is restored when the menu hides or deactivates.
 */
using BraviDor.UI.Entities;

namespace BraviDor.UI.Controls
{
    public partial class PopOutMenuForm : Form
    {
        private readonly List<PopOutMenuItem> items = new List<PopOutMenuItem>();
        private readonly Control menuOwner;
        private readonly Color menuOwnerBackColor;

        #region Properties

        public List<PopOutMenuItem> Items => items;

        #endregion

        #region Events

        public event EventHandler ClickOutside;

        public void OnClickOutside(EventArgs e)
        {
            if (ClickOutside != null)
            {
                ClickOutside(this, e);
            }
        }

        #endregion

        public PopOutMenuForm(Control menuOwner)
        {
            InitializeComponent();
            this.menuOwner = menuOwner;
            CalculateLocation();
            Deactivate += PopOutMenuFormDeactivate;
            // Captured in the constructor, before any tinting, so it can be restored later.
            menuOwnerBackColor = menuOwner.BackColor;
        }

        private void PopOutMenuFormDeactivate(object sender, EventArgs e)
        {
            menuOwner.BackColor = menuOwnerBackColor;
            OnClickOutside(e);
        }

        #region On Form Load

        private void PopOutMenuFormLoad(object sender, EventArgs e)
        {
            for (int index = 0; index < items.Count; index++)
            {
                // Places each item at its index times its height, so index 2 with height 30 sits
                // at y 60.
                Items[index].Location = new Point(items[index].Location.X, items[index].Height * index);
                Items[index].Click += PopOutMenuItemClick;
                panelContent.Controls.Add(Items[index]);
            }

            if (items.Count > 0)
            {
                // Uses the first item's height for every item: 4 items of height 30 plus padding 2
                // + 2 gives 124.
                Height = items[0].Height * items.Count + Padding.Top + Padding.Bottom;
            }
        }
        #endregion

        private void PopOutMenuItemClick(object sender, EventArgs e)
        {
            OnClickOutside(e);
        }

        #region Style

        private void PopOutMenuFormVisibleChanged(object sender, EventArgs e)
        {
            menuOwner.BackColor = Visible ? AMColors.Color1() : menuOwnerBackColor;
            if (Visible)
            {
                // Recomputed on each show because the owner may have moved since construction.
                CalculateLocation();
            }
        }

        private void CalculateLocation()
        {
            // The owner's Location is relative to its parent, so it is converted to screen
            // coordinates through the parent, which must exist.
            Point p = menuOwner.Parent.PointToScreen(menuOwner.Location);
            // Aligns the right edges, and the menu overlaps the owner's bottom by 2 pixels.
            Location = new Point(p.X + menuOwner.Width - Width, p.Y + menuOwner.Height - 2);
        }
        #endregion
    }
}
