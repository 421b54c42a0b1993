/*
 * A flat, borderless, white tab-style button that restyles itself through its Selected property,
 * using the shared AMColors values for background, hover and text.
 */
using System.Drawing;
using System.Windows.Forms;
using BraviDor.UI.Entities;

namespace BraviDor.UI.Controls
{
    public class AMMainTabButton : Button, ISelectable
    {
        private bool selected = false;
        public bool Selected
        {
            get { return this.selected; }
            // Selected uses Color3 for both the background and the hover color, so hovering shows
            // no change, and switches to a bold font; unselected returns to white with a Color2
            // hover. A new Font is created on every set.
            set
            {
                this.selected = value;
                if (value)
                {
                    this.BackColor = AMColors.Color3();
                    this.FlatAppearance.MouseOverBackColor = AMColors.Color3();
                    this.ForeColor = AMColors.FontColor();
                    this.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
                }
                else
                {
                    this.BackColor = System.Drawing.Color.White;
                    this.FlatAppearance.MouseOverBackColor = AMColors.Color2();
                    this.ForeColor = AMColors.FontColor();
                    this.Font = new Font("Segoe UI", 9F);
                }
            }
        }

        /// <summary>
        /// AutoSize lets the text widen the button past its 95 by 30 starting size; TabStop false
        /// keeps it out of the keyboard tab order.
        /// </summary>
        public AMMainTabButton()
        {
            this.BackColor = System.Drawing.Color.White;
            this.FlatAppearance.BorderSize = 0;
            this.FlatStyle = FlatStyle.Flat;
            this.Font = new Font("Segoe UI", 9F);
            this.Margin = new Padding(0);
            this.Size = new Size(95, 30);
            this.AutoSize = true;
            this.TabStop = false;
            this.TextAlign = ContentAlignment.MiddleCenter;
            this.UseVisualStyleBackColor = false;
        }
    }
}
