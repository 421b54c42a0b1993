/*
 * Serves as the import wizard's file-selection page, where the user enters or browses to a
 * blueprint file path. Each text change calls the handler's HandleCallback with this page. The
 * page is valid only when the path names an existing file, and on leaving, the path is copied to
 * the import handler's FilePath.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BraviDor.Data.Validation;
using BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;
using BraviDor.UI.Entities;
using Image = System.Drawing.Image;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views.Import
{
    public class SelectBlueprintFilePage : BaseBlueprintWizardPage
    {
        #region  Properties 
        /// <summary>
        /// Returns the editor's current text as typed, with no trimming or normalisation.
        /// </summary>
        public string SelectedFilePath => this.fileBrowseEditor.Text;
        #endregion

        private SelectBlueprintFilePage()
        {
            InitializeComponent();
            SetUpVisualElements();
            // The handler is wired after InitializeComponent, so the designer's initial property
            // setup does not reach the callback.
            this.fileBrowseEditor.TextChanged += FileBrowseEditorOnTextChanged;
        }

        private void SetUpVisualElements()
        {
            // Replaces the filter string set in InitializeComponent with the one from the message
            // resources.
            this.fileBrowseEditor.FileDialogFilter = WizardMessages.BpImportSelectBlueprintFilePage_FileBrowseEditor;
            this.labelSelectFile.Text = WizardMessages.BpImportSelectBlueprintFilePage_LabelSelectFile;
            this.labelInfo.Text = WizardMessages.BpImportSelectBlueprintFilePage_LabelInfo;
            this.labelWelcome.Text = WizardMessages.BpImportSelectBlueprintFilePage_LabelWelcome;
        }

        public SelectBlueprintFilePage(IBlueprintImportCallbackHandler callback)
            : this()
        {
            // CallBackHandler is assigned before the text is cleared. If clearing raises
            // TextChanged, the handler already has a target.
            this.CallBackHandler = callback;
            this.fileBrowseEditor.Text = "";
        }

        public override void LoadData()
        {
            base.LoadData();
            this.PageDescription = WizardMessages.BpImportSelectBlueprintFilePage_PageDescription;
        }

        private void FileBrowseEditorOnTextChanged(object sender, EventArgs eventArgs)
        {
            // Passes this page on every keystroke or browse result, so the handler sees each
            // intermediate value of the path.
            this.CallBackHandler.HandleCallback(this);
        }

        protected override ValidationResult ValidatePage()
        {
            // File.Exists also returns false for directories and for paths that cannot be
            // accessed, so those fail in the same way as an empty entry.
            if (string.IsNullOrEmpty(this.fileBrowseEditor.Text) || !File.Exists(this.fileBrowseEditor.Text))
            {
                return new ValidationResult(
                    WizardMessages.BpImportSelectBlueprintFilePage_SelectValidBlueprintFile);
            }
            return new ValidationResult(true);
        }

        /// <summary>
        /// The cast assumes the handler passed to the public constructor implements
        /// IBlueprintImportCallbackHandler, which that constructor's parameter type enforces.
        /// </summary>
        public override void OnPageLeaving()
        {
            ((IBlueprintImportCallbackHandler)this.CallBackHandler).FilePath = this.SelectedFilePath;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.fileBrowseEditor = new AMFileBrowseEditor();
            this.labelSelectFile = new Telerik.WinControls.UI.RadLabel();
            this.labelInfo = new Telerik.WinControls.UI.RadLabel();
            this.labelWelcome = new Telerik.WinControls.UI.RadLabel();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileBrowseEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelSelectFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelWelcome)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.fileBrowseEditor);
            this.panel1.Controls.Add(this.labelSelectFile);
            this.panel1.Controls.Add(this.labelInfo);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(1, 45);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(692, 254);
            this.panel1.TabIndex = 0;
            // 
            // fileBrowseEditor
            // 
            this.fileBrowseEditor.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.fileBrowseEditor.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.fileBrowseEditor.AutoSize = false;
            this.fileBrowseEditor.DialogType = AMFileBrowseEditorDialogType.OpenFileDialog;
            this.fileBrowseEditor.FileDialogFilter = "Blueprint Files (*.amblp)|*.amblp";
            this.fileBrowseEditor.Location = new System.Drawing.Point(10, 84);
            this.fileBrowseEditor.MinimumSize = new System.Drawing.Size(300, 20);
            this.fileBrowseEditor.Name = "fileBrowseEditor";
            this.fileBrowseEditor.RootElement.MaxSize = new System.Drawing.Size(0, 0);
            this.fileBrowseEditor.RootElement.MinSize = new System.Drawing.Size(300, 20);
            this.fileBrowseEditor.Size = new System.Drawing.Size(300, 20);
            this.fileBrowseEditor.TabIndex = 2;
            // 
            // labelSelectFile
            // 
            this.labelSelectFile.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelSelectFile.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.labelSelectFile.Location = new System.Drawing.Point(10, 60);
            this.labelSelectFile.Name = "labelSelectFile";
            this.labelSelectFile.Size = new System.Drawing.Size(126, 21);
            this.labelSelectFile.TabIndex = 1;
            this.labelSelectFile.Text = "Select file to import:";
            // 
            // labelInfo
            // 
            this.labelInfo.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.labelInfo.Location = new System.Drawing.Point(10, 8);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(327, 21);
            this.labelInfo.TabIndex = 0;
            this.labelInfo.Text = "Please select the blueprint archive you want to import.";
            // 
            // labelWelcome
            // 
            this.labelWelcome.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelWelcome.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelWelcome.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.labelWelcome.Location = new System.Drawing.Point(1, 1);
            this.labelWelcome.Name = "labelWelcome";
            this.labelWelcome.Padding = new System.Windows.Forms.Padding(10);
            this.labelWelcome.Size = new System.Drawing.Size(692, 44);
            this.labelWelcome.TabIndex = 0;
            this.labelWelcome.Text = "Welcome to the Blueprint Import Wizard";
            // 
            // radPanel1
            // 
            this.radPanel1.Controls.Add(this.panel1);
            this.radPanel1.Controls.Add(this.labelWelcome);
            this.radPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPanel1.Location = new System.Drawing.Point(0, 0);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Padding = new System.Windows.Forms.Padding(1);
            this.radPanel1.Size = new System.Drawing.Size(694, 300);
            this.radPanel1.TabIndex = 1;
            // 
            // SelectBlueprintFilePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.radPanel1);
            this.Name = "SelectBlueprintFilePage";
            this.Size = new System.Drawing.Size(694, 300);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileBrowseEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelSelectFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelWelcome)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            this.radPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private Telerik.WinControls.UI.RadLabel labelWelcome;
        private Telerik.WinControls.UI.RadLabel labelInfo;
        private Telerik.WinControls.UI.RadLabel labelSelectFile;
        private Telerik.WinControls.UI.RadPanel radPanel1;
        private AMFileBrowseEditor fileBrowseEditor;
    }
}
