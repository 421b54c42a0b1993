using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BraviDor.UI.Controls.AMWizards
{
    /// <summary>
    /// Rich text box of the review pages: text appended with <see cref="AppendTextAsRtf(string)"/>
    /// is written in <see cref="TextColor"/> (or a given colour) on <see cref="HiglightColor"/> in
    /// the box's font, which also resets the formatting for the text appended after it; images are
    /// placed in the text with <see cref="InsertImage"/>, scaled to the line height.
    /// </summary>
    public class ExRichTextBox : RichTextBox
    {
        #region Nested types

        /// <summary>
        /// An image in the text: the blank characters that make room for it and the image drawn
        /// over them.
        /// </summary>
        private class InlineImage
        {
            public InlineImage(int start, Image image, Size size)
            {
                Start = start;
                Image = image;
                Size = size;
            }

            public int Start { get; set; }

            public Image Image { get; }

            public Size Size { get; }
        }

        #endregion

        #region Fields

        private const int WM_PAINT = 0x000F;

        private readonly List<InlineImage> _images = new List<InlineImage>();

        #endregion

        #region Properties

        /// <summary>
        /// The colour of text appended with <see cref="AppendTextAsRtf(string)"/>.
        /// </summary>
        [Browsable(true), Category("Appearance"), DefaultValue(RtfColor.Black)]
        public RtfColor TextColor { get; set; } = RtfColor.Black;

        /// <summary>
        /// The background of text appended with <see cref="AppendTextAsRtf(string)"/>.
        /// </summary>
        [Browsable(true), Category("Appearance"), DefaultValue(RtfColor.White)]
        public RtfColor HiglightColor { get; set; } = RtfColor.White;

        /// <summary>
        /// Setting the text drops the images.
        /// </summary>
        public override string Text
        {
            get => base.Text;
            set
            {
                _images.Clear();
                base.Text = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Appends text in <see cref="TextColor"/>.
        /// </summary>
        public void AppendTextAsRtf(string text)
        {
            AppendTextAsRtf(text, TextColor);
        }

        /// <summary>
        /// Appends text in a colour on <see cref="HiglightColor"/>, in the box's font and style.
        /// Text appended after it without a format of its own looks the same.
        /// </summary>
        public void AppendTextAsRtf(string text, RtfColor color)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            var start = TextLength;
            AppendText(text);
            Select(start, TextLength - start);
            SelectionFont = Font;
            SelectionColor = ToColor(color);
            SelectionBackColor = ToColor(HiglightColor);
            Select(TextLength, 0);
        }

        /// <summary>
        /// Puts an image at the caret, scaled to the height of a line. Blank characters hold its
        /// place in the text and the image is drawn over them.
        /// </summary>
        public void InsertImage(Image image)
        {
            if (image == null)
            {
                return;
            }

            var height = Math.Max(1, Font.Height - 2);
            var width = Math.Max(1, image.Width * height / Math.Max(1, image.Height));
            var placeholder = new string(' ', SpacesFor(width));

            var start = SelectionStart;
            var removed = SelectionLength;
            SelectedText = placeholder;

            // Images after the caret move with the text inserted before them.
            var shift = placeholder.Length - removed;
            foreach (var inlineImage in _images)
            {
                if (inlineImage.Start >= start)
                {
                    inlineImage.Start += shift;
                }
            }

            _images.Add(new InlineImage(start, image, new Size(width, height)));
            Invalidate();
        }

        /// <summary>
        /// How many spaces of the box's font cover the width.
        /// </summary>
        private int SpacesFor(int width)
        {
            const int sample = 10;
            var flags = TextFormatFlags.NoPadding;
            var withSpaces = TextRenderer.MeasureText("x" + new string(' ', sample) + "x", Font, Size.Empty, flags).Width;
            var without = TextRenderer.MeasureText("xx", Font, Size.Empty, flags).Width;
            var spaceWidth = Math.Max(1.0, (withSpaces - without) / (double)sample);
            return Math.Max(1, (int)Math.Ceiling(width / spaceWidth));
        }

        private static Color ToColor(RtfColor color)
        {
            switch (color)
            {
                case RtfColor.Red:
                    return Color.Red;
                case RtfColor.White:
                    return Color.White;
                default:
                    return Color.Black;
            }
        }

        /// <summary>
        /// The text is drawn by the box itself; the images are drawn over their places after it.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            if (m.Msg == WM_PAINT && _images.Count > 0 && IsHandleCreated)
            {
                DrawImages();
            }
        }

        private void DrawImages()
        {
            using (var graphics = CreateGraphics())
            {
                var client = ClientRectangle;
                foreach (var inlineImage in _images)
                {
                    if (inlineImage.Start >= TextLength)
                    {
                        continue;
                    }

                    var position = GetPositionFromCharIndex(inlineImage.Start);
                    var bounds = new Rectangle(position.X, position.Y + 1, inlineImage.Size.Width, inlineImage.Size.Height);
                    if (bounds.IntersectsWith(client))
                    {
                        graphics.DrawImage(inlineImage.Image, bounds);
                    }
                }
            }
        }

        #endregion
    }
}
