/*
 * Provides a fixed-border dialog form with a fill-docked content panel above a bottom-docked strip
 * that holds OK and Cancel buttons in the lower right. Derived dialogs put their own controls in
 * the protected panelContent and subscribe to ButtonOkClick or ButtonCancelClick, which the button
 * Click handlers re-raise through OnButtonOkClick and OnButtonCancelClick. Enter and Escape reach
 * the OK and Cancel buttons through AcceptButton and CancelButton. The OK button has no
 * DialogResult of its own, so a subscriber must close the form on OK.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls;

#endregion

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// A base class for BraviDor Dialogs with buttons (OK/Cancel) in bottom right corner.
    /// </summary>
    public class AMDialog : AMForm
    {
        /// <summary>
        /// Occurs when the buttonOk is clicked.
        /// </summary>
        [Browsable(true)]
        [Category("Action")]
        public event EventHandler ButtonOkClick;

        /// <summary>
        /// Called when the buttonOk is clicked.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        public void OnButtonOkClick(EventArgs e)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot leave a null to invoke.
            EventHandler handler = ButtonOkClick;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Occurs when the buttonCancel is clicked.
        /// </summary>
        [Browsable(true)]
        [Category("Action")]
        public event EventHandler ButtonCancelClick;

        /// <summary>
        /// Called when the buttonCancel is clicked.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        public void OnButtonCancelClick(EventArgs e)
        {
            EventHandler handler = ButtonCancelClick;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #region Properties

        /// <MetaDataID>{e5b6a300-9e8e-4d7b-ac10-9da10f162ca6}</MetaDataID>
        public string ButtonOkText
        {
            // Write-only; the text goes straight to the button, so a derived dialog can relabel
            // OK, as the layer dialog does with Add.
            set
            {
                this.buttonOk.Text = value;
            }
        }

        public string ButtonCancelText
        {
            set
            {
                this.buttonCancel.Text = value;
            }
        }

        public bool ButtonCancelEnabled
        {
            get { return this.buttonCancel.Enabled; }
            set { this.buttonCancel.Enabled = value; }
        }

        public bool ButtonOkEnabled
        {
            get { return this.buttonOk.Enabled; }
            set { this.buttonOk.Enabled = value; }
        }

        /// <summary>
        /// Only false has an effect and hides the button; assigning true does not show a button
        /// that was hidden earlier.
        /// </summary>
        public bool ButtonOkVisible
        {
            set
            {
                if (value == false)
                    this.buttonOk.Hide();
            }
        }

        public bool ButtonCancelVisible
        {
            set
            {
                if (value == false)
                    this.buttonCancel.Hide();
            }
        }
        #endregion
        /// <MetaDataID>{3329a8f8-155d-4648-a1b8-31fff89351f2}</MetaDataID>
        public AMDialog()
        {
            this.InitializeComponent();
        }

        /// <MetaDataID>{38c21e4f-ecdc-44a2-9869-4fbe6c1f7c4b}</MetaDataID>
        protected void SetAcceptButton(IButtonControl button)
        {
            this.AcceptButton = button;
        }

        /// <MetaDataID>{95d0f0a5-7f4e-423d-9afc-3f1845228d7b}</MetaDataID>
        protected bool AcceptButtonSetToButtonOk
        {
            // Only true has an effect, making Enter trigger buttonOk; false leaves whatever accept
            // button is already set.
            set
            {
                if (value == true)
                    AcceptButton = buttonOk;
            }
        }

        /// <summary>
        /// Wired to buttonOk.Click in InitializeComponent; the original EventArgs is passed on,
        /// while OnButtonOkClick supplies this form as sender.
        /// </summary>
        private void AMDialogButtonOkClick(Object sender, EventArgs e)
        {
            OnButtonOkClick(e);

        }

        private void AMDialogButtonCancelClick(Object sender, EventArgs e)
        {
            OnButtonCancelClick(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form designer generated code

        #region Initialize Controls
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadButton buttonOk;
        private Telerik.WinControls.UI.RadButton buttonCancel;
        private Telerik.WinControls.UI.RadPanel panelButtons;
        /// <summary>
        /// panelContent is protected so subclasses can add their controls to it; the button fields
        /// stay private and are reached through the Button properties.
        /// </summary>
        protected Telerik.WinControls.UI.RadPanel panelContent;
        #endregion
        #region InitializeComponents
        /// <summary>
        /// Builds the layout: panelContent fills the client area above the 32-pixel button strip,
        /// and both buttons anchor bottom-right so they stay in the corner when the form size
        /// changes.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonOk = new Telerik.WinControls.UI.RadButton();
            this.buttonCancel = new Telerik.WinControls.UI.RadButton();
            this.panelButtons = new Telerik.WinControls.UI.RadPanel();
            this.panelContent = new Telerik.WinControls.UI.RadPanel();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            this.panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(87, 5);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 24);
            this.buttonOk.TabIndex = 10000;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new System.EventHandler(this.AMDialogButtonOkClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(168, 5);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 10001;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.AMDialogButtonCancelClick);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonOk);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 85);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(246, 32);
            this.panelButtons.TabIndex = 1;
            ((Telerik.WinControls.Primitives.BorderPrimitive)((Telerik.WinControls.RadControl)this.panelButtons).GetChildAt(0).GetChildAt(1)).BoxStyle = Telerik.WinControls.BorderBoxStyle.FourBorders;
            ((Telerik.WinControls.Primitives.BorderPrimitive)((Telerik.WinControls.RadControl)this.panelButtons).GetChildAt(0).GetChildAt(1)).LeftWidth = 0F;
            ((Telerik.WinControls.Primitives.BorderPrimitive)((Telerik.WinControls.RadControl)this.panelButtons).GetChildAt(0).GetChildAt(1)).TopWidth = 0F;
            ((Telerik.WinControls.Primitives.BorderPrimitive)((Telerik.WinControls.RadControl)this.panelButtons).GetChildAt(0).GetChildAt(1)).RightWidth = 0F;
            ((Telerik.WinControls.Primitives.BorderPrimitive)((Telerik.WinControls.RadControl)this.panelButtons).GetChildAt(0).GetChildAt(1)).BottomWidth = 0F;
            // 
            // panelContent
            // 
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContent.Location = new System.Drawing.Point(0, 0);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(246, 85);
            this.panelContent.TabIndex = 2;
            ((Telerik.WinControls.RadElement)(Telerik.WinControls.Primitives.BorderPrimitive)((Telerik.WinControls.RadControl)this.panelContent).GetChildAt(0).GetChildAt(1)).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // AMDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(246, 117);
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.panelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AMDialog";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AMDialog";
            ((System.ComponentModel.ISupportInitialize)(this.buttonOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion Windows Form designer generated code
    }
}
