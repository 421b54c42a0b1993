/*
 * Highlights the check box while it has input focus. On load it saves the back colour of a nested
 * fill primitive and the fore colour of a nested border primitive. On Enter it paints both with
 * fixed colours, and on Leave it puts the saved ones back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
	/// <summary>
	/// The am check box.
	/// </summary>
	public class AMCheckBox
		: RadCheckBox
    {
	    /// <summary>
	    /// The _check box back color.
	    /// </summary>
	    private Color _checkBoxBackColor;
	    private Color _checkBoxBorderColor;

        /// <summary>
        /// Initializes a new instance of the <see cref="AMCheckBox"/> class.
        /// </summary>
        public AMCheckBox()
        {
            // The handlers are attached in the constructor, so the highlight applies to every
            // instance without any setup by the caller.
            this.Enter += OnEnter;
            this.Leave += OnLeave;
      }

      protected override void OnLoad(Size desiredSize)
      {
        base.OnLoad(desiredSize);
        // The index path 0,1,1,0 and 0,1,1,1 must reach a FillPrimitive and a BorderPrimitive, or
        // these casts fail. Until OnLoad runs, both fields hold Color.Empty, and that is what
        // OnLeave would restore.
        _checkBoxBackColor = ((FillPrimitive)this.GetChildAt(0).GetChildAt(1).GetChildAt(1).GetChildAt(0)).BackColor;
        _checkBoxBorderColor = ((BorderPrimitive) this.GetChildAt(0).GetChildAt(1).GetChildAt(1).GetChildAt(1)).ForeColor;
      }

      private void OnLeave(object sender, EventArgs eventArgs)
      {
        ((FillPrimitive)this.GetChildAt(0).GetChildAt(1).GetChildAt(1).GetChildAt(0)).BackColor = _checkBoxBackColor;
        ((BorderPrimitive) this.GetChildAt(0).GetChildAt(1).GetChildAt(1).GetChildAt(1)).ForeColor = _checkBoxBorderColor;
      }

    private void OnEnter(object sender, EventArgs eventArgs)
    {
      ((FillPrimitive)this.GetChildAt(0).GetChildAt(1).GetChildAt(1).GetChildAt(0)).BackColor = Color.FromArgb(204, 227, 242);
      ((BorderPrimitive) this.GetChildAt(0).GetChildAt(1).GetChildAt(1).GetChildAt(1)).ForeColor = Color.FromArgb(51, 153, 255);
    }

    }
}
