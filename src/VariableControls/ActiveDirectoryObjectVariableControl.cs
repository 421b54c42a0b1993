/*
 * Binds an IVariable holding an ActiveDirectoryObject to a nested editor. Editor changes are
 * written straight into the variable, and OriginalValue keeps the value that Revert puts back into
 * both the variable and the editor.
 */
using System;
using BraviDor.Data;
using BraviDor.Data.Types;

namespace BraviDor.UI.Controls.VariableControls
{
  public partial class ActiveDirectoryObjectVariableControl : AbstractVariableControl
  {
    public ActiveDirectoryObjectVariableControl()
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
        // A null variable leaves OriginalValue and the editor as they were.
        if (value != null)
        {
          OriginalValue = value.Value;
          activeDirectoryObjectValueControl.Value = (ActiveDirectoryObject) value.Value;
        }
        EndSetup();
      }
    }

    public override void DoBinding()
    {
      // Edits already reach the variable through the change handler, so binding only records the
      // current value as the new original.
      var val = (ActiveDirectoryObject)Value.Value;
      OriginalValue = val;
    }

    protected override void DoRefresh()
    {
      // Needs Value to be set; the cast throws if the variable holds a non-null value of another
      // type.
      activeDirectoryObjectValueControl.Value = (ActiveDirectoryObject)Value.Value;
    }

    public override void Revert()
    {
      if (IsChanged)
      {
        Value.Value = OriginalValue;
        activeDirectoryObjectValueControl.Value = (ActiveDirectoryObject)Value.Value;

      }
      base.Revert();
    }

    private void ActiveDirectoryObjectValueControlChanged(object sender, EventArgs e)
    {
      Value.Value = activeDirectoryObjectValueControl.Value;
      OnChanged(e);
    }

  }
}
