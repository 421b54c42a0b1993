/*
 * Binds an IVariable holding Credentials to a nested credentials editor. Edits stay in the editor
 * as they happen: DoBinding copies them into the variable and records that as OriginalValue, while
 * Revert puts OriginalValue back into both.
 */
using System;
using BraviDor.Data;
using BraviDor.Data.Types;

namespace BraviDor.UI.Controls.VariableControls
{
  public partial class CredentialsVariableControl : AbstractVariableControl
  {
    public CredentialsVariableControl()
    {
      InitializeComponent();
    }

    public override IVariable Value
    {
      get
      {
        return base.Value;
      }
      set
      {
        BeginSetup();
        base.Value = value;
        // A null variable leaves the editor and OriginalValue unchanged.
        if (value != null)
        {
          credentialsValue.Value = (Credentials)value.Value;
          OriginalValue = value.Value;
        }
        EndSetup();
      }
    }

    public override void DoBinding()
    {
      Value.Value = credentialsValue.Value;
      OriginalValue = Value.Value;
    }

    protected override void DoRefresh()
    {
      credentialsValue.Value = (Credentials)Value.Value;
    }

    public override void Revert()
    {
      if (IsChanged)
      {
        Value.Value = OriginalValue;
        credentialsValue.Value = (Credentials)OriginalValue;
      }
      base.Revert();
    }

    private void CredentialsValueChanged(object sender, EventArgs e)
    {
      // Only reports the change; the variable is updated later by DoBinding.
      OnChanged(e);
    }
  }
}
