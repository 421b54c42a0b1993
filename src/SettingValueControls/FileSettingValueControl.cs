/*
 * Edits a file path setting through a text box with file-system autocomplete, a browse button that
 * opens a file dialog, and a button that opens the file for editing. The edited File is a clone of
 * the one assigned, and the text box is copied back into it whenever the text changes or Value is
 * read. When an ancestor is a package view or custom package settings dialog with a media
 * revision, the Load handler records that media folder. From then on, paths inside it are shown
 * and stored relative to it, and Path rebuilds the full path. Programmatic text updates detach the
 * TextChanged handler, so they neither raise Changed nor rebind.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BraviDor.Data.Entities;
using BraviDor.Data.Types;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Controls.VariableControls;
using BraviDor.UI.Data;
using Telerik.WinControls.UI;
using File = BraviDor.Data.Types.File;
using Path = System.IO.Path;

namespace BraviDor.UI.Controls.SettingValueControls;

public partial class FileSettingValueControl : UserControl, IValueControl
{
    /// <summary>
    /// Clone of the assigned File; null until Value is given a non-null File.
    /// </summary>
    private File value;

    #region Constructors (1) 

    public FileSettingValueControl ()
    {
        InitializeComponent();

        buttonFile.Image = Properties.Resources.File;
        buttonBrowse.Image = Properties.Resources.Browse;

        // Swaps both button images between the normal and disabled sets whenever Enabled changes.
        EnabledChanged += FileSettingValueControlEnabledChanged;

        // The media folder lookup walks the Parent chain, so it runs in Load, once the control has
        // been placed in its containers.
        Load += OnLoad;
    }

    #endregion Constructors 
    #region Properties (4) 

    public File Value
    {
        // Reading Value has a side effect: the current text box content, made relative to the
        // media folder where that applies, is first written into value.Path.
        get
        {
            if(value != null)
            {
                DoBinding();
            }

            return value; 
        }
        set
        {
            if(value != null)
            {
                // Edits go to this copy, and callers see them through the Value getter.
                this.value = (File)value.Clone();

                // The handler is removed while the text is set, so this programmatic change
                // neither raises Changed nor rebinds the path.
                textBoxValue.TextChanged -= TextBoxValueTextChanged;
                textBoxValue.Text = this.value.Path;
                textBoxValue.TextChanged += TextBoxValueTextChanged;

                openFileDialog.Filter = this.value.ExtensionFilter;

                // An empty path clears the dialog's file name and leaves InitialDirectory
                // untouched.
                if(string.IsNullOrEmpty(value.Path))
                {
                    openFileDialog.FileName = String.Empty;
                    return;
                }

                // Splitting the environment-expanded path can throw ArgumentException for
                // malformed input; that is reported to the user instead of propagating.
                try
                {
                    openFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(Environment.ExpandEnvironmentVariables(this.value.Path));

                openFileDialog.FileName = System.IO.Path.GetFileName(Environment.ExpandEnvironmentVariables(this.value.Path));

                }
                catch(ArgumentException)
                {
                    AMMessageBox.ShowErrorMessage($"There was an error while trying to read the value: {Value.Path}{Environment.NewLine}Make sure that you only provide the location to a file here, use the arguments to pass any arguments to the file (if available)");
                }
                
                
            }
            else
            {
                this.value = null;
            }
        }
    }

    private void OnLoad(object sender, EventArgs eventArgs)
    {
        // Empty when no ancestor supplies a media revision; the control then acts as a plain path
        // editor.
        _packageMediaRevisionPath = GetPackageRevision(this.Parent);
        
        if(!string.IsNullOrEmpty(_packageMediaRevisionPath))
        {
            _mediaRevisionSet = true;
            openFileDialog.InitialDirectory = _packageMediaRevisionPath;

            var valueFolderPath = string.IsNullOrEmpty(this.value.Path) ? this.value.Path : Environment.ExpandEnvironmentVariables(this.value.Path);
            // The match is a case-insensitive prefix test on whole folder names, so the prefix is
            // only cut off when the path lies inside the media folder.
            if (!string.IsNullOrEmpty(valueFolderPath) && IsInMediaFolder(valueFolderPath))
            {
                openFileDialog.InitialDirectory = valueFolderPath;

                textBoxValue.TextChanged -= TextBoxValueTextChanged;
                // The prefix is cut by length and leading backslashes (or slashes) are trimmed, so with media
                // folder C:\M and value C:\M\a\b.txt the box shows a\b.txt.
                textBoxValue.Text = valueFolderPath.Remove(0, _packageMediaRevisionPath.Count()).TrimStart('\\', '/');
                textBoxValue.TextChanged += TextBoxValueTextChanged;
            }
        }

        // The file button is only usable when there is text to open.
        if(string.IsNullOrEmpty(textBoxValue.Text))
        {
            buttonFile.Enabled = false;
        }
        else
        {
            buttonFile.Enabled = true;
        }
    }

    /// <summary>
    /// Walks up the Parent chain, matching ancestors first by Name and then by type. The first
    /// match with a MediaRevision wins; a matching name without a revision, or a failed cast, keeps
    /// climbing. A null parent ends the walk with an empty string.
    /// </summary>
    private static string GetPackageRevision(Control parent)
    {
        if(parent == null)
        {
            return string.Empty;
        }
        
        if(parent.Name == "PackageViewControl")
        {
            var packageView = parent as PackageView;
            if(packageView != null && packageView.Value.MediaRevision != null)
            {
                return UIDataController.Controller.Manager.GetPackageMediaRevisionPath(packageView.Value.MediaRevision);
            }
        }
        else if (parent.Name == "CustomPackageSettingsDialog")
        {
            var customPackageSettingsDialog = parent as CustomPackageSettingsDialog;
            if(customPackageSettingsDialog != null && customPackageSettingsDialog.Package.MediaRevision != null)
            {
                return UIDataController.Controller.Manager.GetPackageMediaRevisionPath(customPackageSettingsDialog.Package.MediaRevision);
            }
        }

        return GetPackageRevision(parent.Parent) ?? string.Empty;
    }

    /// <summary>
    /// Used by the Path setter and after browsing. Inside the media folder, the relative remainder
    /// is shown without raising TextChanged. Otherwise the raw path is set, which does raise
    /// TextChanged and so rebinds value.Path and raises Changed.
    /// </summary>
    private void DisplayRelativePathInTextBox(string path)
    {
        var fullPath = Environment.ExpandEnvironmentVariables(path);

        // Both checks must pass: a case-insensitive substring test on the unexpanded path, and the
        // stricter folder-prefix test on the expanded path.
        if(_mediaRevisionSet && !string.IsNullOrEmpty(fullPath) && path.ToLower().Contains(_packageMediaRevisionPath.ToLower()) && IsInMediaFolder(fullPath))
        {
            textBoxValue.TextChanged -= TextBoxValueTextChanged;
            textBoxValue.Text = fullPath.Remove(0, _packageMediaRevisionPath.Count()).TrimStart('\\', '/');
            textBoxValue.TextChanged += TextBoxValueTextChanged;
            return;
        }
        textBoxValue.Text = path;
    }

    /// <summary>
    /// Storage counterpart of DisplayRelativePathInTextBox. Empty text returns empty, and text
    /// inside the media folder returns its relative remainder. Anything else is returned as typed,
    /// with environment variables unexpanded.
    /// </summary>
    private string GetRelativePathForSaving()
    {
        if (textBoxValue.Text.Any())
        {
            var fullPath = Environment.ExpandEnvironmentVariables(textBoxValue.Text);
            
            if(_mediaRevisionSet && !string.IsNullOrEmpty(fullPath) && textBoxValue.Text.ToLower().Contains(_packageMediaRevisionPath.ToLower()) && IsInMediaFolder(fullPath))
            {
                return fullPath.Remove(0, _packageMediaRevisionPath.Count()).TrimStart('\\', '/');
            }
        }
        
        return textBoxValue.Text;
    }
    /// <summary>
    /// Turns the displayed text back into a full path: a single leading backslash is appended to the media
    /// folder, rooted text is kept, other text is combined with the media folder.
    /// </summary>
    public string Path 
    {
        get
        {
            // Without a media folder, the text is returned as is.
            if(!string.IsNullOrEmpty(textBoxValue.Text) && _mediaRevisionSet)
            {
                // Two leading backslashes mark a UNC path, which is not joined to the media
                // folder; with media C:\M, the text \a.txt gives C:\M\a.txt.
                if(textBoxValue.Text.StartsWith("\\") && !textBoxValue.Text.StartsWith("\\\\"))
                {
                    return _packageMediaRevisionPath + textBoxValue.Text;
                }

                // Text that is rooted after environment expansion, such as %TEMP%\x, is returned
                // unexpanded.
                if(System.IO.Path.IsPathRooted(Environment.ExpandEnvironmentVariables(textBoxValue.Text)))
                {
                    return textBoxValue.Text;
                }

                // With media C:\M, relative text such as a\b.txt becomes C:\M\a\b.txt.
                return System.IO.Path.Combine(_packageMediaRevisionPath, textBoxValue.Text);
            }

            return textBoxValue.Text;   
        }
        set 
        { 
            // Ignored until a File has been assigned through Value.
            if(this.value != null)
            {
                this.value.Path = value;
                DisplayRelativePathInTextBox(value);
            } 
        }
    }
    
    #endregion Properties 

    #region Events (1) 

    /// <summary>
    /// Raised on each user text change and after a successful browse, but not for programmatic
    /// updates made with the handler detached.
    /// </summary>
    public event EventHandler Changed; 
    
    #endregion Events 

    #region Methods (7) 

    // Public Methods (1) 
    private bool _mediaRevisionSet;
    private string _packageMediaRevisionPath;

    public void OnChanged ( EventArgs e )
    {
        if ( Changed != null )
        {
            Changed( this, e );
        }
    }

    // Private Methods (6) 

    private void DoBinding ()
    {
        // Needs value to be non-null; both callers check that first.
        value.Path = GetRelativePathForSaving();
    }

    private bool IsInMediaFolder(string fullPath)
    {
        // Trailing separators are trimmed first, so C:\M\ and C:\M behave alike; the folder
        // itself, with nothing after it, does not count as inside.
        var root = _packageMediaRevisionPath.TrimEnd('\\', '/');
        return fullPath.Length > root.Length && (fullPath[root.Length] == '\\' || fullPath[root.Length] == '/')
            && fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Picks a start point for the browse dialog: an existing directory, a path whose folder
    /// exists, or an existing file. Failing those, it returns the media folder if one is known,
    /// otherwise the path unchanged. With a media folder and empty text, the result is the media
    /// folder.
    /// </summary>
    private string GetPath ()
    {
        var path = Path;

        if ( Directory.Exists( path ) )
        {
            return path;
        }

        if ( (!string.IsNullOrEmpty( path ) && Directory.Exists( System.IO.Path.GetDirectoryName( path ) )) || System.IO.File.Exists( path ) )
        {
            return path;
        }

        if (!_mediaRevisionSet)
        {
            return path;
        }

        return _packageMediaRevisionPath;
    }

    private void TextBoxValueTextChanged ( object sender, EventArgs e )
    {
        if(Parent != null)
        {
            // The grandparent is passed as the variable control; the cast yields null for any
            // other type.
            var varControl = Parent.Parent as AbstractVariableControl;
            VariableBrowserDialog.CheckForDialog(textBoxValue, varControl);
        }
        OnChanged( e );
        // Changed fires before rebinding, but a handler that reads Value still gets the new text
        // because the getter rebinds.
        if(this.value != null) DoBinding();
        if(string.IsNullOrEmpty(textBoxValue.Text))
        {
            buttonFile.Enabled = false;
        }
        else
        {
            buttonFile.Enabled = true;
        }
    }

    private void ButtonBrowseClick ( object sender, EventArgs e )
    {
        var path = GetPath();

        if (!string.IsNullOrEmpty(path))
        {
            if ( System.IO.File.Exists( path ) || Directory.Exists( path ) )
            {
                // GetAttributes tells a folder from a file, so the dialog opens inside a folder
                // path or in a file's folder.
                openFileDialog.InitialDirectory = System.IO.File.GetAttributes( path ).HasFlag( FileAttributes.Directory ) ? path : System.IO.Path.GetDirectoryName( path );
            }
        }

        openFileDialog.FileName = !string.IsNullOrEmpty( path ) ? System.IO.Path.GetFileName( path ) : "" ;

        // Reading Value here also rebinds the current text before the chosen file replaces it.
        if (openFileDialog.ShowDialog() == DialogResult.OK  && Value != null)
        {
            // Shows the chosen file in relative form where possible, then stores that same form
            // and raises Changed.
            DisplayRelativePathInTextBox( openFileDialog.FileName );
            value.Path = GetRelativePathForSaving();
            OnChanged( e );
        }
    }

    private void ButtonFileClick(object sender, EventArgs e)
    {
        // Path gives the full path, rebuilt against the media folder when the text is relative.
        var processStartInfo = new ProcessStartInfo(Path);

        // Open with a process by using a shell 
        processStartInfo.UseShellExecute = true; // needs to be true in order to use Verbs

        // Request an 'Edit' action (will likely fail if the FileType doesn't contain an 'edit' action)
        processStartInfo.Verb = "EDIT";
       
        try
        {
            System.Diagnostics.Process.Start(processStartInfo);
        }
        catch (System.ComponentModel.Win32Exception win32Ex)
        {
            // win32Ex.NativeErrorCode == 1155 -> no application is associated with the specified file for this operation
            
            if(win32Ex.NativeErrorCode == 1155)
            {
                if (AMMessageBox.ShowWarningMessage("There is no application associated with this file extension, would you like to open it in notepad?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    System.Diagnostics.Process.Start("notepad.exe", Path);
                }
            }

            // Native code 2 is the Win32 file-not-found error; any other code is dropped without a
            // message.
            if(win32Ex.NativeErrorCode == 2)
            {
                AMMessageBox.ShowErrorMessage($"Unable to open file: {Path}");
            }
        }
        catch (InvalidOperationException)
        {
        }
    }

    private void FileSettingValueControlEnabledChanged(object sender, EventArgs e)
    {
        if(Enabled)
        {
            buttonFile.Image = Properties.Resources.File;
            buttonBrowse.Image = Properties.Resources.Browse;
            return;
        }

        buttonFile.Image = Properties.Resources.file_disabled;
        buttonBrowse.Image = Properties.Resources.BrowseDisabled;
    } 
    
    #endregion Methods 

    #region Interface Implementations

    #region IValueControl

    /// <summary>
    /// Reading through the interface also runs the getter's rebinding.
    /// </summary>
    object IValueControl.Value
    {
        get { return Value; }
    }

    Type IValueControl.Type
    {
        get { return typeof(File); }
    }

    /// <summary>
    /// If Value is null, this reports empty.
    /// </summary>
    bool IValueControl.IsEmpty
    {
        // A File whose Path is empty also counts as empty.
        get { return Value == null || String.IsNullOrEmpty(Value.Path); }
    }

    #endregion

    #endregion
}
