/*
 * Wraps a control for managing the computers of one collection in a dialog. The constructor passes
 * the collection's id and name to that control, then hides and disables OK and relabels Cancel as
 * Close, so the only way out is closing.
 */
using BraviDor.Data.Types;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BraviDor.UI.Controls.AMDialogs
{
    public class AMManageComputersDialog : AMDialog
    {
        private IContainer components;
        private AMManageCollectionComputersControl amManageCollectionComputersControl;

        public AMManageComputersDialog(IAMObject collection)
        {
            this.InitializeComponent();
            this.amManageCollectionComputersControl.CollectionId = collection.Id;
            this.amManageCollectionComputersControl.CollectionName = collection.Name;
            this.ButtonOkEnabled = false;
            this.ButtonOkVisible = false;
            this.ButtonCancelText = "Close";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.amManageCollectionComputersControl = new AMManageCollectionComputersControl();
            this.panelContent.BeginInit();
            this.panelContent.SuspendLayout();
            this.BeginInit();
            this.SuspendLayout();
            this.panelContent.Controls.Add((Control)this.amManageCollectionComputersControl);
            this.panelContent.Size = new System.Drawing.Size(535, 329);
            this.amManageCollectionComputersControl.CollectionId = new Guid("00000000-0000-0000-0000-000000000000");
            this.amManageCollectionComputersControl.CollectionName = (string)null;
            this.amManageCollectionComputersControl.Dock = DockStyle.Fill;
            this.amManageCollectionComputersControl.Location = new System.Drawing.Point(0, 0);
            this.amManageCollectionComputersControl.Name = "amManageCollectionComputersControl";
            this.amManageCollectionComputersControl.Size = new System.Drawing.Size(535, 329);
            this.amManageCollectionComputersControl.TabIndex = 0;
            this.AcceptButton = (IButtonControl)null;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.ClientSize = new System.Drawing.Size(535, 361);
            this.Name = "AMManageComputersDialog";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "Manage AM Computers";
            this.panelContent.EndInit();
            this.panelContent.ResumeLayout(false);
            this.EndInit();
            this.ResumeLayout(false);
        }
    }
}
