// Stand-in for Telerik UI for WinForms: the waiting bar, which shows that work goes on.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A bar whose indicator moves across while waiting: <see cref="StartWaiting"/> starts a timer that
    /// steps <see cref="WaitingBarElement"/>, <see cref="StopWaiting"/> stops it.
    /// </summary>
    public class RadWaitingBar : RadControl
    {
        private readonly System.Windows.Forms.Timer _timer;
        private RadWaitingBarElement _waitingBarElement;

        /// <summary>
        /// Creates the bar, not waiting.
        /// </summary>
        public RadWaitingBar()
        {
            SetStyle(ControlStyles.Selectable, false);
            _timer = new System.Windows.Forms.Timer { Interval = 40 };
            _timer.Tick += (sender, e) => _waitingBarElement.Step(WaitingStep);
        }

        /// <summary>The main element.</summary>
        [Browsable(false)]
        public RadWaitingBarElement WaitingBarElement => _waitingBarElement;

        /// <summary>Whether the indicator moves.</summary>
        [Browsable(false)]
        public bool IsWaiting => _timer.Enabled;

        /// <summary>Whether the text shows.</summary>
        public bool ShowText
        {
            get => _waitingBarElement.ShowText;
            set
            {
                _waitingBarElement.ShowText = value;
                Invalidate();
            }
        }

        /// <summary>Whether the indicator fills the whole width instead of moving.</summary>
        public bool StretchIndicatorsHorizontally
        {
            get => _waitingBarElement.StretchIndicatorsHorizontally;
            set
            {
                _waitingBarElement.StretchIndicatorsHorizontally = value;
                _waitingBarElement.InvalidateMeasure();
            }
        }

        /// <summary>The pixels the indicator moves per step.</summary>
        public int WaitingStep { get; set; } = 2;

        /// <summary>The milliseconds between steps.</summary>
        public int WaitingSpeed
        {
            get => _timer.Interval;
            set => _timer.Interval = Math.Max(1, value);
        }

        /// <inheritdoc />
        protected override Size DefaultSize => new Size(130, 24);

        /// <summary>
        /// Starts moving the indicator.
        /// </summary>
        public void StartWaiting()
        {
            _timer.Start();
        }

        /// <summary>
        /// Stops moving the indicator.
        /// </summary>
        public void StopWaiting()
        {
            _timer.Stop();
        }

        /// <inheritdoc />
        protected override void CreateChildItems(RadElement parent)
        {
            base.CreateChildItems(parent);
            _waitingBarElement = new RadWaitingBarElement();
            parent.Children.Add(_waitingBarElement);
        }

        /// <inheritdoc />
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            _waitingBarElement.Text = Text;
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timer.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
