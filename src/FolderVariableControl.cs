/*
 * Edits a variable that holds a Folder value through a folder-path child control in the inherited
 * content panel. Setting Value loads the child inside BeginSetup/EndSetup, and DoBinding writes
 * the edited path back onto the stored Folder. Save can rewrite the path with environment
 * variables after a confirmation prompt.
 */
using System;
using BraviDor.Data;

namespace BraviDor.UI.Controls;

public partial class FolderVariableControl : VariableControls.AbstractVariableControl
{
	public FolderVariableControl()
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
				folderValue.Value = (BraviDor.Data.Types.Folder)value.Value;
				base.OriginalValue = value.Value;
			}
			EndSetup();
		}
	}

	private void FolderValueChanged(object sender, EventArgs e)
	{
		OnChanged(e);
	}

	public override void DoBinding()
	{
		BraviDor.Data.Types.Folder obj = (BraviDor.Data.Types.Folder)base.Value.Value;
		obj.Path = folderValue.Value.Path;
		base.OriginalValue = obj;
	}

	protected override void DoRefresh()
	{
		folderValue.Value = (BraviDor.Data.Types.Folder)base.Value.Value;
	}

	public override void Save()
	{
		// Unlike a plain edit check, this save also runs when the variable itself reports pending
		// changes, even if the child raised no Changed event.
		if (IsChanged || base.Value.HasPendingChanges)
		{
			string text = VariableControls.AbstractVariableControl.CollapseEnvironmentVariable(folderValue.Value.Path);
			// The prompt is skipped when collapsing changes nothing or when an earlier NoToAll set
			// DenyAll.
			if (text != folderValue.Value.Path && !DenyAll)
			{
				if (AllowAll)
				{
					folderValue.Path = text;
					AllowAll = true;
				}
				else
				{
					AMDialogResult val = AMMessageBox.ShowConfirmation("Do you want to replace hard paths with environment variables for " + folderValue.Value.Path + "?");
					// YesToAll applies the path and sets AllowAll for later saves. NoToAll sets
					// DenyAll, so later saves skip both the prompt and the replacement.
					if (val == AMDialogResult.Yes || val == AMDialogResult.YesToAll || val == 0)
					{
						folderValue.Path = text;
						AllowAll = val == AMDialogResult.YesToAll;
					}
					DenyAll = val == AMDialogResult.NoToAll;
				}
			}
			base.Save();
		}
	}

	public override void Revert()
	{
		if (IsChanged)
		{
			base.Value.Value = base.OriginalValue;
			// Both the variable and the child display return to the original path before
			// base.Revert runs.
			folderValue.Path = ((BraviDor.Data.Types.Folder)base.OriginalValue).Path;
		}
		base.Revert();
	}
}
