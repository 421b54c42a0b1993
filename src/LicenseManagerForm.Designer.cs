using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraviDor.Data.Licensing;
using BraviDor.UI.Data;
using BraviDor.UI.Entities;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    public class LicenseManagerForm : RadForm
    {
        #region .ctor

        public LicenseManagerForm(ApplyLicenseHandler applyLicenseHandler)
        {
            InitializeComponent();
            buttonApplyLicense.Enabled = false;
            BackColor = AMColors.Color1();
            panelContent.BackColor = Color.White;
            _applyLicenseHandler = applyLicenseHandler;
        }

        #endregion

        #region Properties

        public LicenseInfo License { get; set; }

        #endregion

        #region Event Handler

        void LicenseManagerFormLoad(object sender, EventArgs e)
        {
            UpdateLabel();
            SetData(License ?? LicenseInfo.Empty);
        }

        void UpdateLabel()
        {
            var license = License;
            labelLicensedCustomer.Text = license != null && license.Status == LicenseStatus.Valid
                ? license.Customer
                : "Not licensed";
        }

        #endregion

        private void SetData(LicenseInfo license)
        {
            textBoxCustomerName.Text = license.Customer;
            textBoxCustomerEmail.Text = license.CustomerEmail;
            listViewDomains.DataSource = license.LicensedDomains;
            dateTimePickerExpirationDate.Value = license.ExpirationDate;
            listViewDomains.SelectedItem = null;
            listViewDomains.CurrentItem = null;

            textBoxMaxUserCount.Text = license.MaxUserCount.ToString();
            textBoxMaxServerCount.Text = license.MaxComputers.ToString();
            textBoxEdition.Text = license.Edition.ToString();
        }

        private void ButtonLoadLicenseClick(object sender, EventArgs e)
        {
            var fd = new OpenFileDialog { Filter = "License Files (*.amlic;*.licx;*.lic)|*.amlic;*.licx;*.lic" };
            if (fd.ShowDialog() == DialogResult.OK)
            {
                _licensePath = fd.FileName;

                var uiData = UIDataController.Controller;
                var license = uiData.Manager.ReadLicense(_licensePath);

                SetData(license);
                buttonApplyLicense.Enabled = true;
            }
            fd.Dispose();
        }

        private void ButtonApplyLicenseClick(object sender, EventArgs e)
        {
            try
            {
                _applyLicenseHandler(_licensePath);
                buttonApplyLicense.Enabled = false;
                AMMessageBox.ShowMessage("The license successfully applied.");
                Close();
            }
            catch (Exception exception)
            {
                AMMessageBox.ShowWarningMessage(this, "Couldn't apply the license:" + Environment.NewLine + exception.Message);
            }
        }

        private string _licensePath;
        private readonly ApplyLicenseHandler _applyLicenseHandler;

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseManagerForm));
            this.panelTop = new System.Windows.Forms.Panel();
            this.labelLicensedCustomer = new System.Windows.Forms.Label();
            this.labelLicensedTo = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelContent = new Telerik.WinControls.UI.RadPanel();
            this.textBoxEdition = new Telerik.WinControls.UI.RadTextBox();
            this.textBoxMaxServerCount = new Telerik.WinControls.UI.RadTextBox();
            this.textBoxMaxUserCount = new Telerik.WinControls.UI.RadTextBox();
            this.labelServerCount = new Telerik.WinControls.UI.RadLabel();
            this.labelEdition = new Telerik.WinControls.UI.RadLabel();
            this.labelUserCount = new Telerik.WinControls.UI.RadLabel();
            this.listViewDomains = new Telerik.WinControls.UI.RadListView();
            this.buttonApplyLicense = new Telerik.WinControls.UI.RadButton();
            this.buttonLoadLicense = new Telerik.WinControls.UI.RadButton();
            this.dateTimePickerExpirationDate = new Telerik.WinControls.UI.RadDateTimePicker();
            this.labelExpirationDate = new Telerik.WinControls.UI.RadLabel();
            this.labelDomains = new Telerik.WinControls.UI.RadLabel();
            this.textBoxCustomerEmail = new Telerik.WinControls.UI.RadTextBox();
            this.labelCustomerEmail = new Telerik.WinControls.UI.RadLabel();
            this.textBoxCustomerName = new Telerik.WinControls.UI.RadTextBox();
            this.labelCustomerName = new Telerik.WinControls.UI.RadLabel();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
            this.panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxEdition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxMaxServerCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxMaxUserCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelServerCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelEdition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelUserCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDomains)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonApplyLicense)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonLoadLicense)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimePickerExpirationDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelExpirationDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelDomains)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxCustomerEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelCustomerEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxCustomerName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelCustomerName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.labelLicensedCustomer);
            this.panelTop.Controls.Add(this.labelLicensedTo);
            this.panelTop.Controls.Add(this.pictureBox1);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(484, 70);
            this.panelTop.TabIndex = 0;
            // 
            // labelLicensedCustomer
            // 
            this.labelLicensedCustomer.AutoSize = true;
            this.labelLicensedCustomer.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelLicensedCustomer.ForeColor = System.Drawing.Color.White;
            this.labelLicensedCustomer.Location = new System.Drawing.Point(294, 37);
            this.labelLicensedCustomer.Name = "labelLicensedCustomer";
            this.labelLicensedCustomer.Size = new System.Drawing.Size(71, 17);
            this.labelLicensedCustomer.TabIndex = 9;
            this.labelLicensedCustomer.Text = "Unlicensed";
            // 
            // labelLicensedTo
            // 
            this.labelLicensedTo.AutoSize = true;
            this.labelLicensedTo.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelLicensedTo.ForeColor = System.Drawing.Color.White;
            this.labelLicensedTo.Location = new System.Drawing.Point(294, 17);
            this.labelLicensedTo.Name = "labelLicensedTo";
            this.labelLicensedTo.Size = new System.Drawing.Size(77, 17);
            this.labelLicensedTo.TabIndex = 8;
            this.labelLicensedTo.Text = "Licensed to:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::BraviDor.UI.Controls.Properties.Resources.logo_258x50_white1;
            this.pictureBox1.Location = new System.Drawing.Point(12, 11);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(249, 53);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.textBoxEdition);
            this.panelContent.Controls.Add(this.textBoxMaxServerCount);
            this.panelContent.Controls.Add(this.textBoxMaxUserCount);
            this.panelContent.Controls.Add(this.labelServerCount);
            this.panelContent.Controls.Add(this.labelEdition);
            this.panelContent.Controls.Add(this.labelUserCount);
            this.panelContent.Controls.Add(this.listViewDomains);
            this.panelContent.Controls.Add(this.buttonApplyLicense);
            this.panelContent.Controls.Add(this.buttonLoadLicense);
            this.panelContent.Controls.Add(this.dateTimePickerExpirationDate);
            this.panelContent.Controls.Add(this.labelExpirationDate);
            this.panelContent.Controls.Add(this.labelDomains);
            this.panelContent.Controls.Add(this.textBoxCustomerEmail);
            this.panelContent.Controls.Add(this.labelCustomerEmail);
            this.panelContent.Controls.Add(this.textBoxCustomerName);
            this.panelContent.Controls.Add(this.labelCustomerName);
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContent.Location = new System.Drawing.Point(0, 70);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(484, 343);
            this.panelContent.TabIndex = 3;
            // 
            // textBoxEdition
            // 
            this.textBoxEdition.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.textBoxEdition.Location = new System.Drawing.Point(120, 238);
            this.textBoxEdition.Name = "textBoxEdition";
            this.textBoxEdition.ReadOnly = true;
            this.textBoxEdition.Size = new System.Drawing.Size(361, 21);
            this.textBoxEdition.TabIndex = 10;
            this.textBoxEdition.TabStop = false;
            // 
            // textBoxMaxServerCount
            // 
            this.textBoxMaxServerCount.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.textBoxMaxServerCount.Location = new System.Drawing.Point(120, 204);
            this.textBoxMaxServerCount.Name = "textBoxMaxServerCount";
            this.textBoxMaxServerCount.ReadOnly = true;
            this.textBoxMaxServerCount.Size = new System.Drawing.Size(360, 21);
            this.textBoxMaxServerCount.TabIndex = 10;
            this.textBoxMaxServerCount.TabStop = false;
            // 
            // textBoxMaxUserCount
            // 
            this.textBoxMaxUserCount.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.textBoxMaxUserCount.Location = new System.Drawing.Point(120, 170);
            this.textBoxMaxUserCount.Name = "textBoxMaxUserCount";
            this.textBoxMaxUserCount.ReadOnly = true;
            this.textBoxMaxUserCount.Size = new System.Drawing.Size(360, 21);
            this.textBoxMaxUserCount.TabIndex = 10;
            this.textBoxMaxUserCount.TabStop = false;
            // 
            // labelServerCount
            // 
            this.labelServerCount.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelServerCount.Location = new System.Drawing.Point(12, 206);
            this.labelServerCount.Name = "labelServerCount";
            this.labelServerCount.Size = new System.Drawing.Size(105, 19);
            this.labelServerCount.TabIndex = 9;
            this.labelServerCount.Text = "Max. server count:";
            // 
            // labelEdition
            // 
            this.labelEdition.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelEdition.Location = new System.Drawing.Point(12, 240);
            this.labelEdition.Name = "labelEdition";
            this.labelEdition.Size = new System.Drawing.Size(47, 19);
            this.labelEdition.TabIndex = 9;
            this.labelEdition.Text = "Edition:";
            // 
            // labelUserCount
            // 
            this.labelUserCount.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelUserCount.Location = new System.Drawing.Point(12, 170);
            this.labelUserCount.Name = "labelUserCount";
            this.labelUserCount.Size = new System.Drawing.Size(96, 19);
            this.labelUserCount.TabIndex = 9;
            this.labelUserCount.Text = "Max. user count:";
            // 
            // listViewDomains
            // 
            this.listViewDomains.AllowColumnReorder = false;
            this.listViewDomains.AllowColumnResize = false;
            this.listViewDomains.AllowEdit = false;
            this.listViewDomains.AllowRemove = false;
            this.listViewDomains.Location = new System.Drawing.Point(120, 93);
            this.listViewDomains.Name = "listViewDomains";
            this.listViewDomains.Size = new System.Drawing.Size(360, 55);
            this.listViewDomains.TabIndex = 13;
            // 
            // buttonApplyLicense
            // 
            this.buttonApplyLicense.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.buttonApplyLicense.Location = new System.Drawing.Point(370, 307);
            this.buttonApplyLicense.Name = "buttonApplyLicense";
            this.buttonApplyLicense.Size = new System.Drawing.Size(110, 24);
            this.buttonApplyLicense.TabIndex = 17;
            this.buttonApplyLicense.Text = "Apply License";
            this.buttonApplyLicense.Click += new System.EventHandler(this.ButtonApplyLicenseClick);
            // 
            // buttonLoadLicense
            // 
            this.buttonLoadLicense.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.buttonLoadLicense.Location = new System.Drawing.Point(120, 307);
            this.buttonLoadLicense.Name = "buttonLoadLicense";
            this.buttonLoadLicense.Size = new System.Drawing.Size(110, 24);
            this.buttonLoadLicense.TabIndex = 16;
            this.buttonLoadLicense.Text = "Load License File";
            this.buttonLoadLicense.Click += new System.EventHandler(this.ButtonLoadLicenseClick);
            // 
            // dateTimePickerExpirationDate
            // 
            this.dateTimePickerExpirationDate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.dateTimePickerExpirationDate.Location = new System.Drawing.Point(120, 280);
            this.dateTimePickerExpirationDate.Name = "dateTimePickerExpirationDate";
            this.dateTimePickerExpirationDate.ReadOnly = true;
            this.dateTimePickerExpirationDate.Size = new System.Drawing.Size(182, 21);
            this.dateTimePickerExpirationDate.TabIndex = 15;
            this.dateTimePickerExpirationDate.TabStop = false;
            this.dateTimePickerExpirationDate.Text = "Monday, September 30, 2013";
            this.dateTimePickerExpirationDate.Value = new System.DateTime(2013, 9, 30, 16, 9, 40, 596);
            // 
            // labelExpirationDate
            // 
            this.labelExpirationDate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelExpirationDate.Location = new System.Drawing.Point(12, 280);
            this.labelExpirationDate.Name = "labelExpirationDate";
            this.labelExpirationDate.Size = new System.Drawing.Size(91, 19);
            this.labelExpirationDate.TabIndex = 14;
            this.labelExpirationDate.Text = "Expiration date:";
            // 
            // labelDomains
            // 
            this.labelDomains.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelDomains.Location = new System.Drawing.Point(12, 95);
            this.labelDomains.Name = "labelDomains";
            this.labelDomains.Size = new System.Drawing.Size(57, 19);
            this.labelDomains.TabIndex = 12;
            this.labelDomains.Text = "Domains:";
            // 
            // textBoxCustomerEmail
            // 
            this.textBoxCustomerEmail.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.textBoxCustomerEmail.Location = new System.Drawing.Point(120, 56);
            this.textBoxCustomerEmail.Name = "textBoxCustomerEmail";
            this.textBoxCustomerEmail.ReadOnly = true;
            this.textBoxCustomerEmail.Size = new System.Drawing.Size(360, 21);
            this.textBoxCustomerEmail.TabIndex = 11;
            this.textBoxCustomerEmail.TabStop = false;
            // 
            // labelCustomerEmail
            // 
            this.labelCustomerEmail.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelCustomerEmail.Location = new System.Drawing.Point(12, 58);
            this.labelCustomerEmail.Name = "labelCustomerEmail";
            this.labelCustomerEmail.Size = new System.Drawing.Size(95, 19);
            this.labelCustomerEmail.TabIndex = 10;
            this.labelCustomerEmail.Text = "Customer email:";
            // 
            // textBoxCustomerName
            // 
            this.textBoxCustomerName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.textBoxCustomerName.Location = new System.Drawing.Point(120, 19);
            this.textBoxCustomerName.Name = "textBoxCustomerName";
            this.textBoxCustomerName.ReadOnly = true;
            this.textBoxCustomerName.Size = new System.Drawing.Size(360, 21);
            this.textBoxCustomerName.TabIndex = 9;
            this.textBoxCustomerName.TabStop = false;
            // 
            // labelCustomerName
            // 
            this.labelCustomerName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelCustomerName.Location = new System.Drawing.Point(12, 21);
            this.labelCustomerName.Name = "labelCustomerName";
            this.labelCustomerName.Size = new System.Drawing.Size(96, 19);
            this.labelCustomerName.TabIndex = 8;
            this.labelCustomerName.Text = "Customer name:";
            // 
            // LicenseManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(484, 413);
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.panelTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseManagerForm";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Contoso AM License Manager";
            this.ThemeName = "ControlDefault";
            this.Load += new System.EventHandler(this.LicenseManagerFormLoad);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
            this.panelContent.ResumeLayout(false);
            this.panelContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxEdition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxMaxServerCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxMaxUserCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelServerCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelEdition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelUserCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDomains)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonApplyLicense)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonLoadLicense)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimePickerExpirationDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelExpirationDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelDomains)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxCustomerEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelCustomerEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxCustomerName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelCustomerName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private Panel panelTop;
        private RadPanel panelContent;
        private RadDateTimePicker dateTimePickerExpirationDate;
        private RadLabel labelExpirationDate;
        private RadLabel labelDomains;
        private RadTextBox textBoxCustomerEmail;
        private RadLabel labelCustomerEmail;
        private RadTextBox textBoxCustomerName;
        private RadLabel labelCustomerName;
        private RadButton buttonApplyLicense;
        private RadButton buttonLoadLicense;
        private RadListView listViewDomains;
        private Label labelLicensedCustomer;
        private Label labelLicensedTo;
        private PictureBox pictureBox1;
        private RadTextBox textBoxEdition;
        private RadTextBox textBoxMaxServerCount;
        private RadTextBox textBoxMaxUserCount;
        private RadLabel labelServerCount;
        private RadLabel labelEdition;
        private RadLabel labelUserCount;
        public delegate void ApplyLicenseHandler(string licensePath);
    }
}
