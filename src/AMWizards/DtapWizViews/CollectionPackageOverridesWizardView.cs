/*
 * Shows the packages selected in a collection track object, either at top level or under selected
 * layers, beside an overrides editor for the chosen package. LoadData builds that list, passes the
 * matching current-environment variables to ReplaceVariablesFromNextEnv, and shows the view for
 * the current selection. Views are cached per package track object, so edits persist across
 * selections, and their changes reach the wizard through CallBack. Disposal detaches and disposes
 * the cached views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BraviDor.Data.Types;
using BraviDor.Data;
using BraviDor.UI.Controls.AMWizards.DtapWizControllers;
using BraviDor.UI.Entities;
using BraviDor.UI.Controls.Properties;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMWizards.DtapWizViews
{
    public partial class CollectionPackageOverridesWizardView : BaseDtapWizardPage, IDisposable
	{
		public UiDtapTrackObject TrackObject;
		/// <summary>
		/// Throws InvalidCastException if TrackObject is not a UiDtapTrackObject&lt;Collection&gt;;
		/// the collection is passed to each new overrides view.
		/// </summary>
		private Collection Collection => ((UiDtapTrackObject<Collection>)TrackObject).AmObject;

		/// <summary>
		/// One view per package track object, kept for the page's lifetime so switching packages
		/// reuses existing edits.
		/// </summary>
		private readonly List<CollectionWizardOverridesView> _collectionOverridesViews;

		private bool disposed;

	  public CollectionPackageOverridesWizardView() {
			InitializeComponent();
			SetUpVisualElements();
			_collectionOverridesViews = new List<CollectionWizardOverridesView>();
		}

    private void SetUpVisualElements() {
      amObjectListViewControl1.Title = WizardMessages.DtapViewsCollectionPackageOverrides_AmObjectListViewControl1Title;
      packageSettingsLabel.Text = WizardMessages.DtapViewsCollectionPackageOverrides_PackageSettingsLabelText;
      labelLoading.Text = Messages.LabelLoadingText;
    }

    public CollectionPackageOverridesWizardView(UiDtapTrackObject trackObject, IDtapWizardCallBackHandler wizardCallBackHandler) : this() {
			TrackObject = trackObject;
			CallBackHandler = wizardCallBackHandler;
		}

		public override void LoadData() {
			PageDescription = string.Format(WizardMessages.DtapViewsCollectionPackageOverrides_PageDescription, CallBackHandler.NextEnvironmentName);
			ShowLoadingLabel(Messages.LabelLoadingText);
   
      // Union merges children of selected layers with direct children and drops repeated track
      // objects; Distinct then removes repeated AmObjects.
      var packageList = TrackObject.ChildItems.Where(obj => { return obj.Selected && obj is UiDtapLayerTrackObject; })
                                              .SelectMany(c => c.ChildItems)
                                              .Union(TrackObject.ChildItems).Where(obj => { return obj.Selected && obj is UiDtapPackageTrackObject; })
                                              .Cast<UiDtapPackageTrackObject>().Select(obj => (IAMObject)obj.AmObject).Distinct().ToList();

      //; update variables
      if (CallBackHandler.DtapController.NextEnvironment != null) {
        // Cross join that keeps current variables whose ParentId equals a package Id; with
        // packages 3 and 7, only variables parented by 3 or 7 remain.
        var listupdateableVariables = (from currentvariable in CallBackHandler.DtapController.CurrentEnvironment.Variables
                                       from package in packageList
                                       select new { currentvariable, package } into a
                                       where a.package.Id == a.currentvariable.ParentId
                                       select a.currentvariable);

        CallBackHandler.DtapController.ReplaceVariablesFromNextEnv(listupdateableVariables.ToList());
      }

      // Removing first keeps a single subscription across repeated LoadData calls and ignores
      // events raised while ObjectList is assigned.
      amObjectListViewControl1.SelectedItemChanged -= AMObjectListViewControl1OnSelectedItemChanged;
			amObjectListViewControl1.ObjectList = packageList;
			amObjectListViewControl1.SelectedItemChanged += AMObjectListViewControl1OnSelectedItemChanged;

			// The message sits on the container itself; clearing its controls removes any view
			// left from a previous load.
			packageSettingsContainer.Text = amObjectListViewControl1.ObjectList.Any() ? GlobalResources.CollectionPackageOverridesWizardView_CreateAdditionalInfoLabel_Please_select_a_package_to_view_its_overrides_ : WizardMessages.DtapViewsCollectionPackageOverrides_MessageForNoPackages;
			packageSettingsContainer.Controls.Clear();

			// Called directly so the view for whatever the list selects after loading appears
			// without waiting for a change event.
			AMObjectListViewControl1OnSelectedItemChanged(this, new EventArgs());
			HideLoadingLabel();
		}

		private void AMObjectListViewControl1OnSelectedItemChanged(object sender, EventArgs eventArgs)
		{
			// With no selection the container keeps the message text set by LoadData.
			if (amObjectListViewControl1.SelectedObject != null)
			{
				panelLoading.Visible = true;
				panelLoading.BringToFront();

				var selectedPackage = amObjectListViewControl1.SelectedObject;

        // Same selection rule as LoadData; yields null if no selected package track object has the
        // selected Id.
        var packagesTrackObject = TrackObject.ChildItems
                                             .Where(obj => { return obj.Selected && obj is UiDtapLayerTrackObject; })
                                             .SelectMany(c => c.ChildItems)
                                             .Union(TrackObject.ChildItems)
                                             .Where(obj => { return obj.Selected && obj is UiDtapPackageTrackObject; })
                                             .Cast<UiDtapPackageTrackObject>()
                                             .FirstOrDefault(pto => pto.AmObject.Id == selectedPackage.Id);

        CollectionWizardOverridesView overrideView;
				// Views are matched by track object reference, so a reload with new track objects
				// builds new views.
				if (_collectionOverridesViews.Any(cow => cow.PackageTrackObject == packagesTrackObject))
				{
					overrideView = _collectionOverridesViews.FirstOrDefault(cow => cow.PackageTrackObject == packagesTrackObject);
				}
				else
				{
					// Built once per package with both environments; its Changed event feeds the
					// wizard callback.
					overrideView = new CollectionWizardOverridesView(packagesTrackObject, Collection, CallBackHandler.DtapController.CurrentEnvironment, CallBackHandler.DtapController.NextEnvironment) { Dock = DockStyle.Fill };
					overrideView.Changed += VariableGroupControlOnChanged;
					_collectionOverridesViews.Add(overrideView);
				}

				packageSettingsContainer.Controls.Clear();
				packageSettingsContainer.Controls.Add(overrideView);

				panelLoading.SendToBack();
				panelLoading.Visible = false;
			}
		}

		private void VariableGroupControlOnChanged(object sender, EventArgs eventArgs) {
			CallBack();
		}

		// Prevent memory leakage
		void IDisposable.Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Finalizer path skips DisposeControls, which touches managed controls.
		/// </summary>
		~CollectionPackageOverridesWizardView()
		{
			Dispose(false);
		}

		/// <summary>
		/// The disposed flag makes repeated calls do nothing; managed controls are touched only
		/// when disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing) DisposeControls();

				if (disposing && components != null)
				{
					components.Dispose();
				}
				base.Dispose(disposing);
			}
			disposed = true;
		}
		/// <summary>
		/// Clears the container first, then detaches and disposes every cached view, including ones
		/// not currently shown.
		/// </summary>
		public void DisposeControls()
		{
			packageSettingsContainer.Controls.Clear();
			foreach (CollectionWizardOverridesView cov in _collectionOverridesViews)
			{
				cov.Changed -= VariableGroupControlOnChanged;
				cov.Dispose();
			}
		}
	}
}
