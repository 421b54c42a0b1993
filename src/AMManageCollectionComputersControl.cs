/*
 * Fills in the data hooks of AMManageComputersControl for the computers of one collection, reading
 * lists from the UIDataController environment and writing additions, saves and deletions through
 * its manager.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BraviDor.UI.Data;
using BraviDor.UI.Entities;

namespace BraviDor.UI.Controls
{
    public class AMManageCollectionComputersControl : AMManageComputersControl
    {
        public AMManageCollectionComputersControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Queries with Guid.Empty, in contrast to the CollectionId used by GetCollectionComputers.
        /// </summary>
        protected override List<BraviDor.Data.Computer> GetAvailableComputers()
        {
            return UIDataController.Controller.Environment.GetComputers(Guid.Empty);
        }

        protected override List<BraviDor.Data.Computer> GetCollectionComputers()
        {
            return UIDataController.Controller.Environment.GetComputers(this.CollectionId);
        }

        protected override void AddComputer(BraviDor.Data.Computer computer)
        {
            UIDataController.Controller.Manager.AddComputer(computer);
        }

        /// <summary>
        /// The base implementation runs first and the computer is then saved by its Id, so the save
        /// sees the updated computer.
        /// </summary>
        protected override void SetParentIdForComputer(BraviDor.Data.Computer computer, Guid id)
        {
            base.SetParentIdForComputer(computer, id);
            UIDataController.Controller.Manager.SaveComputer(computer.Id);
        }

        protected override void DeleteComputer(Guid id)
        {
            // Deletes by id alone through the manager; nothing in this class touches the computer
            // lists afterwards.
            UIDataController.Controller.Manager.DeleteComputer(id);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container only on an explicit dispose, then always lets the
            // base control clean up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Code region for WinForms controls C# Code Completion

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
