/*
 * Collects a name, group and description for linked settings and reports through DialogResult
 * which control closed it: OK, Cancel, or Abort for the Unlink link. The caller fills the Link*
 * properties before showing it and reads them back after OK; the getters trim the text, while the
 * setters store it as given. OK stays enabled only while the name box holds non-whitespace text,
 * checked on construction and on each change of that text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BraviDor.UI.Controls.AMDialogs;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views
{
    /// <summary>
    /// Edits the name, group and description under which linked settings are shown together on
    /// import. OK closes with <see cref="DialogResult.OK"/>; the Unlink link, shown when
    /// IsRemoveLinkVisible is set, closes with <see cref="DialogResult.Abort"/>. Shown modeless it
    /// is a popup that closes with Cancel when it loses the focus.
    /// </summary>
    public class VariableLinkPropertiesForm : BorderlessDialog
    {
        private RadPanel panelContent;
        private RadLabel labelTitle;
        private RadLabel labelName;
        private RadTextBox textBoxName;
        private RadLabel labelGroup;
        private RadTextBox textBoxGroup;
        private RadLabel labelDescription;
        private RadTextBox textBoxDescription;
        private LinkLabel linkLabelUnlink;
        private RadButton buttonOk;
        private RadButton buttonCancel;

        public VariableLinkPropertiesForm()
        {
            InitializeComponent();
            Text = WizardMessages.BpVariableLinkPropertiesForm_VariableLinkPropertiesFormText;
            labelTitle.Text = WizardMessages.BpVariableLinkPropertiesForm_VariableLinkPropertiesFormText;
            labelName.Text = WizardMessages.BpVariableLinkPropertiesForm_LabelNameText;
            labelGroup.Text = WizardMessages.BpVariableLinkPropertiesForm_LabelGroupText;
            labelDescription.Text = WizardMessages.BpVariableLinkPropertiesForm_LabelDescriptionText;
            linkLabelUnlink.Text = WizardMessages.BpVariableLinkPropertiesForm_LinkLabelUnlinkText;
            buttonOk.Text = WizardMessages.BpVariableLinkPropertiesForm_ButtonOkText;
            buttonCancel.Text = WizardMessages.BpVariableLinkPropertiesForm_ButtonCancelText;
            // The name box starts empty and its TextChanged has not fired yet, so this call is
            // what makes OK start disabled.
            UpdateOkButton();
        }

        /// <summary>
        /// Shows the Unlink link, for a link that exists already.
        /// </summary>
        public bool IsRemoveLinkVisible
        {
            // Bound directly to the link label, which InitializeComponent hides, so the link stays
            // hidden until a caller sets this to true.
            get { return linkLabelUnlink.Visible; }
            set { linkLabelUnlink.Visible = value; }
        }

        /// <summary>
        /// The name the linked settings are shown under; OK needs one.
        /// </summary>
        public string LinkName
        {
            // Trimmed on read, so a name set as "  A  " reads back as "A".
            get { return textBoxName.Text.Trim(); }
            set { textBoxName.Text = value; }
        }

        /// <summary>
        /// Trimmed like LinkName, but nothing requires it to be filled in.
        /// </summary>
        public string LinkGroup
        {
            get { return textBoxGroup.Text.Trim(); }
            set { textBoxGroup.Text = value; }
        }

        public string LinkDescription
        {
            get { return textBoxDescription.Text.Trim(); }
            set { textBoxDescription.Text = value; }
        }

        private void UpdateOkButton()
        {
            // Tests the untrimmed text for whitespace only, in line with the trim in LinkName: a
            // name of only spaces would read back empty, so it keeps OK disabled.
            buttonOk.Enabled = !string.IsNullOrWhiteSpace(textBoxName.Text);
        }

        private void TextBoxNameTextChanged(object sender, EventArgs e)
        {
            UpdateOkButton();
        }

        private void ButtonOkClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void ButtonCancelClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void LinkLabelUnlinkLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Abort lets a caller tell removing the link apart from Cancel.
            DialogResult = DialogResult.Abort;
            Close();
        }

        /// <summary>
        /// Lays out the controls and wires TextChanged, Click and LinkClicked to the handlers
        /// above; AcceptButton and CancelButton map Enter and Esc to OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            panelContent = new RadPanel();
            labelTitle = new RadLabel();
            labelName = new RadLabel();
            textBoxName = new RadTextBox();
            labelGroup = new RadLabel();
            textBoxGroup = new RadTextBox();
            labelDescription = new RadLabel();
            textBoxDescription = new RadTextBox();
            linkLabelUnlink = new LinkLabel();
            buttonOk = new RadButton();
            buttonCancel = new RadButton();
            ((System.ComponentModel.ISupportInitialize)panelContent).BeginInit();
            panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)labelTitle).BeginInit();
            ((System.ComponentModel.ISupportInitialize)labelName).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textBoxName).BeginInit();
            ((System.ComponentModel.ISupportInitialize)labelGroup).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textBoxGroup).BeginInit();
            ((System.ComponentModel.ISupportInitialize)labelDescription).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textBoxDescription).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonOk).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonCancel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // panelContent
            // 
            panelContent.Controls.Add(labelTitle);
            panelContent.Controls.Add(labelName);
            panelContent.Controls.Add(textBoxName);
            panelContent.Controls.Add(labelGroup);
            panelContent.Controls.Add(textBoxGroup);
            panelContent.Controls.Add(labelDescription);
            panelContent.Controls.Add(textBoxDescription);
            panelContent.Controls.Add(linkLabelUnlink);
            panelContent.Controls.Add(buttonOk);
            panelContent.Controls.Add(buttonCancel);
            panelContent.Dock = DockStyle.Fill;
            panelContent.Name = "panelContent";
            panelContent.Size = new Size(320, 196);
            panelContent.TabIndex = 0;
            // 
            // labelTitle
            // 
            labelTitle.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            labelTitle.Location = new Point(10, 8);
            labelTitle.Name = "labelTitle";
            labelTitle.Size = new Size(200, 18);
            labelTitle.TabIndex = 0;
            // 
            // labelName
            // 
            labelName.Location = new Point(10, 36);
            labelName.Name = "labelName";
            labelName.Size = new Size(40, 18);
            labelName.TabIndex = 1;
            // 
            // textBoxName
            // 
            textBoxName.Location = new Point(90, 34);
            textBoxName.Name = "textBoxName";
            textBoxName.Size = new Size(220, 20);
            textBoxName.TabIndex = 2;
            textBoxName.TextChanged += TextBoxNameTextChanged;
            // 
            // labelGroup
            // 
            labelGroup.Location = new Point(10, 62);
            labelGroup.Name = "labelGroup";
            labelGroup.Size = new Size(40, 18);
            labelGroup.TabIndex = 3;
            // 
            // textBoxGroup
            // 
            textBoxGroup.Location = new Point(90, 60);
            textBoxGroup.Name = "textBoxGroup";
            textBoxGroup.Size = new Size(220, 20);
            textBoxGroup.TabIndex = 4;
            // 
            // labelDescription
            // 
            labelDescription.Location = new Point(10, 88);
            labelDescription.Name = "labelDescription";
            labelDescription.Size = new Size(70, 18);
            labelDescription.TabIndex = 5;
            // 
            // textBoxDescription
            // 
            textBoxDescription.AutoSize = false;
            textBoxDescription.Location = new Point(90, 86);
            textBoxDescription.Multiline = true;
            textBoxDescription.Name = "textBoxDescription";
            textBoxDescription.Size = new Size(220, 60);
            textBoxDescription.TabIndex = 6;
            // 
            // linkLabelUnlink
            // 
            linkLabelUnlink.AutoSize = true;
            linkLabelUnlink.Location = new Point(10, 164);
            linkLabelUnlink.Name = "linkLabelUnlink";
            linkLabelUnlink.TabIndex = 9;
            linkLabelUnlink.TabStop = true;
            linkLabelUnlink.Visible = false;
            linkLabelUnlink.LinkClicked += LinkLabelUnlinkLinkClicked;
            // 
            // buttonOk
            // 
            buttonOk.Location = new Point(154, 160);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(75, 24);
            buttonOk.TabIndex = 7;
            buttonOk.Click += ButtonOkClick;
            // 
            // buttonCancel
            // 
            buttonCancel.Location = new Point(235, 160);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 24);
            buttonCancel.TabIndex = 8;
            buttonCancel.Click += ButtonCancelClick;
            // 
            // VariableLinkPropertiesForm
            // 
            AcceptButton = buttonOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            BackColor = Color.White;
            CancelButton = buttonCancel;
            ClientSize = new Size(320, 196);
            Controls.Add(panelContent);
            Name = "VariableLinkPropertiesForm";
            RootElement.ApplyShapeToControl = true;
            ((System.ComponentModel.ISupportInitialize)panelContent).EndInit();
            panelContent.ResumeLayout(false);
            panelContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)labelTitle).EndInit();
            ((System.ComponentModel.ISupportInitialize)labelName).EndInit();
            ((System.ComponentModel.ISupportInitialize)textBoxName).EndInit();
            ((System.ComponentModel.ISupportInitialize)labelGroup).EndInit();
            ((System.ComponentModel.ISupportInitialize)textBoxGroup).EndInit();
            ((System.ComponentModel.ISupportInitialize)labelDescription).EndInit();
            ((System.ComponentModel.ISupportInitialize)textBoxDescription).EndInit();
            ((System.ComponentModel.ISupportInitialize)buttonOk).EndInit();
            ((System.ComponentModel.ISupportInitialize)buttonCancel).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}
