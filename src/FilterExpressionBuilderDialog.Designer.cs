namespace BraviDor.UI.Controls
{
    partial class FilterExpressionBuilderDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelButtons = new Telerik.WinControls.UI.RadPanel();
            this.buttonCancel = new Telerik.WinControls.UI.RadButton();
            this.buttonOk = new Telerik.WinControls.UI.RadButton();
            this.filterExpressionBuilderControl = new FilterExpressionBuilderControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            this.panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonOk);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 243);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(589, 39);
            this.panelButtons.TabIndex = 0;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelButtons.GetChildAt(0).GetChildAt(1))).BoxStyle = Telerik.WinControls.BorderBoxStyle.FourBorders;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelButtons.GetChildAt(0).GetChildAt(1))).LeftWidth = 0F;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelButtons.GetChildAt(0).GetChildAt(1))).RightWidth = 0F;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelButtons.GetChildAt(0).GetChildAt(1))).BottomWidth = 0F;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(502, 8);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 200;
            this.buttonCancel.Text = "Cancel";
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(421, 8);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 24);
            this.buttonOk.TabIndex = 100;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new System.EventHandler(this.AMFormButtonOkClick);
            // 
            // filterExpressionBuilderControl
            // 
            this.filterExpressionBuilderControl.BackColor = System.Drawing.Color.White;
            this.filterExpressionBuilderControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterExpressionBuilderControl.Expression = "";
            this.filterExpressionBuilderControl.ExpressionValidated = true;
            this.filterExpressionBuilderControl.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.filterExpressionBuilderControl.Location = new System.Drawing.Point(0, 0);
            this.filterExpressionBuilderControl.MinimumSize = new System.Drawing.Size(580, 180);
            this.filterExpressionBuilderControl.Name = "filterExpressionBuilderControl";
            this.filterExpressionBuilderControl.SaveCancelButtonsVisible = false;
            this.filterExpressionBuilderControl.Size = new System.Drawing.Size(589, 243);
            this.filterExpressionBuilderControl.TabIndex = 0;
            // 
            // FilterExpressionBuilderDialog
            // 
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(589, 282);
            this.Controls.Add(this.filterExpressionBuilderControl);
            this.Controls.Add(this.panelButtons);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(597, 312);
            this.Name = "FilterExpressionBuilderDialog";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Filters: ";
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        private Telerik.WinControls.UI.RadPanel panelButtons;
        private Telerik.WinControls.UI.RadButton buttonOk;
        private Telerik.WinControls.UI.RadButton buttonCancel;
        private FilterExpressionBuilderControl filterExpressionBuilderControl;
    }
}
