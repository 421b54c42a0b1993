/*
 * Editor metadata page where the user picks an existing blueprint file. The file is loaded and
 * updated on worker threads, and its fields are then bound to the input boxes. Each text change in
 * the file editor bumps a generation counter. A valid path starts an asynchronous load, and
 * anything else clears the blueprint and disables the inputs. After each await the load compares
 * the generation it captured with the current one. A load that a later change has superseded
 * neither binds data nor shows errors.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.Data.Factories;
using BraviDor.Data.Preferences;
using BraviDor.Data.Utilities;
using BraviDor.Data.Validation;
using BraviDor.GUI.Data;
using BraviDor.GUI.Data.Blueprint;
using BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;
using BraviDor.UI.Data.Blueprints;
using Telerik.WinControls;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views.Editor
{
public class MetadataPage : BpExportMetadataWizardPage
{
    private System.ComponentModel.IContainer components;
    private RadPanel saveToPanel;
    private AMFileBrowseEditor saveToFileBrowseEditor;
    private RadLabel saveToLabel;

    public MetadataPage(IBlueprintCallbackHandler callbackHandler) : base(callbackHandler)
    {
        InitializeComponent();
        SetUpVisualElements();
    }

    protected override void SetUpPage()
    {
        PageDescription = WizardMessages.BpEditorMetadataPage_PageDescription;
    }

    #region Private Helper Components

    private readonly string _existingArchiveLabelText = WizardMessages.BpEditorMetadataPage_ExistingArchiveLabelText;

    /// <summary>
    /// Bumped on every path change; a load applies its results only while this still equals the
    /// value it captured at its start.
    /// </summary>
    private int _loadGeneration;

    #endregion

    #region Private Helper Functions

    /// <summary>
    /// As async void nothing can await it, so all exceptions from loading or updating are handled
    /// by the catch below.
    /// </summary>
    private async void LoadBlueprintData(string path)
    {
        var generation = _loadGeneration;
        try
        {
            var blueprint = await Task.Run(() => AMBlueprint.Load(path));
            // A newer path change happened while loading, e.g. generation 3 was captured but the
            // counter is now 4, so this result is dropped.
            if (generation != _loadGeneration) return;
            // A null blueprint leaves the page in whatever state it already had.
            if (blueprint is not null)
            {
                // The blueprint is set and given its location before UpdateBlueprint runs on a
                // worker thread; bindings are rebuilt only after that update and ExportMedia being
                // turned off.
                SetBlueprint(blueprint);
                blueprint.Location = path;
                await Task.Run(() => blueprint.UpdateBlueprint());
                if (generation != _loadGeneration) return;
                blueprint.ExportMedia = false;
                SetUpDataBindings();
                ChangeEnabledStateOfInputFields(true);
            }
        }
        catch (Exception e)
        {
            // Errors from a superseded load are swallowed so they cannot clear fields belonging to
            // a newer path.
            if (generation != _loadGeneration) return;
            AMMessageBox.ShowErrorMessage(e);
            ClearBlueprintAndTextFields();
        }
    }

    private void ClearBlueprintAndTextFields()
    {
        SetBlueprint(null);
        SetUpDataBindings();
        ChangeEnabledStateOfInputFields(false);
    }

    private void ChangeEnabledStateOfInputFields(bool enabled)
    {
        textBoxName.Enabled = enabled;
        textBoxVersion.Enabled = enabled;
        textBoxAuthor.Enabled = enabled;
        textBoxCompanyName.Enabled = enabled;
        textBoxDescription.Enabled = enabled;

        // The description text colour is set to dim gray whatever the enabled value.
        textBoxDescription.TextBoxElement.ForeColor = Color.DimGray;
        fileBrowseEditorArchiveLocation.Enabled = enabled;
    }

    private void SetUpVisualElements()
    {
        saveToLabel.Text = _existingArchiveLabelText;
        saveToFileBrowseEditor.FileDialogFilter = WizardMessages.BpEditorMetadataPage_FileDialogFilter;
        ChangeEnabledStateOfInputFields(false);
        // The page starts with every input disabled until a valid blueprint path loads.
        saveToFileBrowseEditor.TextChanged += SaveToFileBrowseEditorOnTextChanged;
    }

    private void SaveToFileBrowseEditorOnTextChanged(object sender, EventArgs eventArgs)
    {
        // Events from any sender that is not an AMFileBrowseEditor are ignored.
        if (!(sender is AMFileBrowseEditor fileBrowser)) return;
        var path = fileBrowser.Text;
        // Incremented before branching, so both a new load and a clear invalidate any load still
        // in flight.
        _loadGeneration++;
        if (PathContainsValidBlueprint(path))
        {
            LoadBlueprintData(path);
        }
        else
        {
            ClearBlueprintAndTextFields();
        }

    }

    private static bool PathContainsValidBlueprint(string path)
    {
        // Both the path validation rule and the configured file suffix must hold; a valid path
        // with another ending is rejected.
        return ValidationRules.ValidatePath(path).IsValid && path.EndsWith(WizardMessages.BpEditorMetadataPage_EndsWith);
    }

    #endregion

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        saveToPanel = new RadPanel();
        saveToFileBrowseEditor = new AMFileBrowseEditor();
        saveToLabel = new RadLabel();
        ((System.ComponentModel.ISupportInitialize)labelName).BeginInit();
        ((System.ComponentModel.ISupportInitialize)textBoxName).BeginInit();
        ((System.ComponentModel.ISupportInitialize)labelDescription).BeginInit();
        ((System.ComponentModel.ISupportInitialize)textBoxDescription).BeginInit();
        ((System.ComponentModel.ISupportInitialize)labelCompanyName).BeginInit();
        ((System.ComponentModel.ISupportInitialize)textBoxCompanyName).BeginInit();
        ((System.ComponentModel.ISupportInitialize)textBoxAuthor).BeginInit();
        ((System.ComponentModel.ISupportInitialize)labelVersion).BeginInit();
        ((System.ComponentModel.ISupportInitialize)textBoxVersion).BeginInit();
        ((System.ComponentModel.ISupportInitialize)labelAuthor).BeginInit();
        ((System.ComponentModel.ISupportInitialize)labelArchiveLocation).BeginInit();
        ((System.ComponentModel.ISupportInitialize)fileBrowseEditorArchiveLocation).BeginInit();
        ((System.ComponentModel.ISupportInitialize)saveToPanel).BeginInit();
        saveToPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)saveToFileBrowseEditor).BeginInit();
        ((System.ComponentModel.ISupportInitialize)saveToLabel).BeginInit();
        SuspendLayout();

        labelName.Location = new Point(3, 30);
        textBoxName.Location = new Point(118, 29);
        labelDescription.Location = new Point(3, 135);
        textBoxDescription.Location = new Point(118, 133);
        labelCompanyName.Location = new Point(3, 109);
        textBoxCompanyName.Location = new Point(118, 107);
        textBoxAuthor.Location = new Point(118, 81);
        labelVersion.Location = new Point(3, 56);
        textBoxVersion.Location = new Point(118, 55);
        labelAuthor.Location = new Point(3, 82);
        labelArchiveLocation.Location = new Point(3, 228);
        fileBrowseEditorArchiveLocation.Location = new Point(118, 226);

        saveToPanel.Controls.Add(saveToFileBrowseEditor);
        saveToPanel.Controls.Add(saveToLabel);
        saveToPanel.Location = new Point(3, 0);
        saveToPanel.Name = "saveToPanel";
        saveToPanel.Size = new Size(393, 24);
        saveToPanel.TabIndex = 14;
        ((BorderPrimitive)saveToPanel.GetChildAt(0).GetChildAt(1)).Visibility = ElementVisibility.Collapsed;

        saveToFileBrowseEditor.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        saveToFileBrowseEditor.AutoCompleteSource = AutoCompleteSource.FileSystem;
        saveToFileBrowseEditor.AutoSize = false;
        saveToFileBrowseEditor.DialogType = AMFileBrowseEditorDialogType.OpenFileDialog;
        saveToFileBrowseEditor.FileDialogFilter = "Blueprint Files (*.amblp)|*.amblp";
        saveToFileBrowseEditor.Location = new Point(115, 1);
        saveToFileBrowseEditor.Name = "saveToFileBrowseEditor";
        saveToFileBrowseEditor.Size = new Size(278, 21);
        saveToFileBrowseEditor.TabIndex = 12;

        saveToLabel.Location = new Point(0, 4);
        saveToLabel.Name = "saveToLabel";
        saveToLabel.Size = new Size(55, 18);
        saveToLabel.TabIndex = 0;
        saveToLabel.Text = "radLabel1";

        AutoScaleDimensions = new SizeF(6F, 13F);
        Controls.Add(saveToPanel);
        Name = "MetadataPage";
        Controls.SetChildIndex(labelName, 0);
        Controls.SetChildIndex(textBoxName, 0);
        Controls.SetChildIndex(labelDescription, 0);
        Controls.SetChildIndex(textBoxDescription, 0);
        Controls.SetChildIndex(labelCompanyName, 0);
        Controls.SetChildIndex(textBoxCompanyName, 0);
        Controls.SetChildIndex(labelVersion, 0);
        Controls.SetChildIndex(textBoxVersion, 0);
        Controls.SetChildIndex(labelAuthor, 0);
        Controls.SetChildIndex(textBoxAuthor, 0);
        Controls.SetChildIndex(labelArchiveLocation, 0);
        Controls.SetChildIndex(fileBrowseEditorArchiveLocation, 0);
        Controls.SetChildIndex(saveToPanel, 0);
        ((System.ComponentModel.ISupportInitialize)labelName).EndInit();
        ((System.ComponentModel.ISupportInitialize)textBoxName).EndInit();
        ((System.ComponentModel.ISupportInitialize)labelDescription).EndInit();
        ((System.ComponentModel.ISupportInitialize)textBoxDescription).EndInit();
        ((System.ComponentModel.ISupportInitialize)labelCompanyName).EndInit();
        ((System.ComponentModel.ISupportInitialize)textBoxCompanyName).EndInit();
        ((System.ComponentModel.ISupportInitialize)textBoxAuthor).EndInit();
        ((System.ComponentModel.ISupportInitialize)labelVersion).EndInit();
        ((System.ComponentModel.ISupportInitialize)textBoxVersion).EndInit();
        ((System.ComponentModel.ISupportInitialize)labelAuthor).EndInit();
        ((System.ComponentModel.ISupportInitialize)labelArchiveLocation).EndInit();
        ((System.ComponentModel.ISupportInitialize)fileBrowseEditorArchiveLocation).EndInit();
        ((System.ComponentModel.ISupportInitialize)saveToPanel).EndInit();
        saveToPanel.ResumeLayout(false);
        saveToPanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)saveToFileBrowseEditor).EndInit();
        ((System.ComponentModel.ISupportInitialize)saveToLabel).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
}
