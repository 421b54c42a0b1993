// Stand-in for Telerik UI for WinForms: the box and mark of a check box.
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The box of a check box: child 0 is its fill, child 1 its border; the mark for the owner's state is
    /// drawn over them.
    /// </summary>
    public class RadCheckmark : RadElement
    {
        private FillPrimitive _fill;
        private BorderPrimitive _border;

        /// <summary>The state the mark shows.</summary>
        public ToggleState CheckState { get; set; }

        /// <inheritdoc />
        public override bool ShouldHandleMouseInput => false;

        /// <inheritdoc />
        protected override void CreateChildElements()
        {
            base.CreateChildElements();
            _fill = new FillPrimitive { BackColor = Color.White };
            _border = new BorderPrimitive { ForeColor = Color.FromArgb(128, 128, 128) };
            Children.Add(_fill);
            Children.Add(_border);
            MinSize = new Size(13, 13);
            MaxSize = new Size(13, 13);
        }

        /// <inheritdoc />
        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            return new SizeF(13, 13);
        }

        /// <inheritdoc />
        protected internal override void PaintOverChildren(Graphics graphics)
        {
            var box = Rectangle.Inflate(ControlBoundingRectangle, -3, -3);
            if (CheckState == ToggleState.On)
            {
                using (var pen = new Pen(Color.Black, 2))
                {
                    graphics.DrawLines(pen, new[]
                    {
                        new Point(box.Left, box.Top + box.Height / 2),
                        new Point(box.Left + box.Width / 3, box.Bottom - 1),
                        new Point(box.Right, box.Top)
                    });
                }
            }
            else if (CheckState == ToggleState.Indeterminate)
            {
                using (var brush = new SolidBrush(Color.Black))
                {
                    graphics.FillRectangle(brush, Rectangle.Inflate(box, -1, -1));
                }
            }
        }
    }
}
