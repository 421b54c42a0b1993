/*
 * Binds an IVariable holding an EditableList of strings to a nested list editor; edits stay in the
 * editor until DoBinding, and Revert restores OriginalValue to both the variable and the editor.
 */
using System;
using BraviDor.Data;
using BraviDor.Data.Types;

namespace BraviDor.UI.Controls.VariableControls
{
  public partial class EditableListVariableControl : AbstractVariableControl
  {
    public EditableListVariableControl()
    {
      InitializeComponent();
      // ButtonFilter comes from the base class; this control hides it.
      ButtonFilter.Visible = false;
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
        if (value != null)
        {
          editableListValue.Value = (EditableList<string>) value.Value;
          OriginalValue = value.Value;
        }
        EndSetup();
      }
    }

    /// <summary>
    /// The Items of the list the variable already holds are replaced rather than the list object
    /// itself, so OriginalValue then refers to that same object.
    /// </summary>
    public override void DoBinding()
    {
      ((EditableList<string>)Value.Value).Items = editableListValue.Value.Items;
      OriginalValue = Value.Value;
    }

    protected override void DoRefresh()
    {
      editableListValue.Value = (EditableList<string>)Value.Value;
    }

    public override void Revert()
    {
      if (IsChanged)
      {
        Value.Value = OriginalValue;
        editableListValue.Value = (EditableList<string>)OriginalValue;
      }
      base.Revert();
    }

    private void ListValueChanged(object sender, EventArgs e)
    {
      // Only reports the change; the variable sees it at DoBinding.
      OnChanged(e);
    }
  }
}
