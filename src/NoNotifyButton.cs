/*
 * A standard button that never shows itself as the default button and thickens its flat border
 * while it is pressed.
 */
using System.Windows.Forms;

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Provides standard button control with the added AcceptButton bug removed.
    /// </summary>
    public partial class NoNotifyButton : Button
    {
        public NoNotifyButton()
        {
            InitializeComponent();
        }

        /// <inheritdoc/>
        public override void NotifyDefault(bool value)
        {
            // Always passes false, whatever the form requests.
            base.NotifyDefault(false);
        }

        /// <summary>
        /// The border goes to 2 on mouse down and back to 1 on mouse up, giving a pressed look.
        /// </summary>
        private void button_MouseUp(object sender, MouseEventArgs e)
        {
            (sender as Button).FlatAppearance.BorderSize = 1;
        }

        private void button_MouseDown(object sender, MouseEventArgs e)
        {
            (sender as Button).FlatAppearance.BorderSize = 2;
        }
    }
}
