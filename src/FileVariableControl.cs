/*
 * Edits a variable that holds a File value through a file-path child control placed in the
 * inherited content panel. Assigning Value loads the child between BeginSetup and EndSetup, and
 * edits in the child raise Changed. DoBinding copies the edited path onto the stored File. Save
 * can first offer to replace the path with its environment-variable form.
 */
using System;
using BraviDor.Data;

namespace BraviDor.UI.Controls;

public partial class FileVariableControl : VariableControls.AbstractVariableControl
{
	public FileVariableControl()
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
			// A null variable leaves the child control and OriginalValue untouched. Otherwise
			// OriginalValue keeps the loaded object for Revert.
			if (value != null)
			{
				base.OriginalValue = value.Value;
				fileValue.Value = (BraviDor.Data.Types.File)value.Value;
			}
			EndSetup();
		}
	}

	private void FileValueChanged(object sender, EventArgs e)
	{
		OnChanged(e);
	}

	public override void DoBinding()
	{
		BraviDor.Data.Types.File obj = (BraviDor.Data.Types.File)base.Value.Value;
		obj.Path = fileValue.Value.Path;
		base.OriginalValue = obj;
	}

	protected override void DoRefresh()
	{
        BraviDor.Data.Types.File file = (BraviDor.Data.Types.File)base.Value.Value;
        fileValue.Value = file;
	}

	public override void Save()
	{
		if (IsChanged)
		{
			// If collapsing leaves the path as it was, there is nothing to replace, so no prompt
			// appears and only base.Save runs.
			string text = VariableControls.AbstractVariableControl.CollapseEnvironmentVariable(fileValue.Value.Path);
			if (text != fileValue.Value.Path && !DenyAll)
			{
				// While AllowAll is set, the collapsed path is applied without asking again.
				if (AllowAll)
				{
					fileValue.Path = text;
					AllowAll = true;
				}
				else
				{
					AMDialogResult val = AMMessageBox.ShowConfirmation("Do you want to replace hard paths with environment variables for " + fileValue.Value.Path + "?");
					// YesToAll sets AllowAll and NoToAll sets DenyAll, so later saves skip the
					// prompt. Any other answer leaves both false.
					if (val == AMDialogResult.Yes || val == AMDialogResult.YesToAll || val == 0)
					{
						fileValue.Path = text;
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
			// Only Path is pushed back to the child, so its text shows the original path again.
			fileValue.Path = ((BraviDor.Data.Types.File)base.OriginalValue).Path;
		}
		base.Revert();
	}
}
