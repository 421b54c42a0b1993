// Stand-in for Telerik UI for WinForms: the key of a value in an element's property bag.
namespace Telerik.WinControls
{
    /// <summary>
    /// Identifies one property of an element: its name, type, owner and default value. Elements keep
    /// their values in a bag keyed by these (see <see cref="RadElement.GetValue"/>).
    /// </summary>
    public sealed class RadProperty
    {
        private RadProperty(string name, Type propertyType, Type ownerType, object defaultValue, bool inherits, bool affectsLayout)
        {
            Name = name;
            PropertyType = propertyType;
            OwnerType = ownerType;
            DefaultValue = defaultValue;
            Inherits = inherits;
            AffectsLayout = affectsLayout;
        }

        /// <summary>The property's name.</summary>
        public string Name { get; }

        /// <summary>The type of its values.</summary>
        public Type PropertyType { get; }

        /// <summary>The element type that declared it.</summary>
        public Type OwnerType { get; }

        /// <summary>The value an element has when nothing was set.</summary>
        public object DefaultValue { get; }

        /// <summary>Whether an element without a local value takes its parent's value (fonts, text colour).</summary>
        public bool Inherits { get; }

        /// <summary>Whether a change moves or resizes elements, so the tree is laid out again.</summary>
        public bool AffectsLayout { get; }

        /// <summary>
        /// Declares a property.
        /// </summary>
        public static RadProperty Register(string name, Type propertyType, Type ownerType, object defaultValue)
        {
            return new RadProperty(name, propertyType, ownerType, defaultValue, false, false);
        }

        /// <summary>
        /// Declares a property, saying whether it inherits from the parent and whether it affects layout.
        /// </summary>
        public static RadProperty Register(string name, Type propertyType, Type ownerType, object defaultValue, bool inherits, bool affectsLayout)
        {
            return new RadProperty(name, propertyType, ownerType, defaultValue, inherits, affectsLayout);
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return OwnerType.Name + "." + Name;
        }
    }
}
