// Stand-in for Telerik UI for WinForms: the panel, a container with a border and an optional text.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A container control (child controls go in Controls, AutoScroll scrolls them) that draws its
    /// <see cref="PanelElement"/>: a fill, a border and its text. GetChildAt(0) is the panel element,
    /// GetChildAt(0).GetChildAt(1) its border.
    /// </summary>
    public class RadPanel : RadControl
    {
        private RadPanelElement _panelElement;

        /// <summary>
        /// Creates the panel; like a WinForms panel it takes no focus itself.
        /// </summary>
        public RadPanel()
        {
            SetStyle(ControlStyles.Selectable, false);
        }

        /// <summary>The panel's main element.</summary>
        [Browsable(false)]
        public RadPanelElement PanelElement => _panelElement;

        /// <summary>Where the text sits.</summary>
        public ContentAlignment TextAlignment
        {
            get => _panelElement.TextAlignment;
            set => _panelElement.TextAlignment = value;
        }

        /// <inheritdoc />
        protected override void CreateChildItems(RadElement parent)
        {
            base.CreateChildItems(parent);
            _panelElement = new RadPanelElement();
            parent.Children.Add(_panelElement);
        }

        /// <inheritdoc />
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            _panelElement.Text = Text;
        }
    }
}
