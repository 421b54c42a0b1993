// Stand-in for Telerik UI for WinForms: the element of a grid's new row.
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The element of a view's new row; until the user starts it, it shows the template's NewRowText at its
    /// <see cref="LightVisualElement.TextAlignment"/> within its padding.
    /// </summary>
    public class GridNewRowElement : GridRowElement
    {
        /// <summary>Creates the element.</summary>
        public GridNewRowElement()
        {
            TextAlignment = ContentAlignment.MiddleLeft;
        }
    }
}
