/*
 * Lets the user assign computers to each collection of the blueprint being imported. LoadData
 * fills a collection tree from the blueprint and selects its first node. Each selection change
 * hands the chosen collection to the computers control and reloads it. The callback's added and
 * removed computer lists are given to that control at construction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;
using BraviDor.UI.Data.Blueprints;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views.Import
{
    public class AssignComputersPage : BaseBlueprintWizardPage
    {
        AMBlueprint Blueprint => CallBackHandler.Blueprint;

        /// <summary>
        /// Attaches the selection handler; the public constructor chains here, so the handler is
        /// attached exactly once.
        /// </summary>
        private AssignComputersPage()
        {
            InitializeComponent();

            uiCollectionTreeView.TreeView.SelectedNodeChanged += TreeViewOnSelectedNodeChanged;
        }

        public AssignComputersPage(IBlueprintImportCallbackHandler callback)
            : this()
        {
            CallBackHandler = callback;
            // Set at construction, before LoadData runs, so the control already holds the
            // callback's computer lists when the first collection loads.
            amManageUiCollectionComputersControl1.AddedComputers = callback.AddedComputers;
            amManageUiCollectionComputersControl1.RemovedComputerIds = callback.RemovedComputers;
        }

        public override async void LoadData()
        {
            base.LoadData();
            PageDescription = WizardMessages.BpImport_AssignComputersPage_PageDescription;

            // With no blueprint, nothing is loaded and no node is selected.
            if (Blueprint != null)
            {
                uiCollectionTreeView.Collections = Blueprint.Collections;
                await uiCollectionTreeView.LoadData();

                if (uiCollectionTreeView.Collections != null && uiCollectionTreeView.Collections.Any())
                    uiCollectionTreeView.Nodes[0].Selected = true; //Loads collection, so has to be used instead of expanding
            }
        }

        /// <summary>
        /// Delegates to the computers control; the page keeps no computer state of its own.
        /// </summary>
        public void ResetData()
        {
            amManageUiCollectionComputersControl1.ResetData();
        }

        /// <summary>
        /// Exceptions are caught and shown here because this runs from a tree event, where an
        /// unhandled one would escape to the UI message loop. With no selection, the computers
        /// control is disabled rather than reloaded.
        /// </summary>
        private void TreeViewOnSelectedNodeChanged(object sender, RadTreeViewEventArgs radTreeViewEventArgs)
        {
            try
            {
                if (uiCollectionTreeView.SelectedNode != null)
                {
                    amManageUiCollectionComputersControl1.Collection = uiCollectionTreeView.SelectedCollection;
                    amManageUiCollectionComputersControl1.ReloadData();
                    amManageUiCollectionComputersControl1.Enabled = true;
                }
                else
                    amManageUiCollectionComputersControl1.Enabled = false;
            }
            catch (Exception exc)
            {
                AMMessageBox.ShowErrorMessage(exc);
            }
        }

        #region Designer

        private IContainer components;
        private UiCollectionTreeView uiCollectionTreeView;
        private RadPanel radPanel1;
        private RadPanel radPanel2;
        private Panel panel1;
        private AMManageUiCollectionComputersControl amManageUiCollectionComputersControl1;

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
            uiCollectionTreeView = new UiCollectionTreeView();
            radPanel1 = new RadPanel();
            radPanel2 = new RadPanel();
            panel1 = new Panel();
            amManageUiCollectionComputersControl1 = new AMManageUiCollectionComputersControl();
            ((ISupportInitialize)radPanel1).BeginInit();
            radPanel1.SuspendLayout();
            ((ISupportInitialize)radPanel2).BeginInit();
            radPanel2.SuspendLayout();
            SuspendLayout();
            //
            // uiCollectionTreeView
            //
            uiCollectionTreeView.Collections = null;
            uiCollectionTreeView.Dock = DockStyle.Left;
            uiCollectionTreeView.Location = new Point(10, 10);
            uiCollectionTreeView.Name = "uiCollectionTreeView";
            uiCollectionTreeView.Size = new Size(155, 280);
            uiCollectionTreeView.TabIndex = 0;
            //
            // radPanel1
            //
            radPanel1.Controls.Add(radPanel2);
            radPanel1.Controls.Add(panel1);
            radPanel1.Controls.Add(uiCollectionTreeView);
            radPanel1.Dock = DockStyle.Fill;
            radPanel1.Location = new Point(0, 0);
            radPanel1.Name = "radPanel1";
            radPanel1.Padding = new Padding(10);
            radPanel1.Size = new Size(694, 300);
            radPanel1.TabIndex = 1;
            //
            // radPanel2
            //
            radPanel2.Controls.Add(amManageUiCollectionComputersControl1);
            radPanel2.Dock = DockStyle.Fill;
            radPanel2.Location = new Point(175, 10);
            radPanel2.Name = "radPanel2";
            radPanel2.Padding = new Padding(1);
            radPanel2.Size = new Size(509, 280);
            radPanel2.TabIndex = 1;
            //
            // panel1
            //
            panel1.Dock = DockStyle.Left;
            panel1.Location = new Point(165, 10);
            panel1.Name = "panel1";
            panel1.Size = new Size(10, 280);
            panel1.TabIndex = 2;
            //
            // amManageUiCollectionComputersControl1
            //
            amManageUiCollectionComputersControl1.Collection = null;
            amManageUiCollectionComputersControl1.CollectionId = new Guid("00000000-0000-0000-0000-000000000000");
            amManageUiCollectionComputersControl1.CollectionName = null;
            amManageUiCollectionComputersControl1.Dock = DockStyle.Fill;
            amManageUiCollectionComputersControl1.Location = new Point(1, 1);
            amManageUiCollectionComputersControl1.Name = "amManageUiCollectionComputersControl1";
            amManageUiCollectionComputersControl1.Size = new Size(507, 278);
            amManageUiCollectionComputersControl1.TabIndex = 0;
            //
            // AssignComputersPage
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            Controls.Add(radPanel1);
            Name = "AssignComputersPage";
            Size = new Size(694, 300);
            ((ISupportInitialize)radPanel1).EndInit();
            radPanel1.ResumeLayout(false);
            ((ISupportInitialize)radPanel2).EndInit();
            radPanel2.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
