/*
 * Runs a blueprint import deployment when the page loads and shows its progress in a read-only
 * grid, with one row per task or per computer. LoadData binds the shared BindingList to the grid,
 * adjusts its columns and starts DoDeploy. DoDeploy creates the shared CancellationTokenSource and
 * hands the page, the token and SetComputerStatus to a BluePrintDeployer. Every public update
 * method first re-invokes itself on the UI thread, then edits the list, and CellFormatting turns
 * status text into icons. Leaving or closing the page while busy asks for confirmation and cancels
 * the token.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Linq;

using BraviDor.Data.Entities;
using BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data.Blueprints;

using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views.Import
{
	public class BlueprintProgressPage : BaseBlueprintWizardPage
	{
		/// <summary>
		/// LoadData assumes the grid generates one column per public property, in declaration
		/// order: column 1 is Status, and columns 2 (ToolTip) and 3 (Tag) are hidden.
		/// </summary>
		private class GridViewDataSourceItem
		{
			/// <summary>
			/// CellFormatting matches the literal text "Loading", so a new task row shows the
			/// spinner icon only when this resource has exactly that text.
			/// </summary>
			public GridViewDataSourceItem(string text)
			{
				Task = text;
				Status = WizardMessages.BpImportBlueprintProgressPage_Loading;
			}
			/// <summary>
			/// Tag keeps the UiComputer so SetComputerStatus can find this row again by reference,
			/// and CellFormatting can read the current DeploymentStatus.
			/// </summary>
			public GridViewDataSourceItem(UiComputer computer)
			{
				Tag = computer;
				Task = string.Format("{0} {1}", WizardMessages.BpImportBlueprintProgressPage_ComputerInitialization, computer.Computer.Name);
				Status = computer.DeploymentStatus.ToString();
				ToolTip = Status;
			}

			public string Task { get; private set; }
			public string Status { get; set; }
			public string ToolTip { get; set; }
			public object Tag { get; set; }
		}

		/// <summary>
		/// The only list bound to the grid; every change to it runs on the UI thread, through the
		/// Invoke checks.
		/// </summary>
		private readonly BindingList<GridViewDataSourceItem> _dataSource;

		private IBlueprintImportCallbackHandler Callback { get { return (IBlueprintImportCallbackHandler)CallBackHandler; } }

		/// <summary>
		/// Null until DoDeploy runs, which is why ResolvePageBusiness checks it before cancelling.
		/// </summary>
		protected CancellationTokenSource CancellationTokenSource;

		private readonly IWizardView _wizardView;

		private IContainer components;
		private RadPanel mainPanel;
		private RadGridView GridViewProgress;
		private System.Windows.Forms.Timer refreshRateTimer;

		private BlueprintProgressPage()
		{
			InitializeComponent();
			GridViewProgress.EnableSorting = false;
			mainPanel.Dock = DockStyle.Fill;
			_dataSource = new BindingList<GridViewDataSourceItem>();
		}

		public BlueprintProgressPage(IWizardView wizardView, IBlueprintImportCallbackHandler callback)
			: this()
		{
			CallBackHandler = callback;
			_wizardView = wizardView;
		}

		/// <summary>
		/// async void and not awaited by LoadData: control returns to LoadData at the first await,
		/// and every exception is handled here because none can reach a caller.
		/// </summary>
		private async void DoDeploy()
		{
			CancellationTokenSource = new CancellationTokenSource();
			var deploymentTask = new BluePrintDeployer(this, Callback, SetComputerStatus, CancellationTokenSource.Token);
			_wizardView.ShowPreviousButton = false;
			ShowLoadingLabel(WizardMessages.BpImportBlueprintProgressPage_ShowLoadingLabel);
			_wizardView.EnableNavigation(false);

			try
			{
				// Set before the run starts, so a close during deployment asks the user first.
				CallBackHandler.ShowConfirmationOnClose = true;
				await deploymentTask.Start();
			}
			catch (OperationCanceledException)
			{
				CancellationTokenSource.Cancel();
			}
			catch (Exception ex)
			{
				Callback.ShowErrorPage(ex.Message);
			}
			finally
			{
				// Runs on success, cancellation and error alike.
				HideLoadingLabel();
			}
		}

		/// <summary>
		/// The column settings must come after DataSource is assigned, because the columns exist
		/// only once the grid is bound. Each call also starts a new deployment.
		/// </summary>
		public override void LoadData()
		{
			PageDescription = "";
			GridViewProgress.DataSource = _dataSource;
			// Fixes the status column at 85 pixels and centers it, so the icon that CellFormatting
			// draws stays centered.
			GridViewProgress.MasterTemplate.Columns[1].MaxWidth = 85;
			GridViewProgress.MasterTemplate.Columns[1].MinWidth = 85;
			GridViewProgress.MasterTemplate.Columns[1].Width = 85;
			GridViewProgress.MasterTemplate.Columns[1].TextAlignment = ContentAlignment.MiddleCenter;
			GridViewProgress.MasterTemplate.Columns[1].AllowResize = false;
			GridViewProgress.MasterTemplate.Columns[2].IsVisible = false;
			GridViewProgress.MasterTemplate.Columns[3].IsVisible = false;
			DoDeploy();
		}

		public override void OnPageLeaving()
		{
			ResolvePageBusiness();
		}

		public override void OnPageClosing()
		{
			ResolvePageBusiness();
		}

		/// <summary>
		/// Does nothing unless IsBusy. If the user confirms, the page stops being busy and the
		/// token is cancelled, which the deployer sees through its token.
		/// </summary>
		private void ResolvePageBusiness()
		{
			if (!IsBusy) return;
			if (AMMessageBox.ShowConfirmationMessage(WizardMessages.BpImportBlueprintProgressPage_ShowConfirmationMessage, MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				IsBusy = false;
				if (CancellationTokenSource != null)
					CancellationTokenSource.Cancel();
			}
			else
			{
				IsBusy = true;
			}
		}

		private delegate void GridViewProgressCellFormattingCallback(object sender, CellFormattingEventArgs e);

		/// <summary>
		/// Status cells of computer rows get an icon for their DeploymentStatus, with the text
		/// cleared and the status name as the tooltip. Any other cell is matched on its text: a
		/// task whose Status became "Completed" shows the finished icon. Grid cell elements are
		/// reused, so a cell with other non-empty text, such as "45% ", has a leftover image
		/// cleared.
		/// </summary>
		private void GridViewProgress_CellFormatting(object sender, CellFormattingEventArgs e)
		{
			if (InvokeRequired)
			{
				var callback = new GridViewProgressCellFormattingCallback(GridViewProgress_CellFormatting);
				Invoke(callback, sender, e);
				return;
			}
			if (e.CellElement.ColumnInfo.Index == 1)
			{
				var dataSourceItem = e.Row.DataBoundItem as GridViewDataSourceItem;
				if (dataSourceItem != null)
				{
					var uiComputer = dataSourceItem.Tag as UiComputer;
					if (uiComputer != null)
					{
						switch (uiComputer.DeploymentStatus)
						{
							case DeploymentStatus.Pending:
								e.CellElement.Image = Resources.clock_time_16;
								break;
							case DeploymentStatus.InProgress:
								e.CellElement.Image = Resources.loading_oval;
								break;
							case DeploymentStatus.Done:
								e.CellElement.Image = Resources.finished;
								break;
							case DeploymentStatus.Failed:
								e.CellElement.Image = Resources.failed;
								break;
							case DeploymentStatus.Cancel:
								e.CellElement.Image = Resources.cancel16;
								break;

						}
						e.CellElement.ImageAlignment = ContentAlignment.MiddleCenter;
						e.CellElement.ToolTipText = uiComputer.DeploymentStatus.ToString();
						e.CellElement.Text = "";
						return;
					}
				}
			}
			switch (e.CellElement.Text)
			{
				case "Loading":
					e.CellElement.Image = Resources.loading_oval;
					e.CellElement.ImageAlignment = ContentAlignment.MiddleCenter;
					e.CellElement.ToolTipText = e.CellElement.Text;
					e.CellElement.Text = "";
					return;
				case "Completed":

					e.CellElement.Image = Resources.finished;
					e.CellElement.ImageAlignment = ContentAlignment.MiddleCenter;
					e.CellElement.ToolTipText = e.CellElement.Text;
					e.CellElement.Text = "";
					return;
				case "Failed":
					e.CellElement.Image = Resources.failed;
					e.CellElement.ImageAlignment = ContentAlignment.MiddleCenter;
					e.CellElement.ToolTipText = e.CellElement.Text;
					e.CellElement.Text = "";
					return;
			}
			if (!string.IsNullOrEmpty(e.CellElement.Text))
				e.CellElement.Image = null;

		}

		/// <summary>
		/// Only answers for the column named in the resource; a row without a tooltip keeps the
		/// grid's default.
		/// </summary>
		private void GridViewProgress_ToolTipTextNeeded(object sender, Telerik.WinControls.ToolTipTextNeededEventArgs e)
		{
			var cell = sender as GridDataCellElement;
			if (cell != null && cell.ColumnInfo.Name == WizardMessages.BpImportBlueprintProgressPage_CellColumnInfo)
			{
				var source = (GridViewDataSourceItem)cell.RowInfo.DataBoundItem;
				if (source == null || source.ToolTip == null) return;
				// Reads the item rather than the hidden ToolTip column (index 2), so it shows the
				// current value even before the row is reset.
				e.ToolTipText = source.ToolTip;
			}
		}

	    private delegate void SetTaskPercentageCallback(int percentage);

		/// <summary>
		/// Updates the last row only. 0 is ignored, 100 becomes the completion text, and other
		/// values are padded to two digits: 7 gives "07% ". ResetItem is needed because the item
		/// raises no change events, so the grid would not redraw the row without it.
		/// </summary>
		public void SetTaskPercentage(int percentage)
		{
			if (InvokeRequired)
			{
				var callback = new SetTaskPercentageCallback(SetTaskPercentage);
				Invoke(callback, percentage);
				return;
			}
			if (_dataSource.Count <= 0) return;
			if (percentage == 0) return;
			var lastItem = _dataSource.LastOrDefault();
			if (lastItem == null) return;
			if (lastItem.Task == "")
				return;
			lastItem.Status = percentage == 100 ? WizardMessages.BpImportBlueprintProgressPage_StatusCompletion : string.Format("{0}% ", percentage.ToString("00"));
			_dataSource.ResetItem(_dataSource.IndexOf(lastItem));
		}

        private delegate void SetTooltipCallback(string text);

		/// <summary>
		/// No ResetItem here, because the tooltip handler reads the item each time it is shown.
		/// </summary>
		public void SetLastTaskTooltip(string text)
		{
			if (InvokeRequired)
			{
				var callback = new SetTooltipCallback(SetLastTaskTooltip);
				Invoke(callback, text);
				return;
			}

			if (_dataSource.Count <= 0) return;
			var lastItem = _dataSource.LastOrDefault();
			if (lastItem == null) return;
			if (lastItem.Task == "")
				return;
			lastItem.ToolTip = text;
		}

        private delegate void AddStatusCallback(string statusText);

		/// <summary>
		/// The new row becomes the last row, so later percentage and tooltip calls apply to it.
		/// </summary>
		public void AddStatus(string text)
		{
			if (InvokeRequired)
			{
				var callback = new AddStatusCallback(AddStatus);
				Invoke(callback, text);
				return;
			}

			var item = new GridViewDataSourceItem(text);
			_dataSource.Add(item);
		}

		/// <summary>
		/// The signature matches BluePrintDeployer.UpdateComputerStatus, so the method can be
		/// passed to the deployer and reused for Invoke. The first call for a computer adds a row,
		/// which becomes the last row; later calls refresh its status and tooltip.
		/// </summary>
		public void SetComputerStatus(UiComputer computer, string message)
		{
			if (InvokeRequired)
			{
				var callback = new BluePrintDeployer.UpdateComputerStatus(SetComputerStatus);
				Invoke(callback, computer, message);
				return;
			}

			// Matches by reference, so only the same UiComputer instance finds its row.
			var item = _dataSource.FirstOrDefault(item1 => item1.Tag == computer);
			if (item == null)
			{
				item = new GridViewDataSourceItem(computer) { ToolTip = message };
				_dataSource.Add(item);
			}
			else
			{
				item.Status = computer.DeploymentStatus.ToString();
				item.ToolTip = message;
				_dataSource.ResetItem(_dataSource.IndexOf(item));
			}

		}

		/// <summary>
		/// components owns the refresh timer, so disposing it also disposes the timer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// BeginInit and SuspendLayout hold back layout until every property is set. The cell
		/// formatting and tooltip handlers are attached here.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			mainPanel = new RadPanel();
			GridViewProgress = new RadGridView();
			refreshRateTimer = new System.Windows.Forms.Timer(components);
			((ISupportInitialize)mainPanel).BeginInit();
			mainPanel.SuspendLayout();
			((ISupportInitialize)GridViewProgress).BeginInit();
			((ISupportInitialize)GridViewProgress.MasterTemplate).BeginInit();
			SuspendLayout();
			// 
			// mainPanel
			// 
			mainPanel.Controls.Add(GridViewProgress);
			mainPanel.Dock = DockStyle.Fill;
			mainPanel.Location = new Point(0, 0);
			mainPanel.Name = "mainPanel";
			mainPanel.Padding = new Padding(2);
			mainPanel.Size = new Size(721, 420);
			mainPanel.TabIndex = 2;
			// 
			// GridViewProgress
			// 
			GridViewProgress.BackColor = Color.FromArgb(191, 219, 255);
			GridViewProgress.Dock = DockStyle.Fill;
			GridViewProgress.Location = new Point(2, 2);
			GridViewProgress.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
			GridViewProgress.MasterTemplate.EnableGrouping = false;
			GridViewProgress.MasterTemplate.ShowRowHeaderColumn = false;
			GridViewProgress.Name = "GridViewProgress";
			GridViewProgress.ReadOnly = true;
			GridViewProgress.Size = new Size(717, 416);
			GridViewProgress.TabIndex = 2;
			GridViewProgress.Text = "radGridView1";
			GridViewProgress.CellFormatting += new CellFormattingEventHandler(GridViewProgress_CellFormatting);
			GridViewProgress.ToolTipTextNeeded += new Telerik.WinControls.ToolTipTextNeededEventHandler(GridViewProgress_ToolTipTextNeeded);
			// 
			// refreshRateTimer
			// 
			refreshRateTimer.Interval = 3000;
			// 
			// BlueprintProgressPage
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			Controls.Add(mainPanel);
			Name = "BlueprintProgressPage";
			Size = new Size(721, 420);
			((ISupportInitialize)mainPanel).EndInit();
			mainPanel.ResumeLayout(false);
			((ISupportInitialize)GridViewProgress.MasterTemplate).EndInit();
			((ISupportInitialize)GridViewProgress).EndInit();
			ResumeLayout(false);
		}
	}
}
