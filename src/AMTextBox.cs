/*
 * Text box that raises its public KeyPressed handler when the Delete key, with no modifiers,
 * reaches command-key processing, then lets the base class handle the key as usual.
 */
using BraviDor.UI.Entities;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    internal class AMTextBox : RadTextBox
    {
        public KeyEventHandler KeyPressed;
        public void OnKeyPressed(KeyEventArgs e)
        {
            if (KeyPressed != null) KeyPressed(this, e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Delete)
            { 
                OnKeyPressed(new KeyEventArgs(keyData));
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
