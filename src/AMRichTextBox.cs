using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Rich text box that appends formatted runs (colour, style, font size) and links. A link
    /// shows a label and carries a target; clicking the label raises <see cref="RichTextBox.LinkClicked"/>
    /// with the target as the link text. Plain appended text takes the box's own colour and font,
    /// whatever was appended before it.
    /// </summary>
    public class AMRichTextBox : RichTextBox
    {
        #region Nested types

        /// <summary>
        /// A link's place in the text and its target.
        /// </summary>
        private class TextLink
        {
            public TextLink(int start, int length, string target)
            {
                Start = start;
                Length = length;
                Target = target;
            }

            public int Start { get; }

            public int Length { get; }

            public string Target { get; }

            public bool Contains(int index) => index >= Start && index < Start + Length;
        }

        #endregion

        #region Fields

        private const int WM_SETREDRAW = 0x000B;

        private const string Ellipsis = "...";

        /// <summary>
        /// The colour of link labels.
        /// </summary>
        private static readonly Color LinkColor = Color.Blue;

        private readonly List<TextLink> _links = new List<TextLink>();

        private readonly Cursor _textCursor;

        private int _updateNesting;

        #endregion

        #region Constructor

        public AMRichTextBox()
        {
            // Links are only those inserted with InsertLink; text that merely looks like an
            // address stays plain.
            DetectUrls = false;
            _textCursor = Cursor;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Setting the text drops the links.
        /// </summary>
        public override string Text
        {
            get => base.Text;
            set
            {
                _links.Clear();
                base.Text = value;
            }
        }

        #endregion

        #region Appending

        /// <summary>
        /// Appends text in the box's colour and font.
        /// </summary>
        public new void AppendText(string text)
        {
            AppendRun(text, ForeColor, Font);
        }

        /// <summary>
        /// Appends text in a colour, in the box's font.
        /// </summary>
        public void AppendText(string text, Color color)
        {
            AppendRun(text, color, Font);
        }

        /// <summary>
        /// Appends text in a colour and font style.
        /// </summary>
        public void AppendText(string text, Color color, FontStyle fontStyle)
        {
            AppendRun(text, color, new Font(Font, fontStyle));
        }

        /// <summary>
        /// Appends text in the box's colour and font family at another size in points, e.g. a
        /// small line break as a narrow gap between paragraphs.
        /// </summary>
        public void AppendText(string text, int fontSize)
        {
            AppendRun(text, ForeColor, new Font(Font.FontFamily, fontSize, Font.Style));
        }

        /// <summary>
        /// Appends a link: the label is shown, the target is what a click reports. An empty
        /// label shows the target.
        /// </summary>
        public void InsertLink(string label, string target)
        {
            var text = string.IsNullOrEmpty(label) ? target : label;
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            var start = TextLength;
            AppendRun(text, LinkColor, new Font(Font, Font.Style | FontStyle.Underline));
            _links.Add(new TextLink(start, TextLength - start, target));
        }

        /// <summary>
        /// Appends a link to the text that shows at most <paramref name="maxLength"/> characters,
        /// cut with an ellipsis; a click reports the whole text.
        /// </summary>
        public void InsertLinkWithAutoEllipsis(string text, int maxLength)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            var label = text.Length > maxLength
                ? text.Substring(0, Math.Max(0, maxLength - Ellipsis.Length)) + Ellipsis
                : text;
            InsertLink(label, text);
        }

        /// <summary>
        /// Removes the text and the links.
        /// </summary>
        public new void Clear()
        {
            _links.Clear();
            base.Clear();
        }

        /// <summary>
        /// Appends the text at the end, formats just that run, and leaves the caret after it.
        /// </summary>
        private void AppendRun(string text, Color color, Font font)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            var start = TextLength;
            base.AppendText(text);
            Select(start, TextLength - start);
            SelectionColor = color;
            SelectionFont = font;
            Select(TextLength, 0);
        }

        #endregion

        #region Updating

        /// <summary>
        /// Stops the box from redrawing until the matching <see cref="EndUpdate"/>, so a series of
        /// selections and formats shows only its result. Calls nest.
        /// </summary>
        public void BeginUpdate()
        {
            if (_updateNesting++ == 0 && IsHandleCreated)
            {
                SetRedraw(false);
            }
        }

        /// <summary>
        /// Redraws the box once the outermost <see cref="BeginUpdate"/> is ended.
        /// </summary>
        public void EndUpdate()
        {
            if (_updateNesting == 0)
            {
                return;
            }

            if (--_updateNesting == 0 && IsHandleCreated)
            {
                SetRedraw(true);
                Invalidate();
            }
        }

        private void SetRedraw(bool redraw)
        {
            var message = Message.Create(Handle, WM_SETREDRAW, redraw ? new IntPtr(1) : IntPtr.Zero, IntPtr.Zero);
            DefWndProc(ref message);
        }

        #endregion

        #region Links

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // A drag that selected text is not a click on a link.
            if (e.Button != MouseButtons.Left || SelectionLength > 0)
            {
                return;
            }

            var link = LinkAt(e.Location);
            if (link != null)
            {
                OnLinkClicked(new LinkClickedEventArgs(link.Target));
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            var cursor = LinkAt(e.Location) != null ? Cursors.Hand : _textCursor;
            if (Cursor != cursor)
            {
                Cursor = cursor;
            }
        }

        /// <summary>
        /// The link whose label is under the point, or null.
        /// </summary>
        private TextLink LinkAt(Point point)
        {
            if (_links.Count == 0 || TextLength == 0)
            {
                return null;
            }

            // The character found is the nearest boundary's, so for a point on the right half of
            // a character it is the next one; the point must lie on the cell of one of the two.
            // A point beside or below the text also finds a character, and lies on neither cell.
            var index = GetCharIndexFromPosition(point);
            foreach (var candidate in new[] { index, index - 1 })
            {
                if (candidate < 0 || candidate >= TextLength)
                {
                    continue;
                }

                var link = _links.FirstOrDefault(l => l.Contains(candidate));
                if (link != null && GetCharCell(candidate).Contains(point))
                {
                    return link;
                }
            }

            return null;
        }

        private Rectangle GetCharCell(int index)
        {
            var position = GetPositionFromCharIndex(index);
            int width;
            int height;
            using (var font = new Font(Font, Font.Style | FontStyle.Underline))
            {
                width = TextRenderer.MeasureText(Text.Substring(index, 1), font, Size.Empty, TextFormatFlags.NoPadding).Width;
                height = font.Height;
            }

            if (index + 1 < TextLength)
            {
                var next = GetPositionFromCharIndex(index + 1);
                if (next.Y == position.Y && next.X > position.X)
                {
                    width = next.X - position.X;
                }
            }

            return new Rectangle(position.X, position.Y, Math.Max(width, 1), height);
        }

        #endregion
    }
}
