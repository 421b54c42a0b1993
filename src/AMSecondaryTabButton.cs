/*
 * Styles a flat, borderless button used as a secondary tab, and shows its selected state by
 * switching its 9-point Segoe UI font between bold and regular; the text colour is reset to the
 * same value in both states.
 */
using System.Drawing;
using System.Windows.Forms;
using BraviDor.UI.Entities;
namespace BraviDor.UI.Controls {
    public class AMSecondaryTabButton : Button, ISelectable {
        private bool selected;

        public bool Selected {
            get => selected;
            set {
                selected = value;
                if (value) {
                    Font = new Font("Segoe UI", 9, FontStyle.Bold);
                    base.ForeColor = AMColors.FontColor();
                } else {
                    Font = new Font("Segoe UI", 9);
                    base.ForeColor = AMColors.FontColor();
                }
            }
        }

        public AMSecondaryTabButton() {
            BackColor = AMColors.Color3();
            ForeColor = AMColors.FontColor();
            // Matching the hover colour to the back colour keeps the button from changing
            // appearance under the mouse.
            FlatAppearance.MouseOverBackColor = AMColors.Color3();
            FlatAppearance.BorderSize = 0;
            FlatStyle = FlatStyle.Flat;
            Font = new Font("Segoe UI", 9);
            Margin = new Padding(0, 0, 0, 0);
            Size = new Size(95, 30);
            AutoSize = true;
            TabStop = false;
            TextAlign = ContentAlignment.MiddleCenter;
            UseVisualStyleBackColor = false;
        }
    }
}
