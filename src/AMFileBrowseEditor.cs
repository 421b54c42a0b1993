using System.ComponentModel;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Represents a File Browse Editor control
    /// </summary>
    public class AMFileBrowseEditor : RadTextBox
    {
        /// <summary>
        /// Gets or sets the BrowseButton. 
        /// </summary>
        /// <returns>BrowseButton.</returns>
        [Browsable(false)]
        public RadButton BrowseButton { get; set; }

        /// <summary>
        /// Gets or sets the dialog type. 
        /// </summary>
        /// <returns>dialog type.</returns>
        public AMFileBrowseEditorDialogType DialogType { get; set; }

        /// <summary>
        /// Gets or sets the file dialog filter. 
        /// </summary>
        /// <returns>The file dialog filter.</returns>
        public string FileDialogFilter { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AMFileBrowseEditor"/> class.
        /// </summary>
        public AMFileBrowseEditor()
        {
            // Using RadTextBox's theme class makes the themes style this derived control like a
            // plain RadTextBox.
            this.ThemeClassName = typeof(RadTextBox).FullName;
            this.AutoCompleteSource = AutoCompleteSource.FileSystem;
            this.AutoCompleteMode = AutoCompleteMode.SuggestAppend;

            //  Panel to dock the browse button
            Panel panel = new Panel() { BackColor = Color.Transparent, Padding = new Padding(2), Dock = DockStyle.Right, Width = 24 };
                                
            //Create Browsebutton, dock inside buttonpanel
            RadButton AMBtn = new RadButton() { Text = ". . .", TextAlignment = ContentAlignment.MiddleCenter, Cursor = Cursors.Default, Dock = DockStyle.Fill };
            BrowseButton = AMBtn;
            BrowseButton.Click += BrowseButtonOnClick;
            panel.Controls.Add(this.BrowseButton);

            //Add padding so the text doesn't go over the browsebutton
            TextBoxElement.Padding = new Padding(TextBoxElement.Padding.Left, TextBoxElement.Padding.Top,
                this.BrowseButton.Width + 5, TextBoxElement.Padding.Bottom);

            //Add the buttonpanel to the control, align to the right
            this.Controls.Add(panel);
            // This keeps the docked button panel above other children in z-order.
            panel.BringToFront();
        }
                
        private void BrowseButtonOnClick(object sender, EventArgs eventArgs)
        {
            FileDialog fileDialog;
            // Any unrecognised DialogType falls back to an open dialog.
            switch (DialogType)
            {
                case AMFileBrowseEditorDialogType.OpenFileDialog:
                    fileDialog = new OpenFileDialog(); 
                    break;
                
                case AMFileBrowseEditorDialogType.SaveFileDialog:
                    fileDialog = new SaveFileDialog();                     
                    break;

                default:
                   fileDialog = new OpenFileDialog();
                    break;
            }

            // The dialog is disposed whatever the result.
            using (fileDialog)
            {
                // The filter uses "Description|*.ext" pairs. A malformed string makes the setter
                // throw ArgumentException.
                fileDialog.Filter = FileDialogFilter;

                if (!String.IsNullOrEmpty(this.Text))
                {
                    string path = GetPath();
                    // File.GetAttributes needs an existing path, hence the check. A folder opens
                    // in itself, a file in its parent.
                    if (!String.IsNullOrEmpty(path) && (File.Exists(path) || Directory.Exists(path)))
                    {
                        fileDialog.InitialDirectory = (File.GetAttributes(path).HasFlag(FileAttributes.Directory))
                            ? path
                            : Path.GetDirectoryName(path);
                    }
                    // The name is prefilled even when the path doesn't exist. For a folder it is
                    // the last segment: "C:\Data\Logs" gives "Logs".
                    fileDialog.FileName = !String.IsNullOrEmpty(path) ? Path.GetFileName(path) : "";
                }

                // The text is replaced with the full chosen path only on OK.
                if (fileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.Text = fileDialog.FileName;
                }
            }
        }

        private string GetPath()
        {
            string path = this.Text;

            try
            {
                // Any exception from these checks is swallowed, and the text comes back unchanged.
                if (Directory.Exists(path))
                    return path;
                if (!String.IsNullOrEmpty(path) && 
                    Directory.Exists(Path.GetDirectoryName(path)) || File.Exists(path))
                    return path;
            }
            catch
            {
            }

            return path;
        }
    }
}
