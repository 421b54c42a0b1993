/*
 * Edits a variable whose value is shown as text through a string child control. Every child edit
 * is written into the variable right away, and DoBinding records it as the original.
 */
using System;
using BraviDor.Data;

namespace BraviDor.UI.Controls;

public partial class StringVariableControl : VariableControls.AbstractVariableControl
{
	public StringVariableControl()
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
			// A null variable or a null value shows as an empty string. Any other value shows as
			// its ToString text.
			stringValue.Value = ((value != null && value.Value != null) ? value.Value.ToString() : "");
			if (value != null)
			{
				base.OriginalValue = value.Value;
			}
			EndSetup();
		}
	}

	private void StringValueChanged(object sender, EventArgs e)
	{
		OnChanged(e);
		// The variable receives the edited text only after OnChanged has been raised.
		base.Value.Value = stringValue.Value;
	}

	public override void DoBinding()
	{
		base.Value.Value = stringValue.Value;
		base.OriginalValue = base.Value.Value;
	}

	protected override void DoRefresh()
	{
		// A null stored value shows as an empty string, as in the setter.
		stringValue.Value = base.Value.Value?.ToString() ?? "";
	}

	public override void Revert()
	{
		if (IsChanged)
		{
			base.Value.Value = base.OriginalValue;
			// A null original value shows as an empty string in the child.
			stringValue.Value = base.OriginalValue?.ToString() ?? "";
		}
		base.Revert();
	}
}
