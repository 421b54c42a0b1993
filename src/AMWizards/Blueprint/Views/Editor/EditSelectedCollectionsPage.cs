/*
 * Editor wizard page that prepares the active blueprint's collections through four steps on load,
 * then hands them to the tree view sorted by OrderNumber. When the base page reports a non-null
 * selection, that selection replaces the blueprint's collections. The container created in
 * InitializeComponent is disposed together with the page.
 */
using System.Collections.Generic;
using System.Linq;
using BraviDor.Data;
using BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;
using BraviDor.UI.Data.Blueprints;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views.Editor
{
    public class EditSelectedCollectionsPage : BpExportSelectCollectionsWizardPage
    {
        private System.ComponentModel.IContainer components;

        public EditSelectedCollectionsPage(IBlueprintCallbackHandler callBackHandler) : base(callBackHandler)
        {
            InitializeComponent();
        }

        public override void LoadData()
        {
            base.LoadData();
            // Sorting ascending means order numbers 3, 1, 2 reach the tree view as 1, 2, 3.
            var orderedCollections = ReadBlueprintCollections().OrderBy(c => c.OrderNumber).ToList();
            collectionSelectionTreeView.SelectCollections(orderedCollections);
        }

        private List<UiCollection> ReadBlueprintCollections()
        {
            // The four blueprint steps run in this fixed order before the list is read, and the
            // blueprint's Collections property is returned as is.
            ActiveBlueprint.PruneCollections();
            ActiveBlueprint.SetCollectionPackageOverrides();
            ActiveBlueprint.SwapCollectionOverridesForVariableLinks();
            ActiveBlueprint.RemapPackageMediasStorage();
            return ActiveBlueprint.Collections;
        }

        protected override void SetSelectedCollections(List<Collection> collections)
        {
            // A null selection leaves the blueprint's collections unchanged.
            if (collections != null)
            {
                ActiveBlueprint.UpdateCollections(collections);
            }
        }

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
            components = new System.ComponentModel.Container();
        }
    }
}
