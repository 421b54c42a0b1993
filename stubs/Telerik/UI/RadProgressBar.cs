// Stand-in for Telerik UI for WinForms: the progress bar.
using System.ComponentModel;
using System.Drawing;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A progress bar that draws its <see cref="ProgressBarElement"/>: the part done (Value1) and the Text
    /// over it.
    /// </summary>
    public class RadProgressBar : RadControl
    {
        private RadProgressBarElement _progressBarElement;

        /// <summary>
        /// Creates the bar; it takes no focus.
        /// </summary>
        public RadProgressBar()
        {
            SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
        }

        /// <summary>The main element.</summary>
        [Browsable(false)]
        public RadProgressBarElement ProgressBarElement => _progressBarElement;

        /// <summary>The main progress.</summary>
        public int Value1
        {
            get => _progressBarElement.Value1;
            set => _progressBarElement.Value1 = value;
        }

        /// <summary>The second progress.</summary>
        public int Value2
        {
            get => _progressBarElement.Value2;
            set => _progressBarElement.Value2 = value;
        }

        /// <summary>The value of an empty bar.</summary>
        public int Minimum
        {
            get => _progressBarElement.Minimum;
            set => _progressBarElement.Minimum = value;
        }

        /// <summary>The value of a full bar.</summary>
        public int Maximum
        {
            get => _progressBarElement.Maximum;
            set => _progressBarElement.Maximum = value;
        }

        /// <inheritdoc />
        protected override Size DefaultSize => new Size(130, 24);

        /// <inheritdoc />
        protected override void CreateChildItems(RadElement parent)
        {
            base.CreateChildItems(parent);
            _progressBarElement = new RadProgressBarElement();
            parent.Children.Add(_progressBarElement);
        }

        /// <inheritdoc />
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            _progressBarElement.Text = Text;
        }
    }
}
