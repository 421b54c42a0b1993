/*
 * Edits a variable that holds a Group value through a group child control. The setter loads the
 * child inside BeginSetup/EndSetup. Child edits only raise Changed, and the values reach the
 * stored Group when DoBinding runs.
 */
using System;
using BraviDor.Data;

namespace BraviDor.UI.Controls;

public partial class GroupVariableControl : VariableControls.AbstractVariableControl
{
	public GroupVariableControl()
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
				base.OriginalValue = value.Value;
				groupValue.Value = (BraviDor.Data.Types.Group)value.Value;
			}
			EndSetup();
		}
	}

	private void GroupValueChanged(object sender, EventArgs e)
	{
		OnChanged(e);
	}

	public override void DoBinding()
	{
		// All four editable fields are copied from the child's Group onto the variable's own Group
		// object, which is then recorded as OriginalValue.
		BraviDor.Data.Types.Group obj = (BraviDor.Data.Types.Group)base.Value.Value;
		obj.Name = groupValue.Value.Name;
		obj.Prefix = groupValue.Value.Prefix;
		obj.Suffix = groupValue.Value.Suffix;
		obj.GroupScope = groupValue.Value.GroupScope;
		base.OriginalValue = obj;
	}

	protected override void DoRefresh()
	{
		BraviDor.Data.Types.Group group = (BraviDor.Data.Types.Group)base.Value.Value;
		groupValue.Value = group;
	}

	public override void Revert()
	{
		if (IsChanged)
		{
			base.Value.Value = base.OriginalValue;
			// The whole original Group object is handed back to the child, not single fields.
			groupValue.Value = (BraviDor.Data.Types.Group)base.OriginalValue;
		}
		base.Revert();
	}
}
