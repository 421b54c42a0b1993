/*
 * Lets the user choose which package variables the active blueprint exposes. LoadData fills the
 * left list with the blueprint's packages that have global variables, and selecting one of them
 * fills the checkable, grouped list with the environment variables whose ParentId is that
 * package's Id. Checking or unchecking an item adds or removes the (variable Id, parent Id) pair
 * in the blueprint's visible-variable set. Groups must be added to the list before its items are
 * built, because GetGroup looks each item's group up among the groups already added.
 */
using BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using BraviDor.Data;
using BraviDor.Data.Types;
using BraviDor.UI.Data;
using BraviDor.UI.Controls.Properties;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views
{
    public partial class BpExportPackageVariableWizardPage : BaseBlueprintWizardPage
    {
        private BpExportPackageVariableWizardPage()
        {
            // Designer texts are set first so that SetUpVisualElements can replace them with the
            // localized strings.
            this.InitializeComponent();
            this.SetUpVisualElements();
        }

        #region Visual Setup Methods

        private void SetUpVisualElements()
        {
            this.objectListViewControlPackages.Title = WizardMessages.BpExportPackageVariablePage_ObjectListViewControlPackages;
            this.panelVariables.LoadingText = Properties.Messages.LabelLoadingText;
            this.labelPackageSettings.Text = WizardMessages.BpExportPackageVariablePage_LabelPackageSettings;
        }

        #endregion Visual Setup Methods

        #region Constructors

        public BpExportPackageVariableWizardPage(IBlueprintCallbackHandler callback)
            : this()
        {
            // Runs after the private constructor, so all controls exist before the callback
            // handler is stored.
            this.CallBackHandler = callback;
        }

        #endregion Constructors

        #region BaseWizardPage Override Methods
        /// <summary>
        /// This method is called whenever the wizard page is used by the wizard.
        /// Use this method to do any data, visuals or states initializations.
        /// </summary>
        public override void LoadData()
        {
            base.LoadData();

            this.PageDescription = WizardMessages.BpExportPackageVariablePage_PageDescription;

            // With no active blueprint, both lists keep whatever they held before.
            if (this.ActiveBlueprint != null)
            {
                // Clears variables left over from an earlier load so they don't show beside a
                // newly built package list.
                this.listViewVariables.Groups.Clear();
                this.listViewVariables.Items.Clear();

                var packages = from a in this.ActiveBlueprint.Collections
                               from layer in a.Layers
                               from package in layer.Packages
                               where package.GlobalVariables.Any()
                               select package.Package;

                // A package can sit in several layers or collections; DistinctBy on Id lists it
                // once, so two layers holding the same package give one entry, sorted by name.
                var distinctPackages = packages.DistinctBy(p => p.Id).OrderBy(p => p.Name);

                this.objectListViewControlPackages.ObjectList = distinctPackages.Cast<IAMObject>().ToList();
            }
        }
        #endregion BaseWizardPage Override Methods

        #region Helper Methods

        /// <summary>
        /// Orders group names case-insensitively but puts the default empty-group name first; for
        /// "beta", the default name and "Alpha" the order is default, "Alpha", "beta". Two default
        /// names fall through to the ordinary comparison and compare equal.
        /// </summary>
        private class VariabeGroupComparer : IComparer<string>
        {
            public int Compare(string x, string y)
            {
                // special case for comparing defualt group (empty)
                if (string.Equals(x, Messages.Variable_EmptyDisplayGroupName, StringComparison.OrdinalIgnoreCase) &&
                    !string.Equals(y, Messages.Variable_EmptyDisplayGroupName, StringComparison.OrdinalIgnoreCase))
                {
                    return -1;
                }

                if (string.Equals(y, Messages.Variable_EmptyDisplayGroupName, StringComparison.OrdinalIgnoreCase) &&
                    !string.Equals(x, Messages.Variable_EmptyDisplayGroupName, StringComparison.OrdinalIgnoreCase))
                {
                    return 1;
                }

                return string.Compare(x, y, StringComparison.OrdinalIgnoreCase);
            }
        }

        private void objectListViewControlPackages_SelectedItemChanged(object sender, EventArgs e)
        {
            try
            {
                // The loading overlay and suspended updates are undone in the finally block even
                // if building the list throws.
                this.panelVariables.IsLoadingPanelVisible = true;
                this.listViewVariables.BeginUpdate();
                this.listViewVariables.Items.Clear();
                this.listViewVariables.Groups.Clear();

                // A missing or non-Package selection leaves the list empty, so the empty-list text
                // is shown.
                if (this.objectListViewControlPackages.SelectedObject is Package package)
                {
                    var variables = UIDataController.Controller.Environment.Variables.Where(v => v.ParentId == package.Id).ToList();

                    var groups = (from variable in variables
                                  select variable.VariableDisplayGroup).Distinct();

                    // Null or empty group names become the default group name, and names differing
                    // only in case, such as "Net" and "NET", collapse into one group.
                    this.listViewVariables.Groups.AddRange(groups.Select(g => new ListViewDataItemGroup(string.IsNullOrEmpty(g) ? Properties.Messages.Variable_EmptyDisplayGroupName : g))
                        .DistinctBy(g => g.Text, StringComparer.OrdinalIgnoreCase).OrderBy(g => g.Text, new VariabeGroupComparer()).ToArray());

                    // An item starts checked only when the blueprint holds an entry matching both
                    // its Id and its ParentId.
                    var variableItem = variables.Select(v => new ListViewDataItem(v.FriendlyName)
                    {
                        Tag = v,
                        Group = this.GetGroup(v.VariableDisplayGroup),
                        CheckState = this.ActiveBlueprint.VisibleVariableIds.FirstOrDefault(t => t.Item1 == v.Id && t.Item2 == v.ParentId) != null
                            ? Telerik.WinControls.Enumerations.ToggleState.On
                            : Telerik.WinControls.Enumerations.ToggleState.Off
                    }).ToArray();

                    this.listViewVariables.Items.AddRange(variableItem);
                }
            }
            finally
            {
                // The empty-list message appears only when no items were added, including after a
                // failure.
                this.listViewVariables.ListViewElement.Text = this.listViewVariables.Items.Any() ? string.Empty : WizardMessages.BpExportPackageVariablePage_ListViewNullText;
                this.listViewVariables.EndUpdate();
                this.panelVariables.IsLoadingPanelVisible = false;
            }
        }

        /// <summary>
        /// Returns null when no group matches, so the item is left ungrouped; matching ignores
        /// case, like the de-duplication of groups.
        /// </summary>
        private ListViewDataItemGroup GetGroup(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                name = Properties.Messages.Variable_EmptyDisplayGroupName;
            }

            return this.listViewVariables.Groups.FirstOrDefault(g => string.Equals(g.Text, name, StringComparison.OrdinalIgnoreCase));
        }

        private void listViewVariables_ToolTipTextNeeded(object sender, Telerik.WinControls.ToolTipTextNeededEventArgs e)
        {
            if (sender is SimpleListViewVisualItem listViewItem && listViewItem.Data != null && listViewItem.Data.Tag is BraviDor.Data.Variable variable)
            {
                // The title shows the variable name between percent signs, and the description, or
                // a fallback text when it is empty, is broken at 60 characters.
                e.ToolTip.ToolTipTitle = string.Format("%{0}%", variable.Name);
                e.ToolTipText = AMString.BreakLongString(string.IsNullOrEmpty(variable.Description) ? Properties.Messages.Variable_NoDescription : variable.Description, 60);
            }
        }

        private void listViewVariables_ItemCheckedChanged(object sender, ListViewItemEventArgs e)
        {
            if (e.Item == null)
            {
                return;
            }

            // Only items tagged with a Variable change the blueprint; the pair passed in matches
            // the one the check state is read from.
            if (e.Item.Tag is BraviDor.Data.Variable variable)
            {
                if (e.Item.CheckState == Telerik.WinControls.Enumerations.ToggleState.On)
                {
                    this.ActiveBlueprint.AddVisibleVariable(variable.Id, variable.ParentId);
                }
                else
                {
                    this.ActiveBlueprint.RemoveVisibleVariable(variable.Id, variable.ParentId);
                }
            }
        }
        #endregion Helper Methods


    }
}
