/*
 * Binds an IVariable holding a bool to a nested bool editor, treating a missing variable or a null
 * stored value as false, and records OriginalValue so Revert can restore it.
 */
using System;
using BraviDor.Data;

namespace BraviDor.UI.Controls.VariableControls
{
  public partial class BoolVariableControl : AbstractVariableControl, IDisposable
  {
    private bool disposed;

    public BoolVariableControl()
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
        // For example a null variable gives OriginalValue false and an unticked editor.
        OriginalValue = value != null && value.Value != null  ? (bool) value.Value : false;
        boolValue.Value = (bool) OriginalValue;
        EndSetup();
      }
    }

    public override void DoBinding()
    {
      // Copies the editor state into the variable before recording it as the new original.
      Value.Value = boolValue.Value;
      OriginalValue = Value.Value;
    }

    protected override void DoRefresh()
    {
      boolValue.Value = Value != null && Value.Value != null && (bool) Value.Value;
    }

    public override void Revert()
    {
      if (IsChanged)
      {
        Value.Value = OriginalValue;
        boolValue.Value = (bool)OriginalValue;
      }
      base.Revert();
    }
    
    #region Events

    private void BoolValueChanged(object sender, EventArgs e)
    {
      // OnChanged runs before the editor's value is copied into the variable.
      OnChanged(e);
      Value.Value = boolValue.Value;
    }

    #endregion

    #region Dispose

    void IDisposable.Dispose()
    {
      // Runs the shared cleanup with managed disposal and stops the finalizer from repeating it;
      // the finalizer passes false, so only the base cleanup runs there.
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    ~BoolVariableControl()
    {
      Dispose(false);
    }
    #endregion
  }
}
