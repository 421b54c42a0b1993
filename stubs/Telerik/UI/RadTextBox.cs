// Stand-in for Telerik UI for WinForms: the text box.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A text box: a hosted WinForms text box does the editing, placed inside the border and the
    /// <see cref="TextBoxElement"/>'s Padding; its text is this control's Text (TextChanged and data bindings
    /// follow it). While it is empty and not focused, <see cref="NullText"/> shows in grey.
    /// </summary>
    public class RadTextBox : RadControl
    {
        private readonly TextBox _textBox;
        private readonly Label _nullTextLabel;
        private RadTextBoxElement _textBoxElement;

        /// <summary>
        /// Creates the text box.
        /// </summary>
        public RadTextBox()
        {
            _textBox = new TextBox { BorderStyle = BorderStyle.None };
            _textBoxElement.SetTextBox(_textBox);
            HostControl(_textBox);
            _textBox.Dock = DockStyle.None;
            _textBox.TextChanged += (sender, e) =>
            {
                UpdateNullText();
                OnTextChanged(e);
            };
            _textBox.GotFocus += (sender, e) => UpdateNullText();
            _textBox.LostFocus += (sender, e) => UpdateNullText();
            _nullTextLabel = new Label { ForeColor = SystemColors.GrayText, BackColor = Color.Transparent, Visible = false, AutoSize = false };
            _nullTextLabel.Click += (sender, e) => _textBox.Focus();
            Controls.Add(_nullTextLabel);
            _nullTextLabel.BringToFront();
            BackColor = SystemColors.Window;
            LayoutTextBox();
        }

        /// <summary>The main element.</summary>
        [Browsable(false)]
        public RadTextBoxElement TextBoxElement => _textBoxElement;

        /// <summary>The text.</summary>
        public override string Text
        {
            get => _textBox != null ? _textBox.Text : base.Text;
            set
            {
                if (_textBox != null)
                {
                    _textBox.Text = value;
                }
                else
                {
                    base.Text = value;
                }
            }
        }

        /// <summary>The grey text shown while the box is empty and not focused.</summary>
        public string NullText
        {
            get => _nullTextLabel.Text;
            set
            {
                _nullTextLabel.Text = value;
                UpdateNullText();
            }
        }

        /// <summary>Whether the box takes several lines.</summary>
        public bool Multiline
        {
            get => _textBox.Multiline;
            set
            {
                _textBox.Multiline = value;
                LayoutTextBox();
            }
        }

        /// <summary>Whether long lines wrap (multiline).</summary>
        public bool WordWrap
        {
            get => _textBox.WordWrap;
            set => _textBox.WordWrap = value;
        }

        /// <summary>Whether Enter adds a line (multiline).</summary>
        public bool AcceptsReturn
        {
            get => _textBox.AcceptsReturn;
            set => _textBox.AcceptsReturn = value;
        }

        /// <summary>Whether Tab adds a tab character.</summary>
        public bool AcceptsTab
        {
            get => _textBox.AcceptsTab;
            set => _textBox.AcceptsTab = value;
        }

        /// <summary>Whether the text can only be read.</summary>
        public bool ReadOnly
        {
            get => _textBox.ReadOnly;
            set => _textBox.ReadOnly = value;
        }

        /// <summary>The character shown instead of each typed one; '\0' shows the text.</summary>
        public char PasswordChar
        {
            get => _textBox.PasswordChar;
            set => _textBox.PasswordChar = value;
        }

        /// <summary>Whether the system password character hides the text.</summary>
        public bool UseSystemPasswordChar
        {
            get => _textBox.UseSystemPasswordChar;
            set => _textBox.UseSystemPasswordChar = value;
        }

        /// <summary>The longest text allowed.</summary>
        public int MaxLength
        {
            get => _textBox.MaxLength;
            set => _textBox.MaxLength = value;
        }

        /// <summary>How the text is aligned.</summary>
        public HorizontalAlignment TextAlign
        {
            get => _textBox.TextAlign;
            set => _textBox.TextAlign = value;
        }

        /// <summary>The scroll bars of a multiline box.</summary>
        public ScrollBars ScrollBars
        {
            get => _textBox.ScrollBars;
            set => _textBox.ScrollBars = value;
        }

        /// <summary>How typing is completed.</summary>
        public AutoCompleteMode AutoCompleteMode
        {
            get => _textBox.AutoCompleteMode;
            set => _textBox.AutoCompleteMode = value;
        }

        /// <summary>Where completions come from.</summary>
        public AutoCompleteSource AutoCompleteSource
        {
            get => _textBox.AutoCompleteSource;
            set => _textBox.AutoCompleteSource = value;
        }

        /// <summary>The completions of a custom source.</summary>
        public AutoCompleteStringCollection AutoCompleteCustomSource
        {
            get => _textBox.AutoCompleteCustomSource;
            set => _textBox.AutoCompleteCustomSource = value;
        }

        /// <summary>Where the caret or selection starts.</summary>
        public int SelectionStart
        {
            get => _textBox.SelectionStart;
            set => _textBox.SelectionStart = value;
        }

        /// <summary>The length of the selection.</summary>
        public int SelectionLength
        {
            get => _textBox.SelectionLength;
            set => _textBox.SelectionLength = value;
        }

        /// <summary>The selected text.</summary>
        public string SelectedText
        {
            get => _textBox.SelectedText;
            set => _textBox.SelectedText = value;
        }

        /// <summary>The lines of the text.</summary>
        public string[] Lines
        {
            get => _textBox.Lines;
            set => _textBox.Lines = value;
        }

        /// <inheritdoc />
        protected override Size DefaultSize => new Size(100, 20);

        /// <summary>
        /// Selects all text.
        /// </summary>
        public void SelectAll()
        {
            _textBox.SelectAll();
        }

        /// <summary>
        /// Selects part of the text.
        /// </summary>
        public void Select(int start, int length)
        {
            _textBox.Select(start, length);
        }

        /// <summary>
        /// Adds text at the end.
        /// </summary>
        public void AppendText(string text)
        {
            _textBox.AppendText(text);
        }

        /// <summary>
        /// Empties the box.
        /// </summary>
        public void Clear()
        {
            _textBox.Clear();
        }

        /// <summary>
        /// Scrolls to the caret.
        /// </summary>
        public void ScrollToCaret()
        {
            _textBox.ScrollToCaret();
        }

        /// <inheritdoc />
        protected override void CreateChildItems(RadElement parent)
        {
            base.CreateChildItems(parent);
            _textBoxElement = new RadTextBoxElement();
            parent.Children.Add(_textBoxElement);
        }

        /// <inheritdoc />
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            LayoutTextBox();
        }

        /// <inheritdoc />
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            if (_textBox != null)
            {
                _textBox.BackColor = BackColor;
            }
        }

        /// <inheritdoc />
        protected override void OnElementPropertyChanged(RadElement element, RadPropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(element, e);
            if (_textBox == null || element != _textBoxElement)
            {
                return;
            }

            if (e.Property == RadElement.PaddingProperty)
            {
                LayoutTextBox();
            }
            else if (e.Property == VisualElement.ForeColorProperty)
            {
                _textBox.ForeColor = (Color)e.NewValue;
            }
            else if (e.Property == VisualElement.BackColorProperty && !((Color)e.NewValue).IsEmpty)
            {
                BackColor = (Color)e.NewValue;
            }
            else if (e.Property == VisualElement.FontProperty)
            {
                _textBox.Font = (Font)e.NewValue;
            }
        }

        private void LayoutTextBox()
        {
            if (_textBox == null || _textBoxElement == null)
            {
                return;
            }

            var padding = _textBoxElement.Padding;
            var border = _textBoxElement.Border.Visibility == ElementVisibility.Collapsed ? 0 : 1;
            var area = new Rectangle(
                padding.Left + border,
                padding.Top + border,
                Math.Max(0, ClientSize.Width - padding.Horizontal - 2 * border),
                Math.Max(0, ClientSize.Height - padding.Vertical - 2 * border));
            if (!_textBox.Multiline)
            {
                var height = Math.Min(area.Height, _textBox.PreferredHeight);
                area = new Rectangle(area.X, area.Y + (area.Height - height) / 2, area.Width, height);
            }

            _textBox.Bounds = area;
            if (_nullTextLabel != null)
            {
                _nullTextLabel.Bounds = area;
            }
        }

        private void UpdateNullText()
        {
            if (_nullTextLabel == null)
            {
                return;
            }

            _nullTextLabel.Visible = !string.IsNullOrEmpty(_nullTextLabel.Text) && _textBox.TextLength == 0 && !_textBox.Focused;
        }
    }
}
