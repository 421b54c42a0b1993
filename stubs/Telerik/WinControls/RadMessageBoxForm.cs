// Stand-in for Telerik UI for WinForms: the dialog a message box shows.
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace Telerik.WinControls
{
    /// <summary>
    /// The dialog of <see cref="RadMessageBox"/>: an icon, the text, and one button per answer; the answer
    /// clicked is the dialog's result.
    /// </summary>
    internal class RadMessageBoxForm : RadForm
    {
        private const int MaxTextWidth = 420;

        /// <summary>
        /// Builds the dialog.
        /// </summary>
        public RadMessageBoxForm(string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon, MessageBoxDefaultButton defaultButton)
        {
            Text = caption ?? string.Empty;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ShowIcon = false;
            AutoScaleMode = AutoScaleMode.None;
            Padding = new Padding(12);
            BackColor = SystemColors.Window;

            var iconImage = GetIcon(icon);
            var picture = new PictureBox
            {
                Image = iconImage,
                SizeMode = PictureBoxSizeMode.AutoSize,
                Location = new Point(12, 12),
                Visible = iconImage != null
            };
            var textLeft = iconImage != null ? 12 + iconImage.Width + 12 : 12;
            var label = new Label
            {
                Text = text ?? string.Empty,
                AutoSize = true,
                MaximumSize = new Size(MaxTextWidth, 0),
                Location = new Point(textLeft, 12),
                UseMnemonic = false
            };
            Controls.Add(picture);
            Controls.Add(label);

            var answers = GetAnswers(buttons);
            var buttonPanel = new FlowLayoutPanel
            {
                FlowDirection = FlowDirection.RightToLeft,
                Dock = DockStyle.Bottom,
                Height = 40,
                Padding = new Padding(6),
                BackColor = SystemColors.Control
            };
            var created = new List<RadButton>();
            foreach (var answer in answers)
            {
                var button = new RadButton { Text = GetCaption(answer), DialogResult = answer, Size = new Size(80, 24) };
                created.Add(button);
            }

            for (var i = created.Count - 1; i >= 0; i--)
            {
                buttonPanel.Controls.Add(created[i]);
            }

            Controls.Add(buttonPanel);
            var defaultIndex = defaultButton == MessageBoxDefaultButton.Button3 ? 2 : defaultButton == MessageBoxDefaultButton.Button2 ? 1 : 0;
            AcceptButton = created[Math.Min(defaultIndex, created.Count - 1)];
            var cancel = created.FirstOrDefault(button => button.DialogResult == DialogResult.Cancel)
                ?? (created.Count == 1 ? created[0] : null);
            if (cancel != null)
            {
                CancelButton = cancel;
            }

            // Measured with word breaks and set as a fixed size, so long texts wrap (Mono's auto-sized
            // label does not wrap at its maximum width).
            var textSize = TextRenderer.MeasureText(label.Text, label.Font, new Size(MaxTextWidth, 0), TextFormatFlags.WordBreak);
            label.AutoSize = false;
            label.Size = textSize;
            var contentHeight = Math.Max(textSize.Height, iconImage?.Height ?? 0);
            var contentWidth = textLeft + Math.Max(textSize.Width, 0) + 12;
            var buttonsWidth = created.Count * 86 + 36;
            ClientSize = new Size(Math.Max(Math.Max(contentWidth, buttonsWidth), 220), 12 + contentHeight + 16 + buttonPanel.Height);
            Shown += (sender, e) => ((Control)AcceptButton).Focus();
        }

        private static Image GetIcon(RadMessageIcon icon)
        {
            switch (icon)
            {
                case RadMessageIcon.Info:
                    return SystemIcons.Information.ToBitmap();
                case RadMessageIcon.Question:
                    return SystemIcons.Question.ToBitmap();
                case RadMessageIcon.Exclamation:
                    return SystemIcons.Warning.ToBitmap();
                case RadMessageIcon.Error:
                    return SystemIcons.Error.ToBitmap();
                default:
                    return null;
            }
        }

        private static DialogResult[] GetAnswers(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    return new[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore:
                    return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                case MessageBoxButtons.YesNoCancel:
                    return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.YesNo:
                    return new[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.RetryCancel:
                    return new[] { DialogResult.Retry, DialogResult.Cancel };
                default:
                    return new[] { DialogResult.OK };
            }
        }

        /// <summary>
        /// Button captions are fixed English words here, whereas Telerik takes them from its
        /// RadMessageLocalizationProvider, so a localized provider set by the program has no effect
        /// on this dialog.
        /// </summary>
        private static string GetCaption(DialogResult answer)
        {
            switch (answer)
            {
                case DialogResult.OK:
                    return "OK";
                case DialogResult.Cancel:
                    return "Cancel";
                case DialogResult.Abort:
                    return "Abort";
                case DialogResult.Retry:
                    return "Retry";
                case DialogResult.Ignore:
                    return "Ignore";
                case DialogResult.Yes:
                    return "Yes";
                default:
                    return "No";
            }
        }
    }
}
