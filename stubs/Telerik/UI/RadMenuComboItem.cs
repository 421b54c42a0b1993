// Stand-in for Telerik UI for WinForms: a menu item that holds a drop-down list.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A menu item made of a drop-down list (<see cref="ComboBoxElement"/>); the menu shows its items and
    /// choosing one sets its SelectedIndex.
    /// </summary>
    public class RadMenuComboItem : RadMenuItemBase
    {
        private RadDropDownListElement _comboBoxElement;

        /// <summary>The drop-down list.</summary>
        public RadDropDownListElement ComboBoxElement => _comboBoxElement;

        /// <inheritdoc />
        protected override void CreateChildElements()
        {
            base.CreateChildElements();
            _comboBoxElement = new RadDropDownListElement();
            Children.Add(_comboBoxElement);
        }
    }
}
