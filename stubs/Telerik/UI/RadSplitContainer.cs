// Stand-in for Telerik UI for WinForms: the split container, panels side by side or stacked with
// splitters between them.
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Lays its visible <see cref="SplitPanel"/> children out in Controls order, side by side (Vertical
    /// orientation) or stacked (Horizontal), with a splitter of <see cref="SplitterWidth"/> between each two.
    /// Each panel takes its even share plus its SizeInfo.AutoSizeScale; dragging a splitter moves share
    /// between the two panels beside it.
    /// </summary>
    public class RadSplitContainer : RadControl
    {
        private readonly List<Rectangle> _splitters = new List<Rectangle>();
        private Orientation _orientation = Orientation.Vertical;
        private int _splitterWidth = 4;
        private int _dragSplitter = -1;
        private int _dragStart;

        /// <summary>
        /// Creates the container; it takes no focus itself.
        /// </summary>
        public RadSplitContainer()
        {
            SetStyle(ControlStyles.Selectable, false);
        }

        /// <summary>Vertical: panels side by side; Horizontal: panels stacked.</summary>
        public Orientation Orientation
        {
            get => _orientation;
            set
            {
                _orientation = value;
                PerformLayout();
            }
        }

        /// <summary>The thickness of a splitter, in pixels.</summary>
        public int SplitterWidth
        {
            get => _splitterWidth;
            set
            {
                _splitterWidth = Math.Max(0, value);
                PerformLayout();
            }
        }

        /// <summary>The panels, in order.</summary>
        public IEnumerable<SplitPanel> SplitPanels => Controls.OfType<SplitPanel>();

        /// <inheritdoc />
        protected override Size DefaultSize => new Size(200, 200);

        /// <summary>
        /// Places the panels and splitters.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            var panels = VisiblePanels();
            _splitters.Clear();
            if (panels.Count == 0)
            {
                return;
            }

            var vertical = _orientation == Orientation.Vertical;
            var client = DisplayRectangle;
            var length = (vertical ? client.Width : client.Height) - _splitterWidth * (panels.Count - 1);
            length = Math.Max(0, length);
            // Each visible panel gets an even share plus its AutoSizeScale, and nothing else from
            // SizeInfo is read. In real Telerik, a panel whose SizeInfo.SizeMode is Absolute or
            // Relative keeps its AbsoluteSize or RelativeRatio, but this stub ignores SizeMode,
            // AbsoluteSize and RelativeRatio.
            var sizes = panels.Select(panel =>
            {
                var scale = vertical ? panel.SizeInfo.AutoSizeScale.Width : panel.SizeInfo.AutoSizeScale.Height;
                return Math.Max(0, (int)Math.Round(length * (1f / panels.Count + scale)));
            }).ToList();
            sizes[sizes.Count - 1] = Math.Max(0, length - sizes.Take(sizes.Count - 1).Sum());
            var offset = vertical ? client.Left : client.Top;
            for (var i = 0; i < panels.Count; i++)
            {
                panels[i].Bounds = vertical
                    ? new Rectangle(offset, client.Top, sizes[i], client.Height)
                    : new Rectangle(client.Left, offset, client.Width, sizes[i]);
                offset += sizes[i];
                if (i < panels.Count - 1)
                {
                    _splitters.Add(vertical
                        ? new Rectangle(offset, client.Top, _splitterWidth, client.Height)
                        : new Rectangle(client.Left, offset, client.Width, _splitterWidth));
                    offset += _splitterWidth;
                }
            }
        }

        /// <inheritdoc />
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is SplitPanel panel)
            {
                panel.VisibleChanged += OnPanelVisibleChanged;
            }
        }

        /// <inheritdoc />
        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            if (e.Control is SplitPanel panel)
            {
                panel.VisibleChanged -= OnPanelVisibleChanged;
            }
        }

        /// <inheritdoc />
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _dragSplitter = _splitters.FindIndex(splitter => splitter.Contains(e.Location));
            _dragStart = _orientation == Orientation.Vertical ? e.X : e.Y;
            if (_dragSplitter >= 0)
            {
                Capture = true;
            }
        }

        /// <inheritdoc />
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var vertical = _orientation == Orientation.Vertical;
            if (_dragSplitter < 0)
            {
                Cursor = _splitters.Any(splitter => splitter.Contains(e.Location))
                    ? (vertical ? Cursors.VSplit : Cursors.HSplit)
                    : Cursors.Default;
                return;
            }

            var position = vertical ? e.X : e.Y;
            var delta = position - _dragStart;
            if (delta == 0)
            {
                return;
            }

            var panels = VisiblePanels();
            var length = Math.Max(1, (vertical ? DisplayRectangle.Width : DisplayRectangle.Height) - _splitterWidth * (panels.Count - 1));
            var before = panels[_dragSplitter];
            var after = panels[_dragSplitter + 1];
            var beforeSize = vertical ? before.Width : before.Height;
            var afterSize = vertical ? after.Width : after.Height;
            var minBefore = vertical ? before.SizeInfo.MinimumSize.Width : before.SizeInfo.MinimumSize.Height;
            var minAfter = vertical ? after.SizeInfo.MinimumSize.Width : after.SizeInfo.MinimumSize.Height;
            delta = Math.Max(minBefore - beforeSize, Math.Min(afterSize - minAfter, delta));
            if (delta == 0)
            {
                return;
            }

            var share = (float)delta / length;
            before.SizeInfo.AutoSizeScale = AddShare(before.SizeInfo.AutoSizeScale, share, vertical);
            after.SizeInfo.AutoSizeScale = AddShare(after.SizeInfo.AutoSizeScale, -share, vertical);
            _dragStart += delta;
        }

        /// <inheritdoc />
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _dragSplitter = -1;
            Capture = false;
        }

        private static SizeF AddShare(SizeF scale, float share, bool vertical)
        {
            return vertical ? new SizeF(scale.Width + share, scale.Height) : new SizeF(scale.Width, scale.Height + share);
        }

        private List<SplitPanel> VisiblePanels()
        {
            var panels = new List<SplitPanel>();
            for (var i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is SplitPanel panel && panel.IsShown)
                {
                    panels.Add(panel);
                }
            }

            return panels;
        }

        private void OnPanelVisibleChanged(object sender, EventArgs e)
        {
            PerformLayout();
        }
    }
}
