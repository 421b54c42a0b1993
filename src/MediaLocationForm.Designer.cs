using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    partial class MediaLocationForm
    {
        private System.ComponentModel.IContainer components;
        private Panel panelTop;
        private PictureBox pictureBox1;
        private RadPanel panelContent;
        private RadTextBox textBoxSelectedLocation;
        private RadLabel labelSelectLocation;
        private RadButton buttonApplyChanges;
        private RadButton buttonBrowseFolder;
        private RadButton buttonRestoreDefault;
        private ToolTip toolTipInfo;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MediaLocationForm));
            this.panelTop = new Panel();
            this.pictureBox1 = new PictureBox();
            this.panelContent = new RadPanel();
            this.buttonRestoreDefault = new RadButton();
            this.buttonBrowseFolder = new RadButton();
            this.buttonApplyChanges = new RadButton();
            this.textBoxSelectedLocation = new RadTextBox();
            this.labelSelectLocation = new RadLabel();
            this.toolTipInfo = new ToolTip(this.components);
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
            this.panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonRestoreDefault)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBrowseFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonApplyChanges)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxSelectedLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelSelectLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.pictureBox1);
            this.panelTop.Dock = DockStyle.Top;
            this.panelTop.Location = new Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new Size(478, 85);
            this.panelTop.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Properties.Resources.logo_258x50_white1;
            this.pictureBox1.Location = new Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(478, 73);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.buttonRestoreDefault);
            this.panelContent.Controls.Add(this.buttonBrowseFolder);
            this.panelContent.Controls.Add(this.buttonApplyChanges);
            this.panelContent.Controls.Add(this.textBoxSelectedLocation);
            this.panelContent.Controls.Add(this.labelSelectLocation);
            this.panelContent.Dock = DockStyle.Fill;
            this.panelContent.Location = new Point(0, 85);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new Size(478, 69);
            this.panelContent.TabIndex = 3;
            // 
            // buttonRestoreDefault
            // 
            this.buttonRestoreDefault.Image = new Bitmap(Properties.Resources.undo_lighter, new Size(18, 18));
            this.buttonRestoreDefault.ImageAlignment = ContentAlignment.MiddleCenter;
            this.buttonRestoreDefault.Location = new Point(524, 20);
            this.buttonRestoreDefault.Name = "buttonRestoreDefault";
            this.buttonRestoreDefault.Size = new Size(45, 27);
            this.buttonRestoreDefault.TabIndex = 6;
            this.buttonRestoreDefault.Click += new EventHandler(this.buttonRestoreDefault_Click);
            // 
            // buttonBrowseFolder
            // 
            this.buttonBrowseFolder.Image = Properties.Resources.Folder;
            this.buttonBrowseFolder.ImageAlignment = ContentAlignment.MiddleCenter;
            this.buttonBrowseFolder.Location = new Point(577, 20);
            this.buttonBrowseFolder.Name = "buttonBrowseFolder";
            this.buttonBrowseFolder.Size = new Size(45, 27);
            this.buttonBrowseFolder.TabIndex = 6;
            this.buttonBrowseFolder.Click += new EventHandler(this.buttonBrowseFolder_Click);
            // 
            // buttonApplyChanges
            // 
            this.buttonApplyChanges.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(186)));
            this.buttonApplyChanges.Location = new Point(513, 64);
            this.buttonApplyChanges.Name = "buttonApplyChanges";
            this.buttonApplyChanges.Size = new Size(110, 27);
            this.buttonApplyChanges.TabIndex = 17;
            this.buttonApplyChanges.Text = "Save";
            this.buttonApplyChanges.Click += new EventHandler(this.buttonApplyLocationChange_Click);
            // 
            // textBoxSelectedLocation
            // 
            this.textBoxSelectedLocation.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(186)));
            this.textBoxSelectedLocation.Location = new Point(129, 20);
            this.textBoxSelectedLocation.Name = "textBoxSelectedLocation";
            this.textBoxSelectedLocation.Size = new Size(387, 25);
            this.textBoxSelectedLocation.TabIndex = 9;
            this.textBoxSelectedLocation.TabStop = false;
            // 
            // labelSelectLocation
            // 
            this.labelSelectLocation.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(186)));
            this.labelSelectLocation.Location = new Point(12, 21);
            this.labelSelectLocation.Name = "labelSelectLocation";
            this.labelSelectLocation.Size = new Size(110, 24);
            this.labelSelectLocation.TabIndex = 8;
            this.labelSelectLocation.Text = "Select location:";
            // 
            // toolTipInfo
            // 
            this.toolTipInfo.ShowAlways = true;
            // 
            // MediaLocationForm
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.ClientSize = new Size(635, 188);
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.panelTop);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MediaLocationForm";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Fabrikam AM Media Manager";
            this.ThemeName = "ControlDefault";
            this.Load += new EventHandler(this.MediaLocationFormLoad);
            this.panelTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
            this.panelContent.ResumeLayout(false);
            this.panelContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonRestoreDefault)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBrowseFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonApplyChanges)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxSelectedLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelSelectLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
