/*
 * Shows a modal Telerik message box and returns which of its buttons closed it. Show sets the
 * caption, text and icon, and stores a result for each of the four buttons in per-button fields.
 * For the OK layout it also sizes the form from a line estimate made by
 * GetNumbeOfLinesInDynamicMessage and DivideToLines. It then blocks in ShowDialog until a click
 * handler stores its button's result and closes the form, and reads that result before disposing
 * the form.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BraviDor.UI.Controls.Properties;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    public partial class AMMessageBoxEx : RadForm
    {
        /// <summary>
        /// Private, so instances are created only by Show, which configures and disposes them.
        /// </summary>
        private AMMessageBoxEx()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The value Show returns. Both layouts Show configures preset it to No, so closing the
        /// window without clicking a button returns No.
        /// </summary>
        private AMDialogResult AMDialogResult { get; set; }

        public static AMDialogResult Show(string text, string caption, AMMessageBoxButtons buttons,
            RadMessageIcon icon)
        {
            return Show(null, text, caption, buttons, icon);
        }

        /// <summary>
        /// With a null owner the dialog is shown without one; otherwise it is centred on the owner
        /// through the designer's CenterParent start position.
        /// </summary>
        public static AMDialogResult Show(IWin32Window owner, string text, string caption, AMMessageBoxButtons buttons,
            RadMessageIcon icon)
        {
            var dialog = new AMMessageBoxEx
            {
                Text = caption
            };

            dialog.radLabel1.Text = text;
            dialog.radLabel1.TextAlignment = ContentAlignment.MiddleCenter;

            // Error moves the label to x 74, while Info, Exclamation and Question use 66. None
            // hides the picture, starts the label at the left margin (12) and widens it from 288
            // to 342 to take the picture's space.
            switch (icon)
            {
                case RadMessageIcon.Error:
                    dialog.pictureBox1.Image = Resources.RadMessageIcon_Error;
                    dialog.pictureBox1.Visible = true;
                    dialog.radLabel1.Location = new Point(74, 12);
                    dialog.radLabel1.MaximumSize = new Size(288, 48);
                    break;

                case RadMessageIcon.Info:
                    dialog.pictureBox1.Image = Resources.RadMessageIcon_Info;
                    dialog.pictureBox1.Visible = true;
                    dialog.radLabel1.Location = new Point(66, 12);
                    dialog.radLabel1.MaximumSize = new Size(288, 48);
                    break;

                case RadMessageIcon.Exclamation:
                    dialog.pictureBox1.Image = Resources.RadMessageIcon_Exclamation;
                    dialog.pictureBox1.Visible = true;
                    dialog.radLabel1.Location = new Point(66, 12);
                    dialog.radLabel1.MaximumSize = new Size(288, 48);
                    break;

                case RadMessageIcon.Question:
                    dialog.pictureBox1.Image = Resources.RadMessageIcon_Question;
                    dialog.pictureBox1.Visible = true;
                    dialog.radLabel1.Location = new Point(66, 12);
                    dialog.radLabel1.MaximumSize = new Size(288, 48);
                    break;

                case RadMessageIcon.None:
                    dialog.pictureBox1.Visible = false;
                    dialog.radLabel1.Location = new Point(12, 12);
                    dialog.radLabel1.MaximumSize = new Size(342, 48);
                    break;
            }

            switch (buttons)
            {
                // From left to right the buttons return YesToAll, Yes, No and NoToAll.
                case AMMessageBoxButtons.YesToAllYesNoNotoAll:
                    dialog.button1DialogResult = AMDialogResult.YesToAll;
                    dialog.button2DialogResult = AMDialogResult.Yes;
                    dialog.button3DialogResult = AMDialogResult.No;
                    dialog.button4DialogResult = AMDialogResult.NoToAll;
                    dialog.AMDialogResult = AMDialogResult.No;
                    dialog.radButton1.Text = "Yes to all";
                    dialog.radButton2.Text = "Yes";
                    dialog.radButton3.Text = "No";
                    dialog.radButton4.Text = "No to all";
                    break;
                // Only the fourth button stays visible, relabelled OK.
                case AMMessageBoxButtons.OK:
                    SystemSounds.Beep.Play();
                    dialog.BackColor = Color.White;
                    dialog.AMDialogResult = AMDialogResult.No;
                    dialog.radButton1.Visible = false;
                    dialog.radButton2.Visible = false;
                    dialog.radButton3.Visible = false;
                    dialog.radButton4.Text = "OK";

                    // Runs before the label is sized, so the label is measured with only the text
                    // before the marker.
                    SpecialCaseForHtml(dialog, text);

                    // A height of 0 in MaximumSize means no height limit, so with AutoSize the
                    // label wraps at 275 px and grows downward to fit.
                    dialog.radLabel1.MaximumSize = new Size(275, 0);
                    dialog.radLabel1.AutoSize = true;
                    // The estimate counts the whole text, including any part after the marker. For
                    // example, two short lines give 2 * 18 + 45 + 30 = 111, so the form becomes
                    // 376 wide and at least 111 high.
                    var minHeight = GetNumbeOfLinesInDynamicMessage(text) * 18 + 45 + 30;
                    dialog.Size = new Size(376, dialog.Size.Height < minHeight ? minHeight : dialog.Size.Height);
                    dialog.FormBorderStyle = FormBorderStyle.FixedSingle;
                    dialog.MaximizeBox = false;
                    dialog.MinimizeBox = false;

                    break;
            }

            // ShowDialog blocks until a click handler or the window's close box ends the dialog.
            if (owner == null)
            {
                dialog.ShowDialog();
            }
            else
            {
                dialog.ShowDialog(owner);
            }

            // Read before Dispose, which releases the form.
            AMDialogResult returnValue = dialog.AMDialogResult;

            dialog.Dispose();

            return returnValue;
        }

        /// <summary>
        /// Text before the first "&lt;parseme&gt;" goes to the main label, with literal backslash-n
        /// pairs turned into line breaks. Text after it goes to the second label with an
        /// "&lt;html&gt;" prefix, which makes the Telerik label render its HTML-like markup. Text
        /// after a second marker is dropped.
        /// </summary>
        private static void SpecialCaseForHtml(AMMessageBoxEx dialog, string text)
        {
            if (!text.Contains("<parseme>")) return;
            string[] split;

            split = text.Split(new[] { "<parseme>" }, StringSplitOptions.None);
            dialog.radLabel1.Text = split[0].Replace("\\n", "\n");
            dialog.radLabel2.Text = "<html>" + split[1];
            dialog.radLabel2.Location = new Point(74, 325);
        }

        /// <summary>
        /// Null or empty text counts as one line. Otherwise the result is the number of
        /// newline-separated lines plus the extra wrapped lines DivideToLines estimates for each.
        /// </summary>
        private static int GetNumbeOfLinesInDynamicMessage(string textHtml)
        {
            if (string.IsNullOrEmpty(textHtml)) return 1;

            var lines = textHtml.ToLower().Split("\n".ToCharArray());

            return lines.Length + lines.Sum(DivideToLines);
        }

        /// <summary>
        /// Counts the extra lines needed at about 51 characters per line, breaking only at
        /// whitespace. For example, 55 x's, a space and "yyyy": at the space the counter is 55, so
        /// one break is counted, the space is skipped and the result is 1.
        /// </summary>
        private static int DivideToLines(string linetext)
        {
            // Removes opening and closing tags whose name starts with a or A, so link markup does
            // not count toward the line length.
            linetext = Regex.Replace(linetext, "</?(a|A).*?>", ""); // strip <a> tags
            if (string.IsNullOrEmpty(linetext)) return 0;

            // A line under 51 characters fits on one line and adds nothing.
            if (linetext.Length < 51) return 0;

            var result = new StringBuilder();

            var counter = 0;
            var howManyFound = 0;

            for (var i = 0; i < linetext.Length; i++)
            {
                // A break is counted only at the first whitespace after at least 51 characters, so
                // a run with no whitespace never adds a line.
                if (counter >= 51 && char.IsWhiteSpace(linetext[i]))
                {
                    result.Append(Environment.NewLine);
                    counter = 0;
                    howManyFound++;
                }

                // At the start of a line and after each break, leading whitespace is skipped so it
                // does not count toward the new line.
                if (counter == 0)
                {
                    while (i < linetext.Length && char.IsWhiteSpace(linetext[i]))
                    {
                        i++;
                    }
                }

                if (i < linetext.Length) result.Append(linetext[i]);

                counter++;
            }

            return howManyFound;
        }

        /// <summary>
        /// Each click handler stores its button's mapped result in AMDialogResult and closes the
        /// form, which returns control to ShowDialog in Show.
        /// </summary>
        private void RadButton1Click(object sender, EventArgs e)
        {
            AMDialogResult = this.button1DialogResult;
            this.Close();
        }

        private void RadButton2Click(object sender, EventArgs e)
        {
            AMDialogResult = this.button2DialogResult;
            this.Close();
        }

        private void RadButton3Click(object sender, EventArgs e)
        {
            AMDialogResult = this.button3DialogResult;
            this.Close();
        }

        private void RadButton4Click(object sender, EventArgs e)
        {
            AMDialogResult = this.button4DialogResult;
            this.Close();
        }

        /// <summary>
        /// Set by Show for the chosen layout and read by the matching click handler.
        /// </summary>
        private AMDialogResult button2DialogResult;
        private AMDialogResult button3DialogResult;
        private AMDialogResult button4DialogResult;
        private AMDialogResult button1DialogResult;
    }
}
