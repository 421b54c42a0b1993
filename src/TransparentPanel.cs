/*
 * Panel created with the transparent extended style whose OnPaint fills the whole client area with
 * BackColor instead of running the base painting.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BraviDor.UI.Controls
{
  public class TransparentPanel : Panel
  {
    protected override CreateParams CreateParams
    {
      get 
      {
        CreateParams createParams = base.CreateParams;
        createParams.ExStyle |= 0x20; //WS_EX_TRANSPARENT
       return createParams;
      }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
     e.Graphics.FillRectangle(new SolidBrush(BackColor),
       ClientRectangle);
    }

  }
}
