/*
 * Shows one collection as a tabbed page view. It has fixed tabs for layers, packages, computers
 * and package settings, a tab for each plugin used by the collection's event map, and a tab for
 * each configuration category of those plugins' collection-scoped variables. The constructor sets
 * the menu controller's loading flag and registers as a version observer; the Load event builds
 * the tabs and then clears the flag. While _isSetup is true, child change events and tab switches
 * are ignored. Save and Revert act only on the selected page. Dispose unregisters the observer,
 * releases the collection's lock and disposes pages, images and child views.
 */
using BraviDor.Data;
using BraviDor.Data.VersionObservers;
using BraviDor.UI.Controls.AMContextMenus;
using static BraviDor.UI.Controls.AMContextMenus.AMDelegates;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMControllers.AMControllerInterfaces;
using BraviDor.UI.Controls.AMControllers.Synchronization;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Controls.Utilities;
using BraviDor.UI.Data;
using BraviDor.UI.Entities;
using BraviDor.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using Collection = BraviDor.Data.Collection;
using AMMenuItem = BraviDor.UI.Controls.AMContextMenus.AMMenuItem;

namespace BraviDor.UI.Controls
{
	public class CollectionView : UserControl, ICustomControl, IAMMenuCommandViewsProvider, IDisposable, IVersionObserver, ILockableView
	{
		/// <summary>
		/// These names become page Text, which is also the key FindPage matches when restoring the
		/// last selected tab.
		/// </summary>
		private const string LayersTabName = "Layers";
		private const string ComputersTabName = "Computers";
		private const string PackageSettingsTabName = "Package Settings";
		private const string PackagesTabName = "Packages";

		private IContainer components;
		private RadPageView pageViewMain;

		/// <summary>
		/// The public constructor chains here, so the designer controls and the Load hook exist
		/// before Value is set.
		/// </summary>
		private CollectionView()
		{
			InitializeComponent();
			Load += OnLoad;
		}

		public CollectionView(Collection collection)
			: this()
		{
			// The flag stays set until the finally in OnLoad runs, so it covers the whole tab
			// build, including a failed one.
			AMMenuController.Controller.IsLoading = true;
			Value = collection;
			AMMenuController.Controller.VersionObservable.RegisterObserver(this);
		}

		#region ILockableView Members

		public void ReleaseLockOnDispose()
		{
			AMMenuController.DataController.RemoveLock(Value);
		}

		#endregion

		/// <summary>
		/// This is an async void event handler, so nothing awaits it; SetupPageView catches its own
		/// failures and shows them as a label.
		/// </summary>
		private async void OnLoad(object sender, EventArgs eventArgs)
		{
			try
			{
				await SetupPageView();
			}
			finally
			{
				AMMenuController.Controller.IsLoading = false;
			}
		}

		private async Task SetupPageView()
		{
			try
			{
				// Setup mode plus detached handlers keep the removal and re-adding of pages from
				// raising save prompts or overwriting the remembered tab.
				BeginSetup();
				pageViewMain.SelectedPageChanging -= PageViewMainSelectedPageChanging;
				pageViewMain.SelectedPageChanged -= PageViewMainSelectedPageChanged;
				pageViewMain.MouseWheel -= PageViewMainMouseWheel;

				if (pageViewMain.Pages.Any())
				{
					// Iterates over a ToList snapshot because removing from Pages while
					// enumerating it directly would change the collection under the loop.
					foreach (var page in pageViewMain.Pages.Where(page => !page.IsDisposed).ToList())
					{
						pageViewMain.Pages.Remove(page);
						page.Dispose();
					}
				}

				// Add layers overview tab
				AddPage(LayersTabName, AMControlsFactory.CreateCollectionLayersView(Value), Resources.layers_16x16, false);

				// Add packages overview tab
				AddPage(PackagesTabName, AMControlsFactory.CreateCollectionPackagesView(Value), Resources.package_16x16, false);

				// Add computers overview tab
				var computerList = await Task.Run(() => UIDataController.Controller.Environment.GetComputers(Value.Id));
				// The computer list is fetched on the thread pool; the await resumes on the UI
				// thread before the page is added.
				AddPage(ComputersTabName, AMControlsFactory.CreateCollectionComputersView(computerList, Value), Resources.computers_16x16, false);

				// Add the plugins
				var combinedVariablesWithConfigurationCategory = new List<IVariable>();

				// Based on the type of collection, show corresponding plugins
				var pluginsForCollection = Value.EventMapId == AM.Data.WellKnown.WellKnown.EventMaps.GoldenImageEventMap.Id
					? UIDataController.Controller.Environment.Plugins.Where(p => p.Id != AM.Data.WellKnown.WellKnown.Plugins.SccmConnector.Id).ToList()
					: UIDataController.Controller.Environment.Plugins.Where(p => p.Id != AM.Data.WellKnown.WellKnown.Plugins.Hypervisor.Id &&
					                                                             p.Id != AM.Data.WellKnown.WellKnown.Plugins.Imaging.Id &&
					                                                             p.Id != AM.Data.WellKnown.WellKnown.Plugins.SccmConnector.Id).ToList();

				// For the golden image event map only SccmConnector is excluded; for any other map
				// Hypervisor and Imaging are excluded too.
				foreach (var plugin in pluginsForCollection)
				{
					// A plugin gets a tab only if some event in the collection's event map lists
					// its id. If no map matches EventMapId, First throws and the outer catch shows
					// the error label.
					if (UIDataController.Controller.Environment.EventMap.First(map => map.Id == Value.EventMapId)
						.Events.Aggregate(false, (current, eventM) => current || eventM.Value.Plugins.Any(id => id == plugin.Id)))
					{
						// plugin is for for this collection, so we will
						// add the variables to the grouping
						var variablesWithConfigurationCategory = await Task.Run(() => UIDataController.Controller.Environment.GetVariables(Value.Id, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty)
							.Where(var => var.ParentId == plugin.Id
							              && UIDataController.Controller.Environment.GetVariable(var.Id, var.ParentId).OverrideRules.Contains(Scope.Collection))
							.ToList());
						// Kept variables have this plugin as parent and allow Collection-scope
						// overrides; only those with a category feed the grouped tabs.
						var configurationVariables = variablesWithConfigurationCategory.Where(variable => variable.ConfigurationCategory != null).ToList();

						if (configurationVariables.Count > 0)
						{
							combinedVariablesWithConfigurationCategory.AddRange(configurationVariables);
						}

						var setBold = IsPluginEnabled(plugin);

						#region Add the plugin tabs
						// The icon is optional: if icon.png is absent from the plugin folder, the
						// tab has no image.
						var iconPath = System.IO.Path.Combine(plugin.Path, "icon.png");
						Image pluginIcon = null;
						if (System.IO.File.Exists(iconPath))
						{
							pluginIcon = Image.FromFile(iconPath);
						}
						var additionalSettingsView = await AMControlsFactory.CreatePluginCollectionSettingsView(plugin, Value);
						AddPage(plugin.Name, additionalSettingsView, pluginIcon, setBold);
						#endregion
					}
				}

				// Add package settings overview tab
				AddPage(PackageSettingsTabName, AMControlsFactory.CreateCollectionPackagesSettingsView(Value), Resources.psckage_settings_16x16, false);

				// Grouping spans all plugins. If two plugins each have a variable in category X,
				// one tab named X holds both variables.
				var variableGroups = combinedVariablesWithConfigurationCategory.GroupBy(var => var.ConfigurationCategory);

				foreach (var variableGroup in variableGroups)
				{
					var pageName = variableGroup.Key.ToString();

					var additionalSettingsView = AMControlsFactory.CreateGroupedPluginCollectionSettingsView(variableGroup, Value);

					AddPage(pageName, additionalSettingsView, null, false);
				}

				// _activeControl is static, so the tab remembered here is the one last chosen in
				// any CollectionView instance. When nothing is remembered, the default selection
				// stays.
				try
				{
					var page = FindPage(_activeControl);
					if (page != null && !pageViewMain.IsDisposed)
					{
						pageViewMain.SelectedPage = page;
					}
				}
				catch (ArgumentException)
				{
					// if we fail applying the new setting, it just wont be set, this is not a showstopper.
				}

				// Handlers are re-attached only on success; after the catch the page view stays
				// without them.
				pageViewMain.SelectedPageChanging += PageViewMainSelectedPageChanging;
				pageViewMain.SelectedPageChanged += PageViewMainSelectedPageChanged;
				pageViewMain.MouseWheel += PageViewMainMouseWheel;
			}
			catch (Exception)
			{
				// On any failure the whole content, including pageViewMain, is replaced by a
				// full-size message label.
				var errorMessage = String.Format("An error occured, please reload the collection view.");

				Controls.Clear();
				Controls.Add(new RadLabel()
				{
					Dock = DockStyle.Fill,
					Padding = new Padding(20),
					Text = errorMessage,
					AutoSize = false
				});
			}
			finally
			{
				// Setup mode always ends here, even after an error.
				EndSetup();
			}
		}

		private bool IsPluginEnabled(Plugin plugin)
		{
			var enableVariable = UIDataController.Controller.Environment
				.GetVariable(new Guid("00000000-0000-0000-0000-000000000001"), plugin.Id, Scope.Collection, Value.Id);

			// A missing enable variable counts as enabled; otherwise its Value is cast to bool.
			return enableVariable == null || (bool)enableVariable.Value;
		}

		private void AddPage(string text, ICustomControl control, Image image, bool setBold)
		{
			Image iconImage = null;
			if (image != null)
			{
				// The 16x16 scaled copy is the image that DisposeControls later disposes.
				iconImage = new Bitmap(image, new Size(16, 16));
			}
			var pageViewPage = new RadPageViewPage
			                   	{
			                   		Text = text,
			                   		Image = iconImage,
			                   		Tag = control
			                   	};
			// Child edits bubble up through ControlChanged; DisposeControls removes this
			// subscription.
			control.Changed += ControlChanged;
			// Every ICustomControl passed in must also be a Control, or this cast throws.
			pageViewPage.Controls.Add((Control)control);
			pageViewMain.Pages.Add(pageViewPage);

			SetPluginNameTabFontStyle(pageViewPage, setBold);
		}

		private RadPageViewPage FindPage(string pageName)
		{
			// Returns null when no tab has been remembered yet.
			if (_activeControl != null)
			{
				return pageViewMain.Pages.Where(page => !page.IsDisposed).FirstOrDefault(page => page.Text == pageName);
			}
			return null;
		}

		private void PageViewMainSelectedPageChanging(object sender, RadPageViewCancelEventArgs e)
		{
			// Leaving a page after setup asks to save it. Cancel vetoes the switch; any other
			// answer clears IsChanged.
			if (pageViewMain.SelectedPage != null && !_isSetup)
			{
				var answer = AMSaveUtility.Utility.AskSaveOrCancel(pageViewMain.SelectedPage);
				if (answer != DialogResult.Cancel)
				{
					IsChanged = false;
				}
				else
				{
					e.Cancel = true;
				}
			}
		}

		private void PageViewMainSelectedPageChanged(object sender, EventArgs e)
		{
			if (pageViewMain.SelectedPage != null && !_isSetup)
			{
				// The tab is remembered by its text so the next rebuild can reselect it.
				_activeControl = pageViewMain.SelectedPage.Text;
				AMActionMenuController.Controller.Selected(this);
			}
		}

		private void PageViewMainMouseWheel(object sender, MouseEventArgs e)
		{
			// A positive delta (wheel up) scrolls the tab strip left; zero or negative scrolls
			// right.
			if (e.Delta > 0)
			{
				((RadPageViewStripElement)pageViewMain.ViewElement).ItemContainer.ButtonsPanel.ScrollLeftButton.PerformClick();
			}
			else
			{
				((RadPageViewStripElement)pageViewMain.ViewElement).ItemContainer.ButtonsPanel.ScrollRightButton.PerformClick();
			}
		}

		#region ICustomControl Members

		private void ControlChanged(object sender, EventArgs e)
		{
			OnChanged(e);
		}

		public event EventHandler Changed;

		private void OnChanged(EventArgs e)
		{
			// Change events raised during setup reset IsChanged to false instead of setting it.
			IsChanged = !_isSetup;
			if (Changed != null && !_isSetup)
			{
				Changed(this, e);
			}
		}

		public bool IsChanged { get; set; }

		public void BeginSetup()
		{
			_isSetup = true;
		}

		public void EndSetup()
		{
			_isSetup = false;
		}

		public void Save()
		{
			try
			{
				// Only the selected page is saved. Plugin tab styles are then refreshed because
				// the enable variable may have changed, and the broadcast runs without being
				// awaited.
				AMSaveUtility.Utility.SaveChanges(pageViewMain.SelectedPage);
				IsChanged = false;
				ChangePluginTabsStyle();

				var broadcaster = new SynchronizationBroadcaster();
				Task.Run(() => broadcaster.BroadcastGeneralUpdate());
			}
			catch (Exception exception)
			{
				// If SaveChanges throws, the reset of IsChanged is skipped, so the view still
				// counts as changed.
				RadMessageBox.Show(exception.Message, "Save failed", MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}

		private void ChangePluginTabsStyle()
		{
			// Configuration-category tabs hold the same view with no plugin of their own; they are
			// left out.
			var pluginTabs = pageViewMain.Pages.Where(p => p.Tag is PluginCollectionSettingsView view && UIDataController.Controller.Environment.Plugins.Any(plugin => plugin.Id == view.PluginId));
			foreach (RadPageViewPage ptab in pluginTabs)
			{
				var pluginView = (PluginCollectionSettingsView)ptab.Tag;
				// The filter above guarantees a matching plugin, so this lookup finds one.
				var plugin = UIDataController.Controller.Environment.Plugins.FirstOrDefault(p => p.Id == pluginView.PluginId);
				SetPluginNameTabFontStyle(ptab, IsPluginEnabled(plugin));
			}
		}

		private void SetPluginNameTabFontStyle(RadPageViewPage page, bool boldText)
		{
			// The bold or regular font is derived from the page's font and set on the tab item,
			// which is what the strip displays.
			page.Item.Font = new Font(page.Font, boldText ? FontStyle.Bold : FontStyle.Regular);
		}

		public void Revert()
		{
			AMSaveUtility.Utility.RevertChanges(pageViewMain.SelectedPage);
			IsChanged = false;
		}

		private void AskSave()
		{
			AMSaveUtility.Utility.AskSave(this);
		}
		#endregion

		public Collection Value { get; private set; }
		private bool _isSetup;
		private static string _activeControl;

		public async Task RefreshControls()
		{
			// Computers are re-fetched synchronously on the caller's thread; plugin views are
			// updated one after another, each awaited.
			foreach (RadPageViewPage page in pageViewMain.Pages)
			{
				foreach (var computersView in page.Controls.OfType<CollectionComputersView>())
				{
					computersView.Value = UIDataController.Controller.Environment.GetComputers(Value.Id);
				}
				foreach (var layersView in page.Controls.OfType<CollectionLayersView>())
				{
					layersView.Value = Value;
				}
				foreach (var dynamicView in page.Controls.OfType<PluginCollectionSettingsView>())
				{
					await dynamicView.SetValue(Value);
				}
			}
		}

		public IList<AMMenuCommandView> CommandViews()
		{
			// These delegates let the menu command views prompt for saving and refresh this view's
			// tabs.
			AskSave askSave = AskSave;
			Refresh refresh = RefreshControls;
			return CommandViewStorage.GetCommandViews(AMMenuController.Controller.CurrentMenuItem, askSave, refresh);
		}

		public void Notify()
		{
			// Called as a version observer, it only asks the menu controller to refresh its
			// metadata.
			AMMenuController.Controller.RefreshMetaData();
		}

		void IDisposable.Dispose()
		{
			Dispose(true);
			// Suppressing finalization stops the finalizer from running Dispose(false) again
			// later.
			GC.SuppressFinalize(this);
		}

		~CollectionView()
		{
			// The finalizer path still unregisters the observer and releases the lock, but skips
			// disposing controls.
			Dispose(false);
		}

		private bool _disposed;

		/// <summary>
		/// Disposes off all controls within this instance
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The guard makes a second Dispose a no-op. It unregisters the observer and releases the
			// lock exactly once; the controls are disposed only when disposing is true.
			if (!_disposed)
			{
				AMMenuController.Controller.VersionObservable.UnregisterObserver(this);
				ReleaseLockOnDispose();
				if (disposing)
				{
					DisposeControls();
				}

				if (disposing && components != null)
				{
					components.Dispose();
				}
				base.Dispose(disposing);
			}
			_disposed = true;
		}

		/// <summary>
		/// Disposes off all controls within this instance
		/// </summary>
		public void DisposeControls()
		{
			// Every context menu item must be an AMMenuItem, or the Cast throws.
			if (ContextMenuStrip != null)
			{
				foreach (var item in ContextMenuStrip.Items.Cast<AMMenuItem>().ToList())
				{
					item.Dispose();
				}
				ContextMenuStrip.Items.Clear();
				ContextMenuStrip.Dispose();
			}

			if (pageViewMain != null)
			{
				pageViewMain.SelectedPageChanging -= PageViewMainSelectedPageChanging;
				pageViewMain.SelectedPageChanged -= PageViewMainSelectedPageChanged;
				pageViewMain.MouseWheel -= PageViewMainMouseWheel;

				foreach (var page in pageViewMain.Pages)
				{
					// Each image is detached from its page before disposal, so the page never
					// holds a disposed image.
					var pageImage = page.Image;
					page.Image = null;
					if (pageImage != null)
					{
						pageImage.Dispose();
					}
					foreach (var control in page.Controls.OfType<ICustomControl>())
					{
						control.Changed -= ControlChanged;
						page.Controls.Remove((Control)control);
						((Control)control).Dispose();
					}
				}

				// Pages are disposed in a second pass, after their images and child views are
				// gone.
				foreach (var page in pageViewMain.Pages)
				{
					page.Dispose();
				}
				pageViewMain.Dispose();
			}
		}

		#region Component Designer generated code

		/// <summary>
		/// Scroll strip buttons provide the ScrollLeftButton and ScrollRightButton that
		/// PageViewMainMouseWheel clicks.
		/// </summary>
		private void InitializeComponent()
		{
			this.pageViewMain = new Telerik.WinControls.UI.RadPageView();
			((System.ComponentModel.ISupportInitialize)(this.pageViewMain)).BeginInit();
			this.SuspendLayout();
			// 
			// pageViewMain
			// 
			this.pageViewMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pageViewMain.Location = new System.Drawing.Point(0, 0);
			this.pageViewMain.Name = "pageViewMain";
			this.pageViewMain.Size = new System.Drawing.Size(676, 588);
			this.pageViewMain.TabIndex = 5;
			this.pageViewMain.Text = "radPageView1";
			((Telerik.WinControls.UI.RadPageViewStripElement)(this.pageViewMain.GetChildAt(0))).StripButtons = Telerik.WinControls.UI.StripViewButtons.Scroll;
			// 
			// CollectionView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Controls.Add(this.pageViewMain);
			this.Name = "CollectionView";
			this.Size = new System.Drawing.Size(676, 588);
			this.Controls.SetChildIndex(this.pageViewMain, 0);
			((System.ComponentModel.ISupportInitialize)(this.pageViewMain)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
