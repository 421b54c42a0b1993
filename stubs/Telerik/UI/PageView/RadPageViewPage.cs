// Stand-in for Telerik UI for WinForms: a page of a page view.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A page of a <see cref="RadPageView"/>: a panel that holds the page's controls and shows while it is
    /// selected. Its Text and <see cref="Image"/> show on its tab (<see cref="Item"/>).
    /// </summary>
    public class RadPageViewPage : Panel
    {
        private readonly RadPageViewItem _item;
        private Image _image;

        /// <summary>
        /// Creates a page without a title.
        /// </summary>
        public RadPageViewPage()
        {
            _item = new RadPageViewItem(this);
            BackColor = SystemColors.Window;
        }

        /// <summary>
        /// Creates a page with the given title.
        /// </summary>
        public RadPageViewPage(string text)
            : this()
        {
            Text = text;
        }

        /// <summary>The page view that holds the page, or null.</summary>
        [Browsable(false)]
        public RadPageView Owner { get; internal set; }

        /// <summary>The page's tab.</summary>
        [Browsable(false)]
        public RadPageViewItem Item => _item;

        /// <summary>The image on the page's tab.</summary>
        public Image Image
        {
            get => _image;
            set
            {
                _image = value;
                _item.Image = value;
            }
        }

        /// <summary>The smallest size of the page's tab.</summary>
        public SizeF ItemSize
        {
            get => _item.MinSize;
            set => _item.MinSize = Size.Round(value);
        }

        /// <summary>The title, shown on the page's tab.</summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            get => base.Text;
            set => base.Text = value;
        }

        /// <inheritdoc />
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            _item.Text = Text;
        }
    }
}
