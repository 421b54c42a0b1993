/*
 * A wizard page that edits a blueprint's export metadata (name, version, author, company,
 * description and save location) by binding its text controls to ActiveBlueprint. Construction
 * builds the controls and then swaps their designer captions for WizardMessages strings. LoadData
 * runs the base load and then SetUpPage, which rebinds every field and sets the page description.
 * Page validation is handed to the blueprint's own ValidateMetadata.
 */
using BraviDor.Data;
using BraviDor.UI.Controls.Properties;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using Telerik.WinControls;
using Telerik.WinControls.Design;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views
{
    public class BpExportMetadataWizardPage : BaseBlueprintWizardPage
    {
        private System.ComponentModel.IContainer components = null;
        protected Telerik.WinControls.UI.RadLabel labelName;
        protected Telerik.WinControls.UI.RadTextBox textBoxName;
        protected Telerik.WinControls.UI.RadLabel labelDescription;
        protected Telerik.WinControls.UI.RadTextBoxControl textBoxDescription;
        protected Telerik.WinControls.UI.RadLabel labelCompanyName;
        protected Telerik.WinControls.UI.RadTextBox textBoxCompanyName;
        protected Telerik.WinControls.UI.RadTextBox textBoxAuthor;
        protected Telerik.WinControls.UI.RadLabel labelVersion;
        protected Telerik.WinControls.UI.RadTextBox textBoxVersion;
        protected Telerik.WinControls.UI.RadLabel labelAuthor;
        protected Telerik.WinControls.UI.RadLabel labelArchiveLocation;
        protected AMFileBrowseEditor fileBrowseEditorArchiveLocation;

    private BpExportMetadataWizardPage()
    {
      this.InitializeComponent();
      // This must run after InitializeComponent, because the labels do not exist before it and its
      // localized captions and filter overwrite the literals the designer sets.
      this.SetUpVisualElements();
    }

    private void SetUpVisualElements()
    {
      this.labelName.Text = WizardMessages.BpExportMetadataPage_LabelName;
      this.labelDescription.Text = WizardMessages.BpExportMetadataPage_LabelDescription;
      this.labelCompanyName.Text = WizardMessages.BpExportMetadataPage_LabelCompanyName;
      this.labelVersion.Text = WizardMessages.BpExportMetadataPage_LabelVersion;
      this.labelAuthor.Text = WizardMessages.BpExportMetadataPage_LabelAuthor;
      this.labelArchiveLocation.Text = WizardMessages.BpExportMetadataPage_LabelArchiveLocation;
      this.fileBrowseEditorArchiveLocation.FileDialogFilter = WizardMessages.BpExportMetadataPage_FileBrowseEditorArchiveLocation;
    }
    /// <summary>
    /// Chains to the private constructor so the controls are built before the callback handler is
    /// stored.
    /// </summary>
    public BpExportMetadataWizardPage(Controllers.IBlueprintCallbackHandler callback)
      : this()
    {
      this.CallBackHandler = callback;
    }

    public override void LoadData() {
      base.LoadData();

      // Bindings are rebuilt on every load, so a different ActiveBlueprint is picked up each time
      // the page loads.
      SetUpPage();
    }

    protected virtual void SetUpPage() {
      SetUpDataBindings();

      PageDescription = WizardMessages.BpExportMetadataPage_PageDescription;
    }

    protected void SetUpDataBindings() {
      // Clearing first matters because LoadData can run repeatedly, and WinForms throws when a
      // second binding targets the same control property.
      ClearDatabindings();

      textBoxName.DataBindings.Add("Text", ActiveBlueprint, ObjectUtils.GetPropertyName(() => ActiveBlueprint.Name));
      textBoxVersion.DataBindings.Add("Text", ActiveBlueprint, ObjectUtils.GetPropertyName(() => ActiveBlueprint.Version));
      textBoxAuthor.DataBindings.Add("Text", ActiveBlueprint, ObjectUtils.GetPropertyName(() => ActiveBlueprint.Author));
      textBoxCompanyName.DataBindings.Add("Text", ActiveBlueprint, ObjectUtils.GetPropertyName(() => ActiveBlueprint.Company));
      textBoxDescription.DataBindings.Add("Text", ActiveBlueprint, ObjectUtils.GetPropertyName(() => ActiveBlueprint.Description));

      // The path typed or chosen in the save dialog is written back to the blueprint's Location
      // through this binding.
      fileBrowseEditorArchiveLocation.DataBindings.Add("Text", ActiveBlueprint, ObjectUtils.GetPropertyName(() => ActiveBlueprint.Location));
    }

    protected void ClearDatabindings() {
      // Only direct children that are RadControl instances are cleared; nested controls are not
      // visited.
      foreach (var ctrl in Controls.OfType<RadControl>()) {
        ctrl.DataBindings.Clear();
      }
    }

    protected override BraviDor.Data.Validation.ValidationResult ValidatePage() {
      // The blueprint's result is returned unchanged, so this page adds no checks of its own.
      var result = this.ActiveBlueprint.ValidateMetadata();

      return result;

    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">A value indicating whether managed resources should be disposed.</param>
    protected override void Dispose(bool disposing)
    {
      // components stays null unless designer components were added, hence the guard.
      if (disposing && (components != null))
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
            this.labelName = new Telerik.WinControls.UI.RadLabel();
            this.textBoxName = new Telerik.WinControls.UI.RadTextBox();
            this.labelDescription = new Telerik.WinControls.UI.RadLabel();
            this.textBoxDescription = new Telerik.WinControls.UI.RadTextBoxControl();
            this.labelCompanyName = new Telerik.WinControls.UI.RadLabel();
            this.textBoxCompanyName = new Telerik.WinControls.UI.RadTextBox();
            this.labelVersion = new Telerik.WinControls.UI.RadLabel();
            this.textBoxVersion = new Telerik.WinControls.UI.RadTextBox();
            this.labelAuthor = new Telerik.WinControls.UI.RadLabel();
            this.textBoxAuthor = new Telerik.WinControls.UI.RadTextBox();
            this.labelArchiveLocation = new Telerik.WinControls.UI.RadLabel();
            this.fileBrowseEditorArchiveLocation = new BraviDor.UI.Controls.AMFileBrowseEditor();
            ((System.ComponentModel.ISupportInitialize)(this.labelName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelCompanyName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxCompanyName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelAuthor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxAuthor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelArchiveLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileBrowseEditorArchiveLocation)).BeginInit();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(3, 4);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(39, 18);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name:";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(118, 3);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(278, 20);
            this.textBoxName.TabIndex = 1;
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(3, 109);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(66, 18);
            this.labelDescription.TabIndex = 8;
            this.labelDescription.Text = "Description:";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(118, 107);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(278, 87);
            this.textBoxDescription.TabIndex = 9;
            // 
            // labelCompanyName
            // 
            this.labelCompanyName.Location = new System.Drawing.Point(3, 83);
            this.labelCompanyName.Name = "labelCompanyName";
            this.labelCompanyName.Size = new System.Drawing.Size(87, 18);
            this.labelCompanyName.TabIndex = 6;
            this.labelCompanyName.Text = "Company name:";
            // 
            // textBoxCompanyName
            // 
            this.textBoxCompanyName.Location = new System.Drawing.Point(118, 81);
            this.textBoxCompanyName.Name = "textBoxCompanyName";
            this.textBoxCompanyName.Size = new System.Drawing.Size(278, 20);
            this.textBoxCompanyName.TabIndex = 7;
            // 
            // labelVersion
            // 
            this.labelVersion.Location = new System.Drawing.Point(3, 30);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(46, 18);
            this.labelVersion.TabIndex = 2;
            this.labelVersion.Text = "Version:";
            // 
            // textBoxVersion
            // 
            this.textBoxVersion.Location = new System.Drawing.Point(118, 29);
            this.textBoxVersion.Name = "textBoxVersion";
            this.textBoxVersion.Size = new System.Drawing.Size(278, 20);
            this.textBoxVersion.TabIndex = 3;
            // 
            // labelAuthor
            // 
            this.labelAuthor.Location = new System.Drawing.Point(3, 56);
            this.labelAuthor.Name = "labelAuthor";
            this.labelAuthor.Size = new System.Drawing.Size(43, 18);
            this.labelAuthor.TabIndex = 4;
            this.labelAuthor.Text = "Author:";
            // 
            // textBoxAuthor
            // 
            this.textBoxAuthor.Location = new System.Drawing.Point(118, 55);
            this.textBoxAuthor.Name = "textBoxAuthor";
            this.textBoxAuthor.Size = new System.Drawing.Size(278, 20);
            this.textBoxAuthor.TabIndex = 5;
            // 
            // labelArchiveLocation
            // 
            this.labelArchiveLocation.Location = new System.Drawing.Point(3, 202);
            this.labelArchiveLocation.Name = "labelArchiveLocation";
            this.labelArchiveLocation.Size = new System.Drawing.Size(45, 18);
            this.labelArchiveLocation.TabIndex = 10;
            this.labelArchiveLocation.Text = "Save to:";
            // 
            // fileBrowseEditorArchiveLocation
            // 
            this.fileBrowseEditorArchiveLocation.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.fileBrowseEditorArchiveLocation.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.fileBrowseEditorArchiveLocation.AutoSize = false;
            this.fileBrowseEditorArchiveLocation.DialogType = AMFileBrowseEditorDialogType.SaveFileDialog;
            this.fileBrowseEditorArchiveLocation.FileDialogFilter = "Blueprint Files (*.amblp)|*.amblp";
            this.fileBrowseEditorArchiveLocation.Location = new System.Drawing.Point(118, 200);
            this.fileBrowseEditorArchiveLocation.Name = "fileBrowseEditorArchiveLocation";
            this.fileBrowseEditorArchiveLocation.Size = new System.Drawing.Size(278, 21);
            this.fileBrowseEditorArchiveLocation.TabIndex = 11;
            // 
            // BpExportMetadataWizardPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.fileBrowseEditorArchiveLocation);
            this.Controls.Add(this.labelArchiveLocation);
            this.Controls.Add(this.textBoxAuthor);
            this.Controls.Add(this.labelAuthor);
            this.Controls.Add(this.textBoxVersion);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.textBoxCompanyName);
            this.Controls.Add(this.labelCompanyName);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.Name = "BpExportMetadataWizardPage";
            this.Size = new System.Drawing.Size(1247, 572);
            ((System.ComponentModel.ISupportInitialize)(this.labelName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelCompanyName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxCompanyName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelAuthor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxAuthor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelArchiveLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileBrowseEditorArchiveLocation)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    #endregion
  }
}
