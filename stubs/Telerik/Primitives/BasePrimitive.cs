// Stand-in for Telerik UI for WinForms: the base of the primitives that fill, outline or label an element.
namespace Telerik.WinControls.Primitives
{
    /// <summary>
    /// A primitive: it covers its parent's whole bounds and takes no mouse input.
    /// </summary>
    public class BasePrimitive : VisualElement
    {
        /// <inheritdoc />
        public override bool FitToParentBounds => true;

        /// <inheritdoc />
        public override bool ShouldHandleMouseInput => false;
    }
}
