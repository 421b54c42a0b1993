/*
 * Borderless, taskbar-less form that closes itself with Cancel when it loses focus while shown
 * modeless; ShowDialog instead gives it a fixed dialog border centred on the owner.
 */
using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMDialogs
{
  public class BorderlessDialog : RadForm
  {
    public BorderlessDialog()
    {
      FormBorderStyle = FormBorderStyle.None;
      ShowIcon = false;
      ShowInTaskbar = false;
      Deactivate += OnDeactivate;
    }

    private void OnDeactivate(object sender, EventArgs eventArgs)
    {
      // Only modeless instances close on deactivation; a modal one stays open until it is closed
      // explicitly.
      if (!Modal)
      {
        DialogResult = DialogResult.Cancel;
        Close();
      }
    }

    public new virtual void Show(IWin32Window owner)
    {
      // Manual placement means the form opens at whatever Location the caller set beforehand.
      StartPosition = FormStartPosition.Manual;
      base.Show(owner);
    }

    public new virtual void Show()
    {
      StartPosition = FormStartPosition.Manual;
      base.Show();
    }

    public new virtual DialogResult ShowDialog(IWin32Window owner)
    {
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterParent;
      return base.ShowDialog(owner);
    }
  }
}
