/*
 * Edits a variable that holds a List value through a list child control. The setter loads the
 * child inside BeginSetup/EndSetup, and child edits raise Changed.
 */
using System;
using BraviDor.Data;

namespace BraviDor.UI.Controls;

public partial class ListVariableControl : VariableControls.AbstractVariableControl
{
	public ListVariableControl()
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
			if (value != null)
			{
				listValue.Value = (BraviDor.Data.Types.List)value.Value;
				base.OriginalValue = value.Value;
			}
			EndSetup();
		}
	}

	private void ListValueChanged(object sender, EventArgs e)
	{
		OnChanged(e);
	}

	/// <summary>
	/// Only the selected Value is copied from the child onto the variable's List, then that List
	/// becomes OriginalValue.
	/// </summary>
	public override void DoBinding()
	{
		((BraviDor.Data.Types.List)base.Value.Value).Value = listValue.Value.Value;
		base.OriginalValue = base.Value.Value;
	}

	protected override void DoRefresh()
	{
		listValue.Value = (BraviDor.Data.Types.List)base.Value.Value;
	}

	public override void Revert()
	{
		if (IsChanged)
		{
			base.Value.Value = base.OriginalValue;
			// Revert restores the child through SelectedValue rather than by replacing its whole
			// List.
			listValue.SelectedValue = ((BraviDor.Data.Types.List)base.OriginalValue).Value;
		}
		base.Revert();
	}
}
