/*
 * Lets the user pick one collection from a list and the property of it that a setting is linked
 * to, and returns the choice through read-only properties. Changing the collection refills the
 * computer list through FillComputers, then UpdateControls re-evaluates which controls are
 * enabled. Toggling any of the three radio buttons also runs UpdateControls. The Selected*
 * properties and Separator read the controls directly, so they reflect the controls at the moment
 * they are read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Data.Blueprints;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views
{
    /// <summary>
    /// Popup that links a setting to a property of one of the blueprint's collections, so the
    /// setting takes its value from that collection on import: the collection's name, the name of
    /// one of its computers, or the names of all its computers joined by a separator. OK closes
    /// with <see cref="DialogResult.OK"/> and the choice in the Selected* properties and Separator.
    /// </summary>
    public class LinkVariableToCollectionForm : BorderlessDialog
    {
        /// <summary>
        /// Text of the entry FillComputers always puts first in the computer list; its value is
        /// null, which SelectedComputer returns for it.
        /// </summary>
        private const string FirstComputerText = "(first computer)";
        private const string DefaultSeparator = ",";

        private RadPanel panelContent;
        private RadLabel labelTitle;
        private RadGroupBox groupBoxOnImport;
        private RadLabel labelCollection;
        private RadDropDownList dropDownCollections;
        private RadRadioButton radioButtonCollectionName;
        private RadRadioButton radioButtonComputerName;
        private RadDropDownList dropDownComputers;
        private RadRadioButton radioButtonComputerNames;
        private RadTextBox textBoxSeparator;
        private RadButton buttonOk;
        private RadButton buttonCancel;

        /// <summary>
        /// The public constructor chains here, so the controls exist before it binds the
        /// collections.
        /// </summary>
        private LinkVariableToCollectionForm()
        {
            InitializeComponent();
            Text = WizardMessages.BpLinkVariableToCollectionForm_LinkVariableToCollectionFormText;
            labelTitle.Text = WizardMessages.BpLinkVariableToCollectionForm_LinkVariableToCollectionFormText;
            groupBoxOnImport.HeaderText = WizardMessages.BpLinkVariableToCollectionForm_RadGroupBox3HeaderText;
            buttonOk.Text = WizardMessages.BpLinkVariableToCollectionForm_ButtonOkText;
            buttonCancel.Text = WizardMessages.BpLinkVariableToCollectionForm_ButtonCancelText;
        }

        /// <param name="collections">The blueprint's collections to choose from, listed by name.</param>
        public LinkVariableToCollectionForm(IEnumerable<UiCollection> collections)
            : this()
        {
            dropDownCollections.DisplayMember = "Name";
            // A null argument gives an empty list instead of an exception, and ToList copies the
            // items so the drop-down holds its own list.
            dropDownCollections.DataSource = (collections ?? Enumerable.Empty<UiCollection>()).ToList();
            // Selects the first collection when there is one; with none, SelectedCollection is
            // null and UpdateControls keeps OK disabled.
            dropDownCollections.SelectedIndex = dropDownCollections.Items.Count > 0 ? 0 : -1;
            // Called explicitly so the computer list and enabled states match the initial
            // selection even if setting the selection raised no event.
            FillComputers();
            UpdateControls();
        }

        public UiCollection SelectedCollection
        {
            get { return dropDownCollections.SelectedItem?.DataBoundItem as UiCollection; }
        }

        /// <summary>
        /// The computer whose name is taken; null for the first computer the collection has on
        /// import, and for the other properties.
        /// </summary>
        public UiComputer SelectedComputer
        {
            get
            {
                // A computer is reported only while its option is checked, so one picked and then
                // abandoned for another option is ignored; the placeholder entry also gives null.
                return SelectedProperty == CollectionLinkProperty.ComputerName
                    ? dropDownComputers.SelectedItem?.Value as UiComputer
                    : null;
            }
        }

        public CollectionLinkProperty SelectedProperty
        {
            get
            {
                // The options are tested in order, and None results when none is checked, which
                // keeps OK disabled.
                if (radioButtonCollectionName.IsChecked)
                {
                    return CollectionLinkProperty.CollectionName;
                }
                if (radioButtonComputerName.IsChecked)
                {
                    return CollectionLinkProperty.ComputerName;
                }
                return radioButtonComputerNames.IsChecked ? CollectionLinkProperty.ComputerNames : CollectionLinkProperty.None;
            }
        }

        /// <summary>
        /// Put between the computer names; empty unless all names are taken.
        /// </summary>
        public string Separator
        {
            // Returned as typed, without trimming, so spaces around the separator are kept.
            get { return SelectedProperty == CollectionLinkProperty.ComputerNames ? textBoxSeparator.Text : string.Empty; }
        }

        /// <summary>
        /// The computers are those already assigned to the collection (on export there are none yet),
        /// after the entry for whichever computer comes first on import.
        /// </summary>
        private void FillComputers()
        {
            // Together with the reset to index 0 at the end, this drops any computer chosen for
            // the previous collection.
            dropDownComputers.SelectedIndex = -1;
            dropDownComputers.Items.Clear();
            dropDownComputers.Items.Add(new RadListDataItem(FirstComputerText, null));
            var collection = SelectedCollection;
            if (collection != null)
            {
                // Entries with a null Computer are skipped, and each kept entry carries itself as
                // the value; a collection with two assigned computers gives three items.
                foreach (var computer in collection.Computers.Where(c => c.Computer != null))
                {
                    dropDownComputers.Items.Add(new RadListDataItem(computer.Name, computer));
                }
            }
            dropDownComputers.SelectedIndex = 0;
        }

        private void UpdateControls()
        {
            // With only the placeholder in the list (Count 1), the first computer on import is the
            // only choice, so the drop-down stays disabled.
            dropDownComputers.Enabled = radioButtonComputerName.IsChecked && dropDownComputers.Items.Count > 1;
            textBoxSeparator.Enabled = radioButtonComputerNames.IsChecked;
            buttonOk.Enabled = SelectedCollection != null && SelectedProperty != CollectionLinkProperty.None;
        }

        private void DropDownCollectionsSelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            FillComputers();
            UpdateControls();
        }

        private void RadioButtonToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            UpdateControls();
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

        /// <summary>
        /// Name of the collection starts checked, so a new form reports CollectionName;
        /// AcceptButton and CancelButton map Enter and Esc to OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            panelContent = new RadPanel();
            labelTitle = new RadLabel();
            groupBoxOnImport = new RadGroupBox();
            labelCollection = new RadLabel();
            dropDownCollections = new RadDropDownList();
            radioButtonCollectionName = new RadRadioButton();
            radioButtonComputerName = new RadRadioButton();
            dropDownComputers = new RadDropDownList();
            radioButtonComputerNames = new RadRadioButton();
            textBoxSeparator = new RadTextBox();
            buttonOk = new RadButton();
            buttonCancel = new RadButton();
            ((System.ComponentModel.ISupportInitialize)panelContent).BeginInit();
            panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)labelTitle).BeginInit();
            ((System.ComponentModel.ISupportInitialize)groupBoxOnImport).BeginInit();
            groupBoxOnImport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)labelCollection).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dropDownCollections).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radioButtonCollectionName).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radioButtonComputerName).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dropDownComputers).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radioButtonComputerNames).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textBoxSeparator).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonOk).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonCancel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // panelContent
            // 
            panelContent.Controls.Add(labelTitle);
            panelContent.Controls.Add(groupBoxOnImport);
            panelContent.Controls.Add(buttonOk);
            panelContent.Controls.Add(buttonCancel);
            panelContent.Dock = DockStyle.Fill;
            panelContent.Name = "panelContent";
            panelContent.Size = new Size(360, 214);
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
            // groupBoxOnImport
            // 
            groupBoxOnImport.Controls.Add(labelCollection);
            groupBoxOnImport.Controls.Add(dropDownCollections);
            groupBoxOnImport.Controls.Add(radioButtonCollectionName);
            groupBoxOnImport.Controls.Add(radioButtonComputerName);
            groupBoxOnImport.Controls.Add(dropDownComputers);
            groupBoxOnImport.Controls.Add(radioButtonComputerNames);
            groupBoxOnImport.Controls.Add(textBoxSeparator);
            groupBoxOnImport.Location = new Point(10, 32);
            groupBoxOnImport.Name = "groupBoxOnImport";
            groupBoxOnImport.Size = new Size(340, 140);
            groupBoxOnImport.TabIndex = 1;
            // 
            // labelCollection
            // 
            labelCollection.Location = new Point(10, 24);
            labelCollection.Name = "labelCollection";
            labelCollection.Size = new Size(60, 18);
            labelCollection.TabIndex = 0;
            labelCollection.Text = "Collection:";
            // 
            // dropDownCollections
            // 
            dropDownCollections.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            dropDownCollections.Location = new Point(90, 22);
            dropDownCollections.Name = "dropDownCollections";
            dropDownCollections.Size = new Size(240, 20);
            dropDownCollections.TabIndex = 1;
            dropDownCollections.SelectedIndexChanged += DropDownCollectionsSelectedIndexChanged;
            // 
            // radioButtonCollectionName
            // 
            radioButtonCollectionName.Location = new Point(10, 52);
            radioButtonCollectionName.Name = "radioButtonCollectionName";
            radioButtonCollectionName.Size = new Size(200, 18);
            radioButtonCollectionName.TabIndex = 2;
            radioButtonCollectionName.Text = "Name of the collection";
            radioButtonCollectionName.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            radioButtonCollectionName.ToggleStateChanged += RadioButtonToggleStateChanged;
            // 
            // radioButtonComputerName
            // 
            radioButtonComputerName.Location = new Point(10, 78);
            radioButtonComputerName.Name = "radioButtonComputerName";
            radioButtonComputerName.Size = new Size(130, 18);
            radioButtonComputerName.TabIndex = 3;
            radioButtonComputerName.Text = "Name of computer";
            radioButtonComputerName.ToggleStateChanged += RadioButtonToggleStateChanged;
            // 
            // dropDownComputers
            // 
            dropDownComputers.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            dropDownComputers.Location = new Point(150, 76);
            dropDownComputers.Name = "dropDownComputers";
            dropDownComputers.Size = new Size(180, 20);
            dropDownComputers.TabIndex = 4;
            // 
            // radioButtonComputerNames
            // 
            radioButtonComputerNames.Location = new Point(10, 104);
            radioButtonComputerNames.Name = "radioButtonComputerNames";
            radioButtonComputerNames.Size = new Size(240, 18);
            radioButtonComputerNames.TabIndex = 5;
            radioButtonComputerNames.Text = "Names of all computers, separated by";
            radioButtonComputerNames.ToggleStateChanged += RadioButtonToggleStateChanged;
            // 
            // textBoxSeparator
            // 
            textBoxSeparator.Location = new Point(255, 102);
            textBoxSeparator.Name = "textBoxSeparator";
            textBoxSeparator.Size = new Size(75, 20);
            textBoxSeparator.TabIndex = 6;
            textBoxSeparator.Text = DefaultSeparator;
            // 
            // buttonOk
            // 
            buttonOk.Location = new Point(194, 180);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(75, 24);
            buttonOk.TabIndex = 2;
            buttonOk.Click += ButtonOkClick;
            // 
            // buttonCancel
            // 
            buttonCancel.Location = new Point(275, 180);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 24);
            buttonCancel.TabIndex = 3;
            buttonCancel.Click += ButtonCancelClick;
            // 
            // LinkVariableToCollectionForm
            // 
            AcceptButton = buttonOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            BackColor = Color.White;
            CancelButton = buttonCancel;
            ClientSize = new Size(360, 214);
            Controls.Add(panelContent);
            Name = "LinkVariableToCollectionForm";
            RootElement.ApplyShapeToControl = true;
            ((System.ComponentModel.ISupportInitialize)panelContent).EndInit();
            panelContent.ResumeLayout(false);
            panelContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)labelTitle).EndInit();
            ((System.ComponentModel.ISupportInitialize)groupBoxOnImport).EndInit();
            groupBoxOnImport.ResumeLayout(false);
            groupBoxOnImport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)labelCollection).EndInit();
            ((System.ComponentModel.ISupportInitialize)dropDownCollections).EndInit();
            ((System.ComponentModel.ISupportInitialize)radioButtonCollectionName).EndInit();
            ((System.ComponentModel.ISupportInitialize)radioButtonComputerName).EndInit();
            ((System.ComponentModel.ISupportInitialize)dropDownComputers).EndInit();
            ((System.ComponentModel.ISupportInitialize)radioButtonComputerNames).EndInit();
            ((System.ComponentModel.ISupportInitialize)textBoxSeparator).EndInit();
            ((System.ComponentModel.ISupportInitialize)buttonOk).EndInit();
            ((System.ComponentModel.ISupportInitialize)buttonCancel).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}
