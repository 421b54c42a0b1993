// Stand-in for Telerik UI for WinForms: turns menu items into the WinForms items a shown menu is made of.
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Builds the WinForms items of a menu from its items each time it opens: text, image, enabled, visible
    /// (Visibility), colours and font set on the item, sub-items as a sub-menu. A click on one performs the
    /// item's click; mouse enter and leave reach the item; changes made to an item while the menu shows
    /// (colours, text, enabled) show at once.
    /// </summary>
    internal static class RadMenuBuilder
    {
        /// <summary>
        /// Fills a WinForms item list from menu items; the returned action undoes the live links.
        /// </summary>
        public static Action Fill(ToolStripItemCollection target, IEnumerable<RadItem> items)
        {
            var unlink = new List<Action>();
            foreach (var item in items)
            {
                target.Add(Build(item, unlink));
            }

            return () => unlink.ForEach(action => action());
        }

        private static ToolStripItem Build(RadItem item, List<Action> unlink)
        {
            if (item is RadMenuSeparatorItem)
            {
                var separator = new ToolStripSeparator();
                separator.Visible = item.Visibility == ElementVisibility.Visible;
                return separator;
            }

            if (item is RadMenuComboItem comboItem)
            {
                return BuildCombo(comboItem);
            }

            var menuItem = new ToolStripMenuItem { Tag = item };
            Apply(item, menuItem);
            if (item is RadMenuItemBase menuItemBase && menuItemBase.HasChildren)
            {
                unlink.Add(Fill(menuItem.DropDownItems, menuItemBase.Items));
            }

            menuItem.Click += (sender, e) =>
            {
                if (!menuItem.HasDropDownItems)
                {
                    item.PerformClick();
                }
            };
            menuItem.MouseEnter += (sender, e) => item.DoMouseEnter(e);
            menuItem.MouseLeave += (sender, e) => item.DoMouseLeave(e);
            RadPropertyChangedEventHandler changed = (sender, e) => Apply(item, menuItem);
            item.RadPropertyChanged += changed;
            unlink.Add(() => item.RadPropertyChanged -= changed);
            return menuItem;
        }

        private static void Apply(RadItem item, ToolStripMenuItem menuItem)
        {
            menuItem.Text = item.Text;
            menuItem.Enabled = item.Enabled;
            menuItem.Visible = item.Visibility == ElementVisibility.Visible;
            menuItem.Available = item.Visibility == ElementVisibility.Visible;
            if (item is LightVisualElement visual)
            {
                menuItem.Image = visual.Image;
            }

            if (item is RadMenuItem radMenuItem)
            {
                menuItem.Checked = radMenuItem.IsChecked;
            }

            if (item.HasLocalValue(VisualElement.ForeColorProperty))
            {
                menuItem.ForeColor = item.ForeColor;
            }

            if (item.HasLocalValue(VisualElement.BackColorProperty) && !item.BackColor.IsEmpty)
            {
                menuItem.BackColor = item.BackColor;
            }

            if (item.HasLocalValue(VisualElement.FontProperty))
            {
                menuItem.Font = item.Font;
            }

            if (item.HasLocalValue(RadElement.PaddingProperty))
            {
                menuItem.Padding = item.Padding;
            }

            menuItem.ToolTipText = item.ToolTipText;
        }

        private static ToolStripItem BuildCombo(RadMenuComboItem item)
        {
            var combo = new ToolStripComboBox { Tag = item };
            var element = item.ComboBoxElement;
            combo.DropDownStyle = element.DropDownStyle == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            foreach (var listItem in element.Items)
            {
                combo.Items.Add(listItem.Text);
            }

            combo.SelectedIndex = element.SelectedIndex < combo.Items.Count ? element.SelectedIndex : -1;
            combo.SelectedIndexChanged += (sender, e) => element.SelectedIndex = combo.SelectedIndex;
            combo.Visible = item.Visibility == ElementVisibility.Visible;
            combo.Enabled = item.Enabled;
            return combo;
        }
    }
}
