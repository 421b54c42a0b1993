/*
 * Edits a variable that holds an imported file through an import child control. Every child edit
 * is written straight into the variable. The setter also tags the value with its owning package.
 * DoOverride re-imports the file behind the value through the manager. UndoOverride deletes that
 * file unless the user chooses to keep it. Save and Revert let the child tidy its files before the
 * base class finishes.
 */
using BraviDor.Data;
using BraviDor.Data.Types;
using BraviDor.UI.Data;
using System;
using System.IO;
using System.Windows.Forms;

namespace BraviDor.UI.Controls;

public partial class ImportedFileVariableControl : VariableControls.AbstractVariableControl
{
	private const string DefaultExtensionFilter = "All files (*.*)|*.*";

	public ImportedFileVariableControl()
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
				importFileSettingValueControl.Value = (ImportedFile)value.Value;
				importFileSettingValueControl.ExtensionFilter = ExtensionFilter;
				// When the variable's parent component is a package, its Id becomes the
				// PackageGuid that DoOverride later passes to ImportFile.
				BraviDor.Data.Component component = UIDataController.Controller.Environment.GetComponent(value.ParentId);
				if (component.ComponentType == ComponentType.Package)
				{
					((ImportedFileSystemObject)importFileSettingValueControl.Value).PackageGuid = component.Id;
				}
			}
			EndSetup();
		}
	}

	private string ExtensionFilter
	{
		get
		{
			// The variable's own filter wins when it is non-empty. A null variable or value, or an
			// empty filter, falls back to the all-files pattern.
			if (Value != null && Value.Value != null && !string.IsNullOrEmpty(((ImportedFile)Value.Value).ExtensionFilter))
			{
				return ((ImportedFile)Value.Value).ExtensionFilter;
			}
			return "All files (*.*)|*.*";
		}
	}

	public override void DoOverride()
	{
		// An empty path from the environment means there is no file to import, so nothing changes.
		string importedFilePath = UIDataController.Controller.Environment.GetImportedFilePath((ImportedFile)Value.Value);
		if (!string.IsNullOrEmpty(importedFilePath))
		{
			string newFilePath = DirectoryUtilities.GetFilePathWithStrippedTrailingGuid(importedFilePath);
			Value.Value = UIDataController.Controller.Manager.ImportFile(newFilePath, ExtensionFilter, ((ImportedFileSystemObject)(ImportedFile)Value.Value).PackageGuid);
			// Reassigning Value reruns the setter, which makes the new import the OriginalValue,
			// reloads the child and stamps the package Id again.
			Value = Value;
			System.IO.File.Delete(newFilePath);
		}
	}

	public override void UndoOverride()
	{
		// The question asks whether to keep the file, so any answer other than Yes deletes it.
		if (AMMessageBox.ShowConfirmationMessage("Removing override will remove the associated file. Do you wish to keep the file?", MessageBoxButtons.YesNo) != DialogResult.Yes)
		{
			string importedFilePath = UIDataController.Controller.Environment.GetImportedFilePath((ImportedFile)Value.Value);
			if (!string.IsNullOrEmpty(importedFilePath))
			{
				System.IO.File.Delete(importedFilePath);
			}
		}
	}

	private void ImportFileSettingValueControlChanged(object sender, EventArgs e)
	{
		// The variable is updated before OnChanged, so Changed handlers already see the new value.
		Value.Value = importFileSettingValueControl.Value;
		OnChanged(e);
	}

	public override void DoBinding()
	{
		ImportedFile importedFile = (ImportedFile)Value.Value;
		base.OriginalValue = importedFile;
	}

	protected override void DoRefresh()
	{
		importFileSettingValueControl.Value = (ImportedFile)Value.Value;
	}

	public override void Save()
	{
		if (IsChanged)
		{
			// The child removes its files before base.Save only when something was edited.
			importFileSettingValueControl.RemoveFiles();
		}
		base.Save();
	}

	public override void Revert()
	{
		if (IsChanged)
		{
			// The child undoes its own state first, then the variable and the child are both
			// reloaded from OriginalValue.
			importFileSettingValueControl.Revert();
			Value.Value = base.OriginalValue;
			importFileSettingValueControl.Value = (ImportedFile)Value.Value;
		}
		base.Revert();
	}
}
