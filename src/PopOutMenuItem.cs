/*
 * A flat, full-width menu button with a white border that cannot be focused or selected and that
 * changes colour while the mouse is over it.
 */
using BraviDor.UI.Entities;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BraviDor.UI.Controls
{
    public sealed class PopOutMenuItem : Button
    {
        public PopOutMenuItem()
        {
            TabStop = false;
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 1;
            FlatAppearance.BorderColor = Color.White;
            TextAlign = ContentAlignment.MiddleCenter;
            MouseEnter += PopOutMenuItemMouseEnter;
            MouseLeave += PopOutMenuItemMouseLeave;
            ParentChanged += PopOutMenuItemParentChanged;
            Height = 30;
            // Making it non-selectable and hiding focus cues keeps the keyboard focus frame from
            // being drawn.
            SetStyle(ControlStyles.Selectable, false);
        }

        private void PopOutMenuItemParentChanged(object? sender, EventArgs e)
        {
            if (Parent != null)
            {
                // The width is copied only when the parent changes, so later resizes of the parent
                // are not followed.
                Width = Parent.Width;
            }
        }

        protected override bool ShowFocusCues
        {
            get { return false; }
        }

        private void PopOutMenuItemMouseLeave(object? sender, EventArgs e)
        {
            ForeColor = AMColors.FontColor();
            FlatAppearance.BorderColor = Color.White;
            // Resets the hover fill along with the back colour so the button looks plain again
            // once the mouse leaves.
            FlatAppearance.MouseOverBackColor = Color.White;
            BackColor = Color.White;
        }

        private void PopOutMenuItemMouseEnter(object? sender, EventArgs e)
        {
            ForeColor = AMColors.Color1();
            FlatAppearance.BorderColor = AMColors.Color6();
            // BackColor is left as it is; the flat style's MouseOverBackColor provides the hover
            // fill.
            FlatAppearance.MouseOverBackColor = AMColors.Color2();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PopOutMenuItem
            // 
            this.AutoSize = true;
            this.ResumeLayout(false);

        }
    }
}
