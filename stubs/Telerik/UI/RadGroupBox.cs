// Stand-in for Telerik UI for WinForms: the group box, a container with a titled frame.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A container with a frame and its Text as the frame's title. The default Padding keeps docked
    /// children below the title.
    /// </summary>
    public class RadGroupBox : RadControl
    {
        private RadGroupBoxElement _groupBoxElement;

        /// <summary>
        /// Creates the group box.
        /// </summary>
        public RadGroupBox()
        {
            SetStyle(ControlStyles.Selectable, false);
            Padding = new Padding(2, 18, 2, 2);
        }

        /// <summary>The main element (frame and title).</summary>
        [Browsable(false)]
        public RadGroupBoxElement GroupBoxElement => _groupBoxElement;

        /// <summary>The title shown in the frame.</summary>
        public string HeaderText
        {
            get => Text;
            set => Text = value;
        }

        /// <inheritdoc />
        protected override Size DefaultSize => new Size(200, 100);

        /// <inheritdoc />
        protected override void CreateChildItems(RadElement parent)
        {
            base.CreateChildItems(parent);
            _groupBoxElement = new RadGroupBoxElement();
            parent.Children.Add(_groupBoxElement);
        }

        /// <inheritdoc />
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            _groupBoxElement.Text = Text;
        }
    }
}
