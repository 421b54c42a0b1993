namespace BraviDor.UI.Controls.SettingValueControls
{
    partial class FileSettingValueControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Telerik.WinControls Generated Code

        /// <summary>
        /// Required method for Telerik.WinControls Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.AutoCompleteMode autoCompleteMode3 = (System.Windows.Forms.AutoCompleteMode)(((System.Windows.Forms.AutoCompleteMode.SuggestAppend | System.Windows.Forms.AutoCompleteMode.Suggest) 
            | System.Windows.Forms.AutoCompleteMode.Append));
            this.panelFileControls = new Telerik.WinControls.UI.RadPanel();
            this.buttonFile = new Telerik.WinControls.UI.RadButton();
            this.buttonBrowse = new Telerik.WinControls.UI.RadButton();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.textBoxValue = new Telerik.WinControls.UI.RadTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.panelFileControls)).BeginInit();
            this.panelFileControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBrowse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxValue)).BeginInit();
            this.SuspendLayout();
            // 
            // panelFileControls
            // 
            this.panelFileControls.Controls.Add(this.buttonFile);
            this.panelFileControls.Controls.Add(this.buttonBrowse);
            this.panelFileControls.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelFileControls.Location = new System.Drawing.Point(316, 1);
            this.panelFileControls.Name = "panelFileControls";
            this.panelFileControls.Size = new System.Drawing.Size(58, 25);
            this.panelFileControls.TabIndex = 1;
            // 
            // 
            // 
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelFileControls.GetChildAt(0).GetChildAt(1))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // buttonFile
            // 
            this.buttonFile.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonFile.Location = new System.Drawing.Point(28, 0);
            this.buttonFile.Name = "buttonFile";
            this.buttonFile.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.buttonFile.Size = new System.Drawing.Size(22, 22);
            this.buttonFile.TabIndex = 2;
            this.toolTip1.SetToolTip(this.buttonFile, "Opens selected file in notepad");
            this.buttonFile.Click += new System.EventHandler(this.ButtonFileClick);
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonBrowse.Location = new System.Drawing.Point(3, 0);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.buttonBrowse.Size = new System.Drawing.Size(22, 22);
            this.buttonBrowse.TabIndex = 1;
            this.toolTip1.SetToolTip(this.buttonBrowse, "Opens file selection dialog");
            this.buttonBrowse.Click += new System.EventHandler(this.ButtonBrowseClick);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog";
            // 
            // textBoxValue
            // 
            this.textBoxValue.AutoCompleteMode = autoCompleteMode3;
            this.textBoxValue.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.textBoxValue.AutoSize = false;
            this.textBoxValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxValue.Location = new System.Drawing.Point(0, 1);
            this.textBoxValue.MaximumSize = new System.Drawing.Size(0, 22);
            this.textBoxValue.Name = "textBoxValue";
            // 
            // 
            // 
            this.textBoxValue.RootElement.MaxSize = new System.Drawing.Size(0, 22);
            this.textBoxValue.Size = new System.Drawing.Size(316, 22);
            this.textBoxValue.TabIndex = 0;
            this.textBoxValue.TextChanged += new System.EventHandler(this.TextBoxValueTextChanged);
            // 
            // FileSettingValueControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.textBoxValue);
            this.Controls.Add(this.panelFileControls);
            this.Name = "FileSettingValueControl";
            this.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.Size = new System.Drawing.Size(374, 26);
            ((System.ComponentModel.ISupportInitialize)(this.panelFileControls)).EndInit();
            this.panelFileControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buttonFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBrowse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxValue)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Telerik.WinControls.UI.RadPanel panelFileControls;
        private Telerik.WinControls.UI.RadButton buttonFile;
        private Telerik.WinControls.UI.RadButton buttonBrowse;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.ToolTip toolTip1;
        private Telerik.WinControls.UI.RadTextBox textBoxValue;
    }
}
