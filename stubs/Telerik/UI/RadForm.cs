// Stand-in for Telerik UI for WinForms: the themed form.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A WinForms form with an element tree: <see cref="RootElement"/> (its MinSize and MaxSize become the
    /// form's MinimumSize and MaximumSize) and <see cref="FormElement"/> (collapsing its title bar removes the
    /// form's border and caption). Everything else is the form's own behaviour.
    /// </summary>
    public class RadForm : Form, ISupportInitialize, IElementTreeHost
    {
        private readonly RadElementTree _elementTree;
        private readonly RadFormElement _formElement;
        private FormBorderStyle _borderStyleWithTitleBar = FormBorderStyle.Sizable;
        private string _themeClassName;
        private int _initializing;

        /// <summary>
        /// Creates the form and its elements.
        /// </summary>
        public RadForm()
        {
            _elementTree = new RadElementTree(this, new RootRadElement());
            _formElement = new RadFormElement();
            _elementTree.RootElement.Children.Add(_formElement);
        }

        /// <summary>The root of the element tree.</summary>
        [Browsable(false)]
        public RootRadElement RootElement => _elementTree.RootElement;

        /// <summary>The element tree.</summary>
        [Browsable(false)]
        public RadElementTree ElementTree => _elementTree;

        /// <summary>The form's main element.</summary>
        [Browsable(false)]
        public RadFormElement FormElement => _formElement;

        /// <summary>The theme the form is styled with (kept; the stand-in draws one look).</summary>
        public string ThemeName { get; set; }

        /// <summary>The class the theme styles the form as.</summary>
        public virtual string ThemeClassName
        {
            get => _themeClassName ?? GetType().FullName;
            set => _themeClassName = value;
        }

        /// <summary>Whether BeginInit was called without its EndInit.</summary>
        [Browsable(false)]
        public bool IsInitializing => _initializing > 0;

        /// <summary>
        /// Returns the root element's child at the given index.
        /// </summary>
        public RadElement GetChildAt(int index)
        {
            return RootElement.GetChildAt(index);
        }

        /// <summary>Starts a batch of designer settings.</summary>
        public virtual void BeginInit()
        {
            _initializing++;
        }

        /// <summary>Ends a batch of designer settings.</summary>
        public virtual void EndInit()
        {
            if (_initializing > 0)
            {
                _initializing--;
            }
        }

        void IElementTreeHost.OnElementPropertyChanged(RadElement element, RadPropertyChangedEventArgs e)
        {
            if (element == RootElement)
            {
                if (e.Property == RadElement.MaxSizeProperty)
                {
                    MaximumSize = (Size)e.NewValue;
                }
                else if (e.Property == RadElement.MinSizeProperty)
                {
                    MinimumSize = (Size)e.NewValue;
                }
            }
            else if (element == _formElement.TitleBar && e.Property == RadElement.VisibilityProperty)
            {
                if ((ElementVisibility)e.NewValue == ElementVisibility.Visible)
                {
                    FormBorderStyle = _borderStyleWithTitleBar;
                }
                else if (FormBorderStyle != FormBorderStyle.None)
                {
                    _borderStyleWithTitleBar = FormBorderStyle;
                    FormBorderStyle = FormBorderStyle.None;
                }
            }
        }

        RadElement IElementTreeHost.HitTestElement(Point location)
        {
            return null;
        }

        void IElementTreeHost.ArrangeElements()
        {
            var size = ClientSize;
            RootElement.Measure(size);
            RootElement.Arrange(new RectangleF(0, 0, size.Width, size.Height));
        }

        /// <inheritdoc />
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            _formElement.TitleBar.Text = Text;
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RootElement.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
