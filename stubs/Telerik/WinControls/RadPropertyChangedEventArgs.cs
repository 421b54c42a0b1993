// Stand-in for Telerik UI for WinForms: the data of a change in an element's property bag.
namespace Telerik.WinControls
{
    /// <summary>
    /// Says which property of an element changed, from which value to which.
    /// </summary>
    public class RadPropertyChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the data of one change.
        /// </summary>
        public RadPropertyChangedEventArgs(RadProperty property, object oldValue, object newValue)
        {
            Property = property;
            OldValue = oldValue;
            NewValue = newValue;
        }

        /// <summary>The property that changed.</summary>
        public RadProperty Property { get; }

        /// <summary>The value before the change.</summary>
        public object OldValue { get; }

        /// <summary>The value after the change.</summary>
        public object NewValue { get; }
    }
}
