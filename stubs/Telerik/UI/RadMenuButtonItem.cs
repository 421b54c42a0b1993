// Stand-in for Telerik UI for WinForms: a menu item that holds a button.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A menu item made of a button (<see cref="ButtonElement"/>); clicking it clicks the button.
    /// </summary>
    public class RadMenuButtonItem : RadMenuItemBase
    {
        private RadButtonElement _buttonElement;

        /// <summary>The button.</summary>
        public RadButtonElement ButtonElement => _buttonElement;

        /// <inheritdoc />
        protected override void CreateChildElements()
        {
            base.CreateChildElements();
            _buttonElement = new RadButtonElement();
            Children.Add(_buttonElement);
        }

        /// <inheritdoc />
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            _buttonElement.PerformClick();
        }
    }
}
