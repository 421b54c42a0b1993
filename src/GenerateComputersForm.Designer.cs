namespace BraviDor.UI.Controls
{
    partial class GenerateComputersForm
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
            this.components = new System.ComponentModel.Container();
            this.spinEditorDigits = new Telerik.WinControls.UI.RadSpinEditor();
            this.spinEditorStart = new Telerik.WinControls.UI.RadSpinEditor();
            this.spinEditorNumber = new Telerik.WinControls.UI.RadSpinEditor();
            this.textBoxComputerName = new Telerik.WinControls.UI.RadTextBox();
            this.labelName = new Telerik.WinControls.UI.RadLabel();
            this.labelDigits = new Telerik.WinControls.UI.RadLabel();
            this.labelNumber = new Telerik.WinControls.UI.RadLabel();
            this.labelStart = new Telerik.WinControls.UI.RadLabel();
            this.labelEx = new Telerik.WinControls.UI.RadLabel();
            this.labelExample = new Telerik.WinControls.UI.RadLabel();
            this.buttonGenerate = new Telerik.WinControls.UI.RadButton();
            this.buttonCancel = new Telerik.WinControls.UI.RadButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.waitingBar = new Telerik.WinControls.UI.RadWaitingBar();
            this.labelWait = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditorDigits)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditorStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditorNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxComputerName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelDigits)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelEx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelExample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonGenerate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waitingBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelWait)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // spinEditorDigits
            // 
            this.spinEditorDigits.Location = new System.Drawing.Point(96, 57);
            this.spinEditorDigits.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.spinEditorDigits.Name = "spinEditorDigits";
            this.spinEditorDigits.Size = new System.Drawing.Size(70, 20);
            this.spinEditorDigits.TabIndex = 10;
            this.spinEditorDigits.TabStop = false;
            this.spinEditorDigits.Value = new decimal(new int[] { 3, 0, 0, 0 });
            this.spinEditorDigits.ValueChanged += new System.EventHandler(this.SpinEditorDigitsValueChanged);
            // 
            // spinEditorStart
            // 
            this.spinEditorStart.Location = new System.Drawing.Point(216, 57);
            this.spinEditorStart.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.spinEditorStart.Name = "spinEditorStart";
            this.spinEditorStart.Size = new System.Drawing.Size(70, 20);
            this.spinEditorStart.TabIndex = 20;
            this.spinEditorStart.TabStop = false;
            this.spinEditorStart.ValueChanged += new System.EventHandler(this.SpinEditorStartValueChanged);
            // 
            // spinEditorNumber
            // 
            this.spinEditorNumber.Location = new System.Drawing.Point(96, 99);
            this.spinEditorNumber.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.spinEditorNumber.Name = "spinEditorNumber";
            this.spinEditorNumber.Size = new System.Drawing.Size(70, 20);
            this.spinEditorNumber.TabIndex = 30;
            this.spinEditorNumber.TabStop = false;
            this.spinEditorNumber.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // textBoxComputerName
            // 
            this.textBoxComputerName.Location = new System.Drawing.Point(96, 19);
            this.textBoxComputerName.Name = "textBoxComputerName";
            this.textBoxComputerName.Size = new System.Drawing.Size(190, 20);
            this.textBoxComputerName.TabIndex = 0;
            this.textBoxComputerName.TabStop = false;
            this.textBoxComputerName.TextChanged += new System.EventHandler(this.TextBoxComputerNameTextChanged);
            // 
            // labelName
            // 
            this.labelName.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelName.Location = new System.Drawing.Point(20, 19);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(41, 18);
            this.labelName.TabIndex = 4;
            this.labelName.Text = "Name:";
            // 
            // labelDigits
            // 
            this.labelDigits.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelDigits.Location = new System.Drawing.Point(20, 57);
            this.labelDigits.Name = "labelDigits";
            this.labelDigits.Size = new System.Drawing.Size(40, 18);
            this.labelDigits.TabIndex = 5;
            this.labelDigits.Text = "Digits:";
            // 
            // labelNumber
            // 
            this.labelNumber.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelNumber.Location = new System.Drawing.Point(20, 99);
            this.labelNumber.Name = "labelNumber";
            this.labelNumber.Size = new System.Drawing.Size(53, 18);
            this.labelNumber.TabIndex = 6;
            this.labelNumber.Text = "Number:";
            // 
            // labelStart
            // 
            this.labelStart.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelStart.Location = new System.Drawing.Point(172, 57);
            this.labelStart.Name = "labelStart";
            this.labelStart.Size = new System.Drawing.Size(35, 18);
            this.labelStart.TabIndex = 7;
            this.labelStart.Text = "Start:";
            // 
            // labelEx
            // 
            this.labelEx.Location = new System.Drawing.Point(20, 136);
            this.labelEx.Name = "labelEx";
            this.labelEx.Size = new System.Drawing.Size(50, 18);
            this.labelEx.TabIndex = 8;
            this.labelEx.Text = "Example:";
            // 
            // labelExample
            // 
            this.labelExample.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelExample.Location = new System.Drawing.Point(96, 136);
            this.labelExample.Name = "labelExample";
            this.labelExample.Size = new System.Drawing.Size(2, 2);
            this.labelExample.TabIndex = 9;
            this.labelExample.TextChanged += new System.EventHandler(this.LabelExampleTextChanged);
            // 
            // buttonGenerate
            // 
            this.buttonGenerate.Location = new System.Drawing.Point(154, 184);
            this.buttonGenerate.Name = "buttonGenerate";
            this.buttonGenerate.Size = new System.Drawing.Size(75, 24);
            this.buttonGenerate.TabIndex = 40;
            this.buttonGenerate.Text = "Generate";
            this.buttonGenerate.Click += new System.EventHandler(this.ButtonGenerateClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(235, 184);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 50;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancelClick);
            // 
            // waitingBar
            // 
            this.waitingBar.Location = new System.Drawing.Point(12, 184);
            this.waitingBar.Name = "waitingBar";
            this.waitingBar.Size = new System.Drawing.Size(130, 24);
            this.waitingBar.TabIndex = 12;
            this.waitingBar.Text = "radWaitingBar1";
            this.waitingBar.Visible = false;
            // 
            // labelWait
            // 
            this.labelWait.Location = new System.Drawing.Point(12, 160);
            this.labelWait.Name = "labelWait";
            this.labelWait.Size = new System.Drawing.Size(224, 18);
            this.labelWait.TabIndex = 13;
            this.labelWait.Text = "Computers are being generated please wait";
            this.labelWait.Visible = false;
            // 
            // GenerateComputersForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(320, 217);
            this.Controls.Add(this.labelWait);
            this.Controls.Add(this.waitingBar);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonGenerate);
            this.Controls.Add(this.labelExample);
            this.Controls.Add(this.labelEx);
            this.Controls.Add(this.labelStart);
            this.Controls.Add(this.labelNumber);
            this.Controls.Add(this.labelDigits);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxComputerName);
            this.Controls.Add(this.spinEditorNumber);
            this.Controls.Add(this.spinEditorStart);
            this.Controls.Add(this.spinEditorDigits);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GenerateComputersForm";
            this.RootElement.ApplyShapeToControl = true;
            this.RootElement.MaxSize = new System.Drawing.Size(0, 0);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Generate Computers";
            ((System.ComponentModel.ISupportInitialize)(this.spinEditorDigits)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditorStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditorNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxComputerName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelDigits)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelEx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelExample)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonGenerate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waitingBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelWait)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Telerik.WinControls.UI.RadSpinEditor spinEditorDigits;
        private Telerik.WinControls.UI.RadSpinEditor spinEditorStart;
        private Telerik.WinControls.UI.RadSpinEditor spinEditorNumber;
        private Telerik.WinControls.UI.RadTextBox textBoxComputerName;
        private Telerik.WinControls.UI.RadLabel labelName;
        private Telerik.WinControls.UI.RadLabel labelDigits;
        private Telerik.WinControls.UI.RadLabel labelNumber;
        private Telerik.WinControls.UI.RadLabel labelStart;
        private Telerik.WinControls.UI.RadLabel labelEx;
        private Telerik.WinControls.UI.RadLabel labelExample;
        private Telerik.WinControls.UI.RadButton buttonGenerate;
        private Telerik.WinControls.UI.RadButton buttonCancel;
        private System.Windows.Forms.ToolTip toolTip1;
        private Telerik.WinControls.UI.RadWaitingBar waitingBar;
        private Telerik.WinControls.UI.RadLabel labelWait;
    }
}
