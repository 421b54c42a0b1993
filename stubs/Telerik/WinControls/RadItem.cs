// Stand-in for Telerik UI for WinForms: an element that carries text and can be clicked (buttons, menu items).
namespace Telerik.WinControls
{
    /// <summary>
    /// An element with text and accessibility names; menus and drop-downs hold these.
    /// </summary>
    public class RadItem : VisualElement
    {
        /// <summary>The item's text.</summary>
        public static readonly RadProperty TextProperty = RadProperty.Register("Text", typeof(string), typeof(RadItem), string.Empty, false, true);

        /// <summary>Raised when <see cref="Text"/> changes.</summary>
        public event EventHandler TextChanged;

        /// <summary>The item's text.</summary>
        public virtual string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value ?? string.Empty);
        }

        /// <summary>The name accessibility tools read.</summary>
        public string AccessibleName { get; set; }

        /// <summary>The description accessibility tools read.</summary>
        public string AccessibleDescription { get; set; }

        /// <inheritdoc />
        protected override void OnPropertyChanged(RadPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == TextProperty)
            {
                TextChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
