/*
 * Edits a variable that holds an imported folder through an import child control. Child edits go
 * straight into the variable, and the setter records the owning package. DoOverride re-imports the
 * folder behind the value through the manager, then deletes the folder at the stripped path.
 * UndoOverride can delete the imported folder and its contents after asking.
 */
using BraviDor.Data;
using BraviDor.Data.Types;
using BraviDor.UI.Data;
using System;
using System.IO;
using System.Windows.Forms;

namespace BraviDor.UI.Controls;

public partial class ImportedFolderVariableControl : VariableControls.AbstractVariableControl
{
	public ImportedFolderVariableControl()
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
				importFolderSettingValueControl.Value = (ImportedFolder)value.Value;
				// A package parent supplies the PackageGuid that DoOverride passes to
				// ImportFolder.
				BraviDor.Data.Component component = UIDataController.Controller.Environment.GetComponent(value.ParentId);
				if (component.ComponentType == ComponentType.Package)
				{
					((ImportedFileSystemObject)importFolderSettingValueControl.Value).PackageGuid = component.Id;
				}
			}
			EndSetup();
		}
	}

	public override void DoOverride()
	{
		// The trailing Guid is stripped from the imported folder's path, and the result is the
		// folder path given to ImportFolder.
		string newFilePath = DirectoryUtilities.GetFilePathWithStrippedTrailingGuid(UIDataController.Controller.Environment.GetImportedFolderPath((ImportedFolder)Value.Value));
		Value.Value = UIDataController.Controller.Manager.ImportFolder(newFilePath, ((ImportedFileSystemObject)(ImportedFolder)Value.Value).PackageGuid);
		// Reassigning Value reruns the setter, which resets OriginalValue to the new import and
		// reloads the child.
		Value = Value;
		// The delete is recursive and runs only after ImportFolder has used the path.
		System.IO.Directory.Delete(newFilePath, true);
	}

	public override void UndoOverride()
	{
		// Answering anything but Yes to keeping the file deletes the imported folder recursively.
		if (AMMessageBox.ShowConfirmationMessage("Removing override will remove the associated file. Do you wish to keep the file?", MessageBoxButtons.YesNo) != DialogResult.Yes)
		{
			string importedFolderPath = UIDataController.Controller.Environment.GetImportedFolderPath((ImportedFolder)Value.Value);
			System.IO.Directory.Delete(importedFolderPath, true);
		}
	}

	private void ImportFolderSettingValueControlChanged(object sender, EventArgs e)
	{
		// Writing the child's value first means Changed handlers see the edit.
		Value.Value = importFolderSettingValueControl.Value;
		OnChanged(e);
	}

	public override void DoBinding()
	{
		ImportedFolder importedFolder = (ImportedFolder)Value.Value;
		base.OriginalValue = importedFolder;
	}

	protected override void DoRefresh()
	{
		importFolderSettingValueControl.Value = (ImportedFolder)Value.Value;
	}

	public override void Save()
	{
		if (IsChanged)
		{
			importFolderSettingValueControl.RemoveFiles();
		}
		base.Save();
	}

	public override void Revert()
	{
		if (IsChanged)
		{
			// The child reverts first, then both the variable and the child are reset from
			// OriginalValue.
			importFolderSettingValueControl.Revert();
			Value.Value = base.OriginalValue;
			importFolderSettingValueControl.Value = (ImportedFolder)Value.Value;
		}
		base.Revert();
	}
}
