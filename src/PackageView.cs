/*
 * Shows one package in a tabbed page view with a fixed package tab and one tab per plugin not
 * listed in ExclusionSettings. Each tab's content is built the first time the tab is selected. On
 * Load, SetupPageView reads icons and plugin private variables on thread-pool tasks and builds the
 * tabs on the UI thread. While it runs, isSetup suppresses change notifications, save prompts and
 * content loading. Child views report edits through ControlChanged into Changed, and switching
 * tabs goes through AskSaveOrCancel, which can cancel the switch. Save and Revert act on the
 * selected tab only, and disposal unhooks handlers and releases the package lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.AMContextMenus;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Controls.Utilities;
using BraviDor.UI.Data;
using BraviDor.UI.Entities;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using AMMenuItem = BraviDor.UI.Controls.AMContextMenus.AMMenuItem;

namespace BraviDor.UI.Controls
{
	/// <summary>
	/// The lock taken on the package is released through ReleaseLockOnDispose, both on explicit
	/// disposal and from the finalizer.
	/// </summary>
	public class PackageView : UserControl, ICustomControl, AMContextMenus.IAMMenuCommandViewsProvider, IDisposable, AMControllers.AMControllerInterfaces.ILockableView
	{
		public Package Value
		{
			get { return _package; }
			private set { _package = value; }
		}
		/// <summary>
		/// Every tab icon passed to AddPage is copied into a new bitmap of this size.
		/// </summary>
		private readonly Size iconSize = new Size(16, 16);
		private Package _package;
		/// <summary>
		/// True between BeginSetup and EndSetup. While set, OnChanged raises nothing, tab switches
		/// skip the save prompt, and PageViewMainSelectedPageChanged loads no content.
		/// </summary>
		private bool isSetup;
		/// <summary>
		/// Used as the Tag of the package tab; ShowPageContent recognises that tab by comparing the
		/// tag's ToString() with this value.
		/// </summary>
		private const string TabPackagesTag = "CustomTab";
		/// <summary>
		/// Static, so it is shared by every PackageView. A newly loaded view reselects the tab
		/// whose text matches the last tab chosen in any instance.
		/// </summary>
		private static string activeControl;
		// https://msdn.microsoft.com/en-us/library/system.idisposable(v=vs.110).aspx
		private bool disposed;
		private IContainer components;
		private RadPageView pageViewMain;
		private RadLabel labelLoading;

		private delegate void ShowPage(object content);

		public PackageView()
		{
			// Reset in OnLoad's finally block once SetupPageView completes or throws.
			AMMenuController.Controller.IsLoading = true;

			InitializeComponent();
		}

		public PackageView(Package package) : this()
		{
			_package = package;
			// Both labelLoading and pageViewMain dock Fill, so bringing the label to the front
			// lets it cover the pages while SetupPageView runs.
			labelLoading.Visible = false;
			labelLoading.BringToFront();
			Load += OnLoad;
		}

		/// <summary>
		/// Because this handler is async void, an exception from SetupPageView is rethrown on the
		/// UI context, but only after the finally block has cleared IsLoading.
		/// </summary>
		private async void OnLoad(object sender, EventArgs eventArgs)
		{
			// ReSharper disable once ExceptionNotDocumented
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
			BeginSetup();
			labelLoading.Visible = true;
			// The changing handler is removed before pages are cleared and re-added, so the
			// rebuild cannot raise a save prompt. Handlers on existing children are detached
			// before those children are disposed.
			pageViewMain.SelectedPageChanging -= PageViewSelectedPageChanging;
			DetachEventsFromPages();
			DisposeMethodsClass.DisposeCollectionOfControls(pageViewMain.Controls);
			// The package icon is read on the thread pool; a null icon falls back to the bundled
			// package resource.
			AddPage("Package", TabPackagesTag, await Task.Run(() =>
			{
				Image image = _package.GetIcon();
				if(image == null)
					image = Resources.package_16x16;
				return image;
			}), false);

			List<IVariable> combinedVariablesWithConfigurationCategory = new List<IVariable>();

			foreach(Plugin plugin in UIDataController.Controller.Environment.Plugins)
			{
				// The lambdas below use this local copy rather than the loop variable.
				Plugin pluginLocalCopy = plugin;
				bool boldPageForPlugin = false;
				await Task.Run(() =>
				{
					UIDataController.Controller.Manager.ReadPrivateVariables(pluginLocalCopy.Id); // no call-back since read in mass happens in ManagePackageController
					boldPageForPlugin = ShouldBoldPageForPlugin(pluginLocalCopy);
				});
				// Private variables are read and the bold flag is computed for every plugin, but a
				// page is added only for plugins not in the exclusion list.
				if(ExclusionSettings.PluginsExcludedFromPackageView.All(p => p != plugin.Id))
					AddPage(plugin.Name, plugin, await Task.Run(() => pluginLocalCopy.GetIcon()), boldPageForPlugin);
			}

			foreach(IGrouping<ConfigurationCategory, IVariable> categoryGroup in combinedVariablesWithConfigurationCategory.GroupBy(var => var.ConfigurationCategory))
			{
				string pageName = categoryGroup.Key.ToString();
				PluginPackageSettingsView pluginPackageSettingsView = AMControlsFactory.CreateGroupedPluginPackageSettingsView(categoryGroup, _package);
				AddPage(pageName, pluginPackageSettingsView, null, false);
			}

			try
			{
				// Restores the tab whose text matches activeControl. Otherwise it uses Pages[0],
				// which is always the package tab because that tab is added first.
				RadPageViewPage SelectedPage = pageViewMain.Pages.FirstOrDefault(page => page.Text == activeControl);
				pageViewMain.SelectedPage = SelectedPage ?? pageViewMain.Pages[0];
				// Called directly because PageViewMainSelectedPageChanged ignores selection
				// changes while isSetup is true.
				ShowPageContent(pageViewMain.SelectedPage.Tag);
			}
			catch(ArgumentException)
			{
				// do nothing
			}

			// These handlers are attached only after the initial selection, so that selection
			// neither prompts nor loads content a second time.
			pageViewMain.SelectedPageChanging += PageViewSelectedPageChanging;

			pageViewMain.SelectedPageChanged += PageViewMainSelectedPageChanged;

			pageViewMain.MouseWheel += PageViewMainMouseWheel;

			labelLoading.Visible = false;
			EndSetup();
		}

		/// <summary>
		/// Returns true only when both conditions below hold. Example: a plugin whose
		/// ActionsEnabled private variable is true, with no inheritance variable found, is bold. A
		/// plugin without ActionsEnabled and without an uncategorised global variable overridable
		/// at Package scope is not.
		/// </summary>
		private bool ShouldBoldPageForPlugin(Plugin plugin)
		{
			// If no variable exists for this fixed id at Package scope, it is treated as true on
			// the inheritance line below.
			IVariable pluginInheritanceVariable = UIDataController.Controller.Environment.GetVariable(new Guid("00000000-0000-0000-0000-000000000002"), plugin.Id, Scope.Package, _package.Id);
			// True unless the plugin has a bool private variable named ActionsEnabled whose value
			// is true.
			bool noLocalActionsSettingExists = !plugin.PrivateVariables.Any(var => var.Name == "ActionsEnabled" && var.Type == typeof(bool) && (bool)var.Value);
			bool noGlobalValueDefinedforActionsEnabledOrIfItIsDefinedLocalValueIsOverwrittenbyGlobal;
			if(noLocalActionsSettingExists)
			{
				var globalVariables = UIDataController.Controller.Environment.GetGlobalVariables(plugin.Id).Where(var=>var.ConfigurationCategory == null);
				noGlobalValueDefinedforActionsEnabledOrIfItIsDefinedLocalValueIsOverwrittenbyGlobal = globalVariables.Any(var => var.OverrideRules.Contains(Scope.Package));
			}
			else
			{
				noGlobalValueDefinedforActionsEnabledOrIfItIsDefinedLocalValueIsOverwrittenbyGlobal = true;
			}
			// A missing variable counts as overridden; otherwise its bool value decides.
			bool inheritanceIsOverriden = pluginInheritanceVariable == null || (bool)pluginInheritanceVariable.Value;
			return noGlobalValueDefinedforActionsEnabledOrIfItIsDefinedLocalValueIsOverwrittenbyGlobal && inheritanceIsOverriden;
		}

		/// <summary>
		/// Content is added only while the selected page holds nothing but its hidden loading
		/// label, so each tab is built once. The tag's type picks the builder: Plugin, then
		/// PluginPackageSettingsView, then the package tag string.
		/// </summary>
		private async void ShowPageContent(object content)
		{
			if(pageViewMain.SelectedPage != null)
			{
				if(pageViewMain.SelectedPage.Controls.Count <= 1)
				{
					Plugin plugin = content as Plugin;
					PluginPackageSettingsView pluginPackageSettingsView = content as PluginPackageSettingsView;
					if(plugin != null)
					{
						// ReSharper disable once PossibleNullReferenceException
						pageViewMain.SelectedPage.Controls.Add(await CreatePluginView(plugin));
					}
					else if(pluginPackageSettingsView != null)
					{
						pageViewMain.SelectedPage.Controls.Add(CreateCategoryView(pluginPackageSettingsView));
					}
					else if(content.ToString() == TabPackagesTag)
					{
						pageViewMain.SelectedPage.Controls.Add(CreatePackageView());
					}
				}
			}
		}

		/// <summary>
		/// The label is made visible and DoEvents lets it paint before content is built.
		/// ShowPageContent is async void, so control comes back here at its first incomplete await,
		/// and the label is then hidden.
		/// </summary>
		private void ShowPageContentAsync(object content)
		{
			if(pageViewMain.SelectedPage != null)
			{
				if(pageViewMain.SelectedPage.Controls.Count <= 1)
				{
					SetPageLoadingLabelVisible(true);
				}
			}

			Application.DoEvents();
			ShowPageContent(content);

			SetPageLoadingLabelVisible(false);
		}

		/// <summary>
		/// Each page gets a hidden docked label named LoadingLabel. It is the single control the
		/// Count &lt;= 1 checks allow, and SetPageLoadingLabelVisible finds it by that name.
		/// </summary>
		private void AddPage(string text, object tag, Image image, bool setBold)
		{
			Image scaledImage = null;
			if(image != null)
				scaledImage = new Bitmap(image, iconSize);
			RadPageViewPage packagePage = new RadPageViewPage { Text = text, Image = scaledImage, Tag = tag };
			pageViewMain.Pages.Add(packagePage);
			packagePage.Controls.Add(new RadLabel{ Text = "Loading...", Name = "LoadingLabel", Visible = false, AutoSize = false, Dock = DockStyle.Fill, Padding = new Padding(10) });
			SetPluginNameTabFontStyle(packagePage, setBold);
		}

		private IEnumerable<IVariable> GetPluginVariables(Plugin plugin)
		{
			// Keeps package-level variables whose parent is this plugin and whose definition,
			// looked up by id and parent, may be overridden at Package scope. The result is
			// materialised into a list.
			return UIDataController.Controller.Environment.GetVariables(Guid.Empty, Guid.Empty, _package.Id, Guid.Empty, Guid.Empty).Where(var => var.ParentId == plugin.Id && UIDataController.Controller.Environment.GetVariable(var.Id, var.ParentId).OverrideRules.Contains(Scope.Package)).ToList();
		}

		/// <summary>
		/// Builds two sub-tabs, Settings and Properties, whose views both report edits through
		/// ControlChanged.
		/// </summary>
		private Control CreatePackageView()
		{
			RadPageView packageTabControl = new RadPageView { Dock = DockStyle.Fill};
			((RadPageViewStripElement)packageTabControl.GetChildAt(0)).StripButtons = StripViewButtons.All;
			RadPageViewPage packageSettingsPage = new RadPageViewPage("Settings");
			var customPackageSettingsView = AMControlsFactory.CreateCustomPackageSettingsView(_package);
			customPackageSettingsView.Changed += ControlChanged;
			packageSettingsPage.Controls.Add(customPackageSettingsView);
			packageTabControl.Pages.Add(packageSettingsPage);

			RadPageViewPage packagePropertyTab = new RadPageViewPage("Properties");
			var customPackagePropertyView = AMControlsFactory.CreateCustomPackagePropertyView(_package);
			customPackagePropertyView.Changed += ControlChanged;
			packagePropertyTab.Controls.Add(customPackagePropertyView);
			packageTabControl.Pages.Add(packagePropertyTab);
			return packageTabControl;
		}

		/// <summary>
		/// The Actions tab is added only when the plugin's ActionsEnabled private variable is true.
		/// The Settings tab is added only when the plugin has an uncategorised variable overridable
		/// at Package scope. The name subPageView is what pageViewMain_SelectedPageChanged searches
		/// for.
		/// </summary>
		private async Task<Control> CreatePluginView(Plugin plugin)
		{
			RadPageView subPageView = new RadPageView { Dock = DockStyle.Fill, Name = "subPageView" };
			((RadPageViewStripElement)subPageView.GetChildAt(0)).StripButtons = StripViewButtons.All;
			bool pluginPrivateVariableValueForActionsEnabled = false;
			await Task.Run(() =>
			{
				UIDataController.Controller.Manager.ReadPrivateVariables(plugin.Id); // no call-back since read in mass happens in ManagePackageController
				pluginPrivateVariableValueForActionsEnabled = plugin.PrivateVariables.Any(var => var.Name == "ActionsEnabled" && var.Type == typeof(bool) && (bool)var.Value);
			});

			if(pluginPrivateVariableValueForActionsEnabled)
			{
				PluginPackageActionsView pluginPackageViewActions = new PluginPackageActionsView(plugin, _package){Dock = DockStyle.Fill};
				// DoEvents processes queued window messages between the construction steps, so the
				// UI repaints and other handlers may run here.
				Application.DoEvents();
				pluginPackageViewActions.Changed += ControlChanged;
				pluginPackageViewActions.SavedOrReverted += PluginPackageActionsViewOnSavedOrReverted;
				RadPageViewPage pluginActionsPage = new RadPageViewPage("Actions");
				Application.DoEvents();
				pluginActionsPage.Controls.Add(pluginPackageViewActions);
				subPageView.Pages.Add(pluginActionsPage);
			}

			bool pluginHasVariables = await Task.Run(() => GetPluginVariables(plugin).Any(variable => variable.ConfigurationCategory == null));
			
			if(pluginHasVariables)
			{
				RadPageViewPage pluginPackageSettingsViewPage = new RadPageViewPage("Settings");
				PluginPackageSettingsView pluginPackageSettingsView =
					AMControlsFactory.CreatePluginPackageSettingsView(plugin, _package);
				Application.DoEvents();
				pluginPackageSettingsView.Dock = DockStyle.Fill;
				pluginPackageSettingsView.Changed += ControlChanged;
				pluginPackageSettingsViewPage.Controls.Add(pluginPackageSettingsView);
				subPageView.Pages.Add(pluginPackageSettingsViewPage);
			}

			// Pages[1] exists only when both Actions and Settings were added. With both, Settings
			// is selected if it was the last sub-tab chosen; with only one tab, the selection
			// stays on Pages[0].
			if(AMMenuController.PackageLastViewSettings)
			{
				if(subPageView.Pages.Count > 1)
				{
					if(subPageView.Pages[1].Text == "Settings")
						subPageView.SelectedPage = subPageView.Pages[1];
				}
			}

			// Sub-tab switches get the same save-or-cancel prompt as main tabs, and the chosen
			// sub-tab is recorded in PackageLastViewSettings.
			subPageView.SelectedPageChanging += PageViewSelectedPageChanging;
			subPageView.SelectedPageChanged += subPageView_SelectedPageChanged;
			Application.DoEvents();
			return subPageView;
		}

		/// <summary>
		/// Wraps an already created grouped settings view in a single Settings tab.
		/// </summary>
		private Control CreateCategoryView(PluginPackageSettingsView pluginPackageSettingsView)
		{
			RadPageView categoryPageView = new RadPageView { Dock = DockStyle.Fill };
			((RadPageViewStripElement)categoryPageView.GetChildAt(0)).StripButtons = StripViewButtons.All;
			RadPageViewPage pluginPackageSettingsViewPage = new RadPageViewPage("Settings");
			pluginPackageSettingsView.Dock = DockStyle.Fill;
			pluginPackageSettingsView.Changed += ControlChanged;
			pluginPackageSettingsViewPage.Controls.Add(pluginPackageSettingsView);
			categoryPageView.Pages.Add(pluginPackageSettingsViewPage);
			categoryPageView.SelectedPageChanging += PageViewSelectedPageChanging;
			return categoryPageView;
		}

		private void SetPageLoadingLabelVisible(bool visible)
		{
			if(pageViewMain.SelectedPage != null)
			{
				// ReSharper disable once PossibleNullReferenceException
				var found = pageViewMain.SelectedPage.Controls.Find("LoadingLabel", false);
				if(found.Any())
				{
					found[0].Visible = visible;
				}
			}
		}

		/// <summary>
		/// Passes the parent control to the save utility. CommandViews hands this method out as a
		/// delegate.
		/// </summary>
		private DialogResult AskSaveOrCancel()
		{
			return AMSaveUtility.Utility.AskSaveOrCancel(Parent);
		}

		#region ICustomControl Members

		public event EventHandler Changed;

		private void OnChanged(EventArgs e)
		{
			// IsChanged is set even when no one subscribes; during setup it is forced to false.
			IsChanged = !isSetup;
			if (Changed != null && !isSetup)
			{
				Changed(this, e);
			}
		}

		public bool IsChanged { get; set; }

		#endregion

		#region ISetupControl Members

		public void BeginSetup()
		{
			isSetup = true;
		}

		public void EndSetup()
		{
			isSetup = false;
		}

		#endregion

		#region ControlMenuItem Members

		public void Save()
		{
			// ReSharper disable once ExceptionNotDocumented
			try
			{
				// Saves only the selected page. Tab boldness is then recomputed because the save
				// can change the variables ShouldBoldPageForPlugin reads. The broadcast task is
				// not awaited, so its failures are not caught by this handler.
				AMSaveUtility.Utility.SaveChanges(pageViewMain.SelectedPage);
				IsChanged = false;
				ChangePluginTabsStyle();
				AMControllers.Synchronization.SynchronizationBroadcaster broadcaster = new AMControllers.Synchronization.SynchronizationBroadcaster();
				Task.Run(() => broadcaster.BroadcastGeneralUpdate());
			}
			catch(Exception exception)
			{
				RadMessageBox.Show(exception.Message, "Save failed", MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}

		private void ChangePluginTabsStyle()
		{
			foreach(var page in pageViewMain.Pages.Where(p=>p.Tag is Plugin))
			{
				var plugin = (Plugin) page.Tag;
				SetPluginNameTabFontStyle(page, ShouldBoldPageForPlugin(plugin));
			}
		}

		private void SetPluginNameTabFontStyle(RadPageViewPage page, bool boldText)
		{
			// A new font is derived from the page's font with only the style changed.
			page.Item.Font = new Font(page.Font, boldText ? FontStyle.Bold : FontStyle.Regular);
		}

		public void Revert()
		{
			// Reverts only the selected page and leaves tab font styles as they are.
			AMSaveUtility.Utility.RevertChanges(pageViewMain.SelectedPage);
			IsChanged = false;
		}

		#endregion

		private void WorkerPageLoadOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
		{
			// Invoke runs ShowPageContent on the UI thread with the worker's argument.
			Invoke(new ShowPage(ShowPageContent), doWorkEventArgs.Argument);
		}

		private void WorkerPageLoadOnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs runWorkerCompletedEventArgs)
		{
			// Hides the label, then unhooks and disposes the worker that raised this event.
			SetPageLoadingLabelVisible(false);
			BackgroundWorker workerPageLoad = sender as BackgroundWorker;
			if(workerPageLoad != null)
			{
				workerPageLoad.DoWork -= WorkerPageLoadOnDoWork;
				workerPageLoad.RunWorkerCompleted -= WorkerPageLoadOnRunWorkerCompleted;
				workerPageLoad.Dispose();
			}
		}

		/// <summary>
		/// The actions view saves or reverts its own changes, so this view no longer counts as
		/// changed.
		/// </summary>
		private void PluginPackageActionsViewOnSavedOrReverted(object sender, EventArgs eventArgs)
		{
			IsChanged = false;
		}

		private void ControlChanged(object sender, EventArgs e)
		{
			OnChanged(e);
		}

		/// <summary>
		/// Tablströmbrytare har blivit ändrad
		/// </summary>
		private void subPageView_SelectedPageChanged(object sender, EventArgs e)
		{
			RadPageView pageView = sender as RadPageView;
			if(pageView != null)
			{
				// The choice is stored on AMMenuController, which CreatePluginView and
				// pageViewMain_SelectedPageChanged read to reopen the same sub-tab.
				AMMenuController.PackageLastViewSettings = pageView.SelectedPage.Text == "Settings";
			}
		}

		/// <summary>
		/// Shared by the main page view and every sub page view. The prompt concerns the page being
		/// left. Choosing Cancel, or an exception while asking, cancels the switch; an exception
		/// also shows its message.
		/// </summary>
		private void PageViewSelectedPageChanging(object sender, RadPageViewCancelEventArgs e)
		{
			RadPageView pageView = sender as RadPageView;
			if(pageView != null)
			{
				if(!isSetup && !e.Cancel)
				{
					// reSharper disable once ExceptionNotDocumentedOptional
					try
					{
						if(AMSaveUtility.Utility.AskSaveOrCancel(pageView.SelectedPage) != DialogResult.Cancel)
							IsChanged = false;
						else
							e.Cancel = true;
					}
					catch (Exception exception)
					{
						e.Cancel = true;
						AMMessageBox.ShowErrorMessage(exception.Message);
					}
				}
			}
		}

		/// <summary>
		/// Records the tab text for later views and builds the tab's content if it has not been
		/// built yet.
		/// </summary>
		private void PageViewMainSelectedPageChanged(object sender, EventArgs e)
		{
			if(pageViewMain.SelectedPage != null)
			{
				if(!isSetup)
				{
					activeControl = pageViewMain.SelectedPage.Text;
					ShowPageContentAsync(pageViewMain.SelectedPage.Tag);
				}
			}
		}

		/// <summary>
		/// A positive Delta (wheel forward) scrolls the tab strip left; zero or negative scrolls it
		/// right.
		/// </summary>
		private void PageViewMainMouseWheel(object sender, MouseEventArgs e)
		{
			if(e.Delta > 0)
				((RadPageViewStripElement)pageViewMain.ViewElement).ItemContainer.ButtonsPanel.ScrollLeftButton.PerformClick();
			else
				((RadPageViewStripElement)pageViewMain.ViewElement).ItemContainer.ButtonsPanel.ScrollRightButton.PerformClick();
		}

		/// <summary>
		/// Attached in InitializeComponent, so unlike PageViewMainSelectedPageChanged it also runs
		/// during setup. When a plugin tab with two sub-tabs is shown again, it reapplies the last
		/// Actions or Settings choice.
		/// </summary>
		private void pageViewMain_SelectedPageChanged(object sender, EventArgs e)
		{
			RadPageViewPage activePage = (sender as RadPageView).SelectedPage;
			if (activePage == null)
				return;
			// ReSharper disable once PossibleNullReferenceException
			RadPageView activeSubPage = (RadPageView)activePage.Controls.Find("subPageView", false).FirstOrDefault();
			if(activeSubPage != null)
				if(activeSubPage.Pages.Count>1)
					activeSubPage.SelectedPage = AMMenuController.PackageLastViewSettings ? activeSubPage.Pages[1] : activeSubPage.Pages[0];
		}

		#region CommandViews

		public IList<AMMenuCommandView> CommandViews()
		{
			// Command views receive this delegate so they can ask for save or cancel before they
			// act.
			AMDelegates.AskSaveOrCancel askSaveOrCancelAction = AskSaveOrCancel;

			return CommandViewStorage.GetCommandViews(AMMenuController.Controller.CurrentMenuItem, new object[]{askSaveOrCancelAction});
		}

		#endregion

		#region IDisposable Members

		void IDisposable.Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this); //Call Dispose(true) and GC.SuppressFinalize(this) on the object that is holding the reference.
		}

		~PackageView()
		{
			Dispose(false); //Call Dispose(false) in the finalizer.
		}

		public void ReleaseLockOnDispose()
		{
			AMMenuController.DataController.RemoveLock(_package);
		}

		/// <summary>
		/// The disposed flag stops a second pass. On the disposing path DisposeControls releases
		/// the lock; on the finalizer path only the lock is released, and managed controls are left
		/// alone.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(!disposed)
			{
				// Managed controls are touched only when disposing is true; the finalizer path only
				// releases the package lock, which DisposeControls also does.
				if(disposing)
				{
					DisposeControls();
				}
				else
				{
					ReleaseLockOnDispose();
				}

				if(disposing)
				{
					if(components != null)
					{
						components.Dispose();
					}
				}
				base.Dispose(disposing);
			}
			disposed = true;
		}

		/// <summary>
		/// Event handlers are detached before pageViewMain is disposed. Context menu items are
		/// disposed one by one from a list copy before the menu itself.
		/// </summary>
		public void DisposeControls()
		{
			DetachEventsFromPages();

			ReleaseLockOnDispose();
			pageViewMain.Dispose();
			if(ContextMenuStrip != null)
			{
				foreach(var menuItem in ((ToolStrip)ContextMenuStrip).Items.Cast<AMMenuItem>().ToList())
				{
					menuItem.Dispose();
				}
				ContextMenuStrip.Dispose();
			}
		}

		/// <summary>
		/// Walks main pages, then each nested RadPageView, then its pages and their controls. Of
		/// the child views, only CustomPackageSettingsView is disposed here; the others are only
		/// unhooked.
		/// </summary>
		private void DetachEventsFromPages()
		{
			foreach(RadPageViewPage radPageViewPage in pageViewMain.Pages)
			{
				foreach(Control child in radPageViewPage.Controls)
				{
					RadPageView subPageView = child as RadPageView;
					if(subPageView != null)
					{
						subPageView.SelectedPageChanging -= PageViewSelectedPageChanging;

						foreach(RadPageViewPage subPage in subPageView.Pages)
						{
							foreach(Control subPageControl in subPage.Controls)
							{
								CustomPackageSettingsView customPackageSettingsView = subPageControl as CustomPackageSettingsView;
								if(customPackageSettingsView != null)
								{
									customPackageSettingsView.Changed -= ControlChanged;
									customPackageSettingsView.Dispose();
								}

								PluginPackageSettingsView pluginPackageSettingsView = subPageControl as PluginPackageSettingsView;
								if(pluginPackageSettingsView != null)
								{
									pluginPackageSettingsView.Changed -= ControlChanged;
								}

								PluginPackageActionsView pluginPackageActionsView = subPageControl as PluginPackageActionsView;
								if(pluginPackageActionsView != null)
								{
									pluginPackageActionsView.Changed -= ControlChanged;
									pluginPackageActionsView.SavedOrReverted -= PluginPackageActionsViewOnSavedOrReverted;
								}
							}
						}
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// labelLoading is added after pageViewMain and both fill the control. The main strip shows
		/// only scroll buttons, while the sub page views use all strip buttons.
		/// </summary>
		private void InitializeComponent()
		{
			pageViewMain = new RadPageView();
			labelLoading = new RadLabel();
			((ISupportInitialize)pageViewMain).BeginInit();
			((ISupportInitialize)labelLoading).BeginInit();
			SuspendLayout();
			// 
			// pageViewMain
			// 
			pageViewMain.Dock = DockStyle.Fill;
			pageViewMain.Location = new Point(0, 0);
			pageViewMain.Name = "pageViewMain";
			pageViewMain.Size = new Size(676, 588);
			pageViewMain.TabIndex = 3;
			pageViewMain.Text = "radPageView1";
			pageViewMain.SelectedPageChanged += pageViewMain_SelectedPageChanged;
			((RadPageViewStripElement)pageViewMain.GetChildAt(0)).StripButtons = StripViewButtons.Scroll;
			((RadPageViewContentAreaElement)pageViewMain.GetChildAt(0).GetChildAt(1)).Padding = new Padding(0);
			// 
			// labelLoading
			// 
			labelLoading.AutoSize = false;
			labelLoading.Dock = DockStyle.Fill;
			labelLoading.Location = new Point(0, 0);
			labelLoading.Name = "labelLoading";
			labelLoading.Padding = new Padding(10);
			labelLoading.Size = new Size(676, 588);
			labelLoading.TabIndex = 4;
			labelLoading.Text = "Loading...";
			// 
			// PackageView
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			Controls.Add(pageViewMain);
			Controls.Add(labelLoading);
			Name = "PackageView";
			Size = new Size(676, 588);
			((ISupportInitialize)pageViewMain).EndInit();
			((ISupportInitialize)labelLoading).EndInit();
			ResumeLayout(false);
		}
	}
}
