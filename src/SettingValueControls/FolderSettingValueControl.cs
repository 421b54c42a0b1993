/*
 * A WinForms control edits a Folder value as a path in a text box, with one button opening a
 * folder picker and another opening the folder in Explorer. The Value setter stores a clone and
 * shows its path, and the Value getter and user edits copy the text back into that clone through
 * DoBinding. On load the control walks up its parents to find a package media revision folder.
 * When one is found, paths under it are shown and saved relative to it, and Path rebuilds the
 * absolute form. Text written by code detaches TextChanged around the write, so it raises no
 * Changed event.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing.Design;
using BraviDor.UI.Controls.VariableControls;
using BraviDor.UI.Data;
using System.Drawing;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.SettingValueControls
{
	public class FolderSettingValueControl : UserControl, IValueControl
	{
		private System.ComponentModel.IContainer components;
		private RadPanel panelFileControls;
		private RadButton buttonFolder;
		private RadButton buttonBrowse;
		private FolderBrowserDialog folderBrowserDialog;
		private ToolTip toolTip1;
		private RadTextBox textBoxValue;

		public FolderSettingValueControl()
		{
			InitializeComponent();
			buttonFolder.Image = BraviDor.UI.Controls.Properties.Resources.Folder;
			buttonBrowse.Image = BraviDor.UI.Controls.Properties.Resources.Browse;
			// OnLoad reads Parent to find the revision folder, so that lookup waits until Load.
			this.EnabledChanged += this.FolderSettingValueControlEnabledChanged;
			this.Load+=OnLoad;
		}

		/// <summary>
		/// Swaps both button icons for their disabled variants whenever Enabled changes.
		/// </summary>
		void FolderSettingValueControlEnabledChanged(object sender, EventArgs e)
		{
			if (this.Enabled)
			{
                buttonFolder.Image = BraviDor.UI.Controls.Properties.Resources.Folder;
                buttonBrowse.Image = BraviDor.UI.Controls.Properties.Resources.Browse;
			}
			else
			{
                buttonFolder.Image = BraviDor.UI.Controls.Properties.Resources.FolderDisabled;
                buttonBrowse.Image = BraviDor.UI.Controls.Properties.Resources.BrowseDisabled;  
				
			}
		}
		
		/// <summary>
		/// Holds a clone of the assigned Folder, so edits here change the caller's object only
		/// through what the Value getter returns.
		/// </summary>
		private BraviDor.Data.Types.Folder value;
		
		public BraviDor.Data.Types.Folder Value
		{
			get {
				// Copies the current text into the clone before returning it, in relative form
				// when the text is under the revision folder.
				if (value != null) DoBinding();
				return value;
			}
			set {
				if (value != null) {
					this.value = (BraviDor.Data.Types.Folder) value.Clone();
                    // Detached so that showing the assigned path neither raises Changed nor
                    // rebinds.
                    textBoxValue.TextChanged-=TextBoxValueTextChanged;
					textBoxValue.Text = this.value.Path;
                    textBoxValue.TextChanged+=TextBoxValueTextChanged;					
					folderBrowserDialog.SelectedPath = this.value.Path;
				} else
					this.value = null;
			}
		}

		/// <summary>
		/// Becomes true only after OnLoad finds a non-empty revision path, and every relative-path
		/// branch checks it.
		/// </summary>
		bool _mediaRevisionSet;
		String _packageMediaRevisionPath;

		private void OnLoad(object sender, EventArgs eventArgs)
		{
			_packageMediaRevisionPath = GetPackageRevision(this.Parent);
			if (!String.IsNullOrEmpty(_packageMediaRevisionPath))
			{
				_mediaRevisionSet = true;
				// Expansion is skipped for null or empty paths, which pass through unchanged.
				var path = String.IsNullOrEmpty(value.Path) ? value.Path : Environment.ExpandEnvironmentVariables(value.Path);
				if (!String.IsNullOrEmpty(path) &&
					path.ToLower().Contains(_packageMediaRevisionPath.ToLower()))
				{
					folderBrowserDialog.SelectedPath = path;
					textBoxValue.TextChanged-=TextBoxValueTextChanged;
					// Strips the revision prefix by length, not by position: this assumes the
					// match found by Contains starts at index 0. Example: revision "C:\Media\R1"
					// (11 chars) and path "C:\Media\R1\Tools" give "Tools" once the leading
					// backslash (or slash) is trimmed.
					textBoxValue.Text = path.Remove(0, _packageMediaRevisionPath.Count()).TrimStart('\\', '/');
					textBoxValue.TextChanged+=TextBoxValueTextChanged;
				}
			}
			// The Explorer button is enabled only while the text box has text.
			if(string.IsNullOrEmpty(textBoxValue.Text))
				buttonFolder.Enabled = false;
			else
				buttonFolder.Enabled = true;
		}

		/// <summary>
		/// Matches PackageViewControl or CustomPackageSettingsDialog by control Name. If the match
		/// has no MediaRevision, or the name doesn't match, it keeps climbing Parent and returns an
		/// empty string once the chain ends.
		/// </summary>
		private static String GetPackageRevision(Control parent)
		{
			if (parent == null)
			{
				return String.Empty;
			}
			if (parent.Name == "PackageViewControl")
			{
				var package = parent as PackageView;
				if (package != null && package.Value.MediaRevision != null)
				{
					return UIDataController.Controller.Manager.GetPackageMediaRevisionPath(package.Value.MediaRevision);
				}
			}
			else if (parent.Name == "CustomPackageSettingsDialog")
			{
				var packageDialog = parent as CustomPackageSettingsDialog;
				if (packageDialog != null && packageDialog.Package.MediaRevision != null)
				{
					return
						UIDataController.Controller.Manager.GetPackageMediaRevisionPath(packageDialog.Package.MediaRevision);
				}
			}
			return GetPackageRevision(parent.Parent) ?? String.Empty;
		}

		/// <summary>
		/// The else branch writes with TextChanged still attached, so it raises Changed and binds
		/// the value.
		/// </summary>
		private void DisplayRelativePathInTextBox(string path)
		{
			var expandedPath = Environment.ExpandEnvironmentVariables(path);
			if (_mediaRevisionSet &&
				!String.IsNullOrEmpty(expandedPath) &&
				path.ToLower().Contains(_packageMediaRevisionPath.ToLower()))
			{
				var relativePath =
						expandedPath.Remove(0, _packageMediaRevisionPath.Count()).TrimStart('\\', '/');
				textBoxValue.TextChanged-=TextBoxValueTextChanged;
				textBoxValue.Text = relativePath;
				textBoxValue.TextChanged+=TextBoxValueTextChanged;
			}
			else
			{
				textBoxValue.Text = path;
			}
		}

		/// <summary>
		/// Gives the string stored in value.Path. With revision "D:\Rev" and text "D:\Rev\Bin",
		/// removing 6 characters leaves "\Bin", which trims to "Bin". Other text, including rooted
		/// paths elsewhere, is stored as typed.
		/// </summary>
		private string GetRelativePathForSaving()
		{
			var expandedPath = Environment.ExpandEnvironmentVariables(textBoxValue.Text);
			if (_mediaRevisionSet && !String.IsNullOrEmpty(expandedPath) &&
				textBoxValue.Text.ToLower().Contains(_packageMediaRevisionPath.ToLower()))
			{
				return expandedPath.Remove(0, _packageMediaRevisionPath.Count()).TrimStart('\\', '/');
			}
			return textBoxValue.Text;
		}

		public String Path
		{
			get {
				// Rebuilds an absolute path from the relative text. Text starting with a single "\" is
				// appended directly; other relative text is combined with the revision folder, and
				// rooted text is returned unchanged.
				if (!String.IsNullOrEmpty(textBoxValue.Text) && _mediaRevisionSet)
				{
					if (textBoxValue.Text.StartsWith("\\") && !textBoxValue.Text.StartsWith("\\\\"))
					{
						// Needed because "\Bin" counts as rooted, so the IsPathRooted branch would
						// return it unchanged. With revision "D:\Rev" this gives "D:\Rev\Bin".
						return _packageMediaRevisionPath + textBoxValue.Text;
					}
					if (!System.IO.Path.IsPathRooted(Environment.ExpandEnvironmentVariables(textBoxValue.Text)))
					{
						return System.IO.Path.Combine(_packageMediaRevisionPath, textBoxValue.Text);
					}
					return textBoxValue.Text;
				}
				return textBoxValue.Text;
			}
			set {
				if (this.value != null) {
					// Stores the path as given, then shows it in relative form. The stored value
					// becomes relative on the next DoBinding.
					this.value.Path = value;	
					DisplayRelativePathInTextBox(value);
				}
			}
		}

		#region IValueControl implementation
		
		public event System.EventHandler Changed;
		
		public void OnChanged(EventArgs e)
		{
			// Raised by user edits and by a confirmed browse selection.
			if (Changed != null) Changed(this, e);
		}

		private void DoBinding()
		{
			this.value.Path = GetRelativePathForSaving();
		}

		object IValueControl.Value
		{
			get {
				return Value;
			}
		}

		Type IValueControl.Type
		{
			get {
				return typeof(BraviDor.Data.Types.Folder);
			}
		}

		bool IValueControl.IsEmpty
		{
			get {
				// Goes through Value, which binds the text first; reports empty if no value has been
				// assigned.
				return Value == null || string.IsNullOrEmpty(Value.Path);
			}
		}

		#endregion

		/// <summary>
		/// Passes the text box and the grandparent control (null unless it is an
		/// AbstractVariableControl) to CheckForDialog, raises Changed, then binds the text into the
		/// value.
		/// </summary>
		private void TextBoxValueTextChanged(object sender, EventArgs e)
		{
			if (Parent != null)
			{
				var variableControl = Parent.Parent as AbstractVariableControl;
				AMDialogs.VariableBrowserDialog.CheckForDialog(textBoxValue,variableControl);
			}
			OnChanged(e);
			if (this.value != null) DoBinding();
			if (string.IsNullOrEmpty(textBoxValue.Text))
				buttonFolder.Enabled = false;
			else
				buttonFolder.Enabled = true;
		}
		
		void ButtonBrowseClick(object sender, EventArgs e)
		{
			// Opens at the current absolute path, or at the revision folder when that path doesn't
			// exist.
			folderBrowserDialog.SelectedPath = GetPath();
				
			// A selection is ignored while no Value has been assigned.
			if ((folderBrowserDialog.ShowDialog() == DialogResult.OK) && this.value != null) {
				DisplayRelativePathInTextBox(folderBrowserDialog.SelectedPath);
				// Saved explicitly because the relative display branch detaches TextChanged and so
				// skips DoBinding.
				this.value.Path = GetRelativePathForSaving();
				OnChanged(e);
			}
		}

		private string GetPath()
		{
			var currentPath = Path;
			if (!Directory.Exists(currentPath) && _mediaRevisionSet)
			{
				return _packageMediaRevisionPath;
			}
			return currentPath;
		}

		void ButtonFolderClick(object sender, EventArgs e)
		{
			// Uses the absolute Path, so relative text opens the real folder. The quotes keep a
			// path with spaces as one argument.
			var selectedFolder = Path;
            
			Process.Start("explorer.exe", "\"" + selectedFolder + "\"");
		}
		/// <summary>
		/// Ctrl+A selects all of the text box, and other keys get default handling.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == (Keys.A | Keys.Control))
			{
                textBoxValue.SelectAll();
				return true;
			}
			else return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: the text box fills the control, and both buttons sit in a 58-pixel
		/// panel docked right.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panelFileControls = new RadPanel();
			this.buttonFolder = new RadButton();
			this.buttonBrowse = new RadButton();
			this.folderBrowserDialog = new FolderBrowserDialog();
			this.toolTip1 = new ToolTip(this.components);
			this.textBoxValue = new RadTextBox();
			((System.ComponentModel.ISupportInitialize)(this.panelFileControls)).BeginInit();
			this.panelFileControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.buttonFolder)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonBrowse)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textBoxValue)).BeginInit();
			this.SuspendLayout();
			// 
			// panelFileControls
			// 
			this.panelFileControls.Controls.Add(this.buttonFolder);
			this.panelFileControls.Controls.Add(this.buttonBrowse);
			this.panelFileControls.Dock = DockStyle.Right;
			this.panelFileControls.Location = new Point(398, 1);
			this.panelFileControls.Name = "panelFileControls";
			this.panelFileControls.Size = new Size(58, 25);
			this.panelFileControls.TabIndex = 4;
			this.panelFileControls.GetChildAt(0).GetChildAt(1).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
			// 
			// buttonFolder
			// 
			this.buttonFolder.ImageAlignment = ContentAlignment.MiddleCenter;
			this.buttonFolder.Location = new Point(28, 0);
			this.buttonFolder.Name = "buttonFolder";
			this.buttonFolder.Padding = new Padding(0, 0, 1, 1);
			this.buttonFolder.Size = new Size(22, 22);
			this.buttonFolder.TabIndex = 2;
			this.toolTip1.SetToolTip(this.buttonFolder, "Opens selected folder in windows explorer");
			this.buttonFolder.Click += new EventHandler(this.ButtonFolderClick);
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.ImageAlignment = ContentAlignment.MiddleCenter;
			this.buttonBrowse.Location = new Point(3, 0);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Padding = new Padding(0, 0, 1, 1);
			this.buttonBrowse.Size = new Size(22, 22);
			this.buttonBrowse.TabIndex = 1;
			this.toolTip1.SetToolTip(this.buttonBrowse, "Opens folder selection dialog");
			this.buttonBrowse.Click += new EventHandler(this.ButtonBrowseClick);
			// 
			// textBoxValue
			// 
			this.textBoxValue.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			this.textBoxValue.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
			this.textBoxValue.AutoSize = false;
			this.textBoxValue.Dock = DockStyle.Fill;
			this.textBoxValue.Location = new Point(0, 1);
			this.textBoxValue.MaximumSize = new Size(0, 22);
			this.textBoxValue.Name = "textBoxValue";
			this.textBoxValue.RootElement.MaxSize = new Size(0, 22);
			this.textBoxValue.Size = new Size(398, 22);
			this.textBoxValue.TabIndex = 0;
			this.textBoxValue.TextChanged += new EventHandler(this.TextBoxValueTextChanged);
			// 
			// FolderSettingValueControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.Controls.Add(this.textBoxValue);
			this.Controls.Add(this.panelFileControls);
			this.Name = "FolderSettingValueControl";
			this.Padding = new Padding(0, 1, 0, 0);
			this.Size = new Size(456, 26);
			((System.ComponentModel.ISupportInitialize)(this.panelFileControls)).EndInit();
			this.panelFileControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.buttonFolder)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonBrowse)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textBoxValue)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
