// Stand-in for Telerik UI for WinForms: the main element of a form.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The main element of a <see cref="RadForm"/>, holding its title bar.
    /// </summary>
    public class RadFormElement : LightVisualElement
    {
        private RadFormTitleBarElement _titleBar;

        /// <summary>The title bar.</summary>
        public RadFormTitleBarElement TitleBar => _titleBar;

        /// <inheritdoc />
        protected override void CreateChildElements()
        {
            base.CreateChildElements();
            _titleBar = new RadFormTitleBarElement();
            Children.Add(_titleBar);
        }
    }
}
