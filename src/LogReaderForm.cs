/*
 * Shows a live log for one computer in a read-only grid. The static Show method keeps at most one
 * form per computer id in a shared dictionary, and the closing handler removes that entry. On Load
 * a LogTail is built for the path with Append as its callback. Append marshals to the UI thread
 * and turns each raw line into a LogLine in a bounded binding list. Each LogLine splits a leading
 * bracketed timestamp into local date and time columns. A checkbox hides rows whose file name
 * contains SystemScheduled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BraviDor.Data;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Primitives;

namespace BraviDor.UI.Controls
{
	public partial class LogReaderForm: RadForm
	{
		#region Fields
		private LogTail _tail;
		private readonly BindingList<LogLine> _dataSource;
		private bool _areColumnsFitted;
		/// <summary>
		/// Row cap: Append drops the row at index 0 each time the count goes past this, so the list
		/// holds at most 1500 rows.
		/// </summary>
		private int _maxItemsInGridViewLog = 1500;
		
		private class LogLine
		{
			/// <summary>
			/// Matches exactly a 21-character "[yyyy-MM-dd HH:mm:ss]" prefix, with month 01-12, day
			/// 01-31 and hour 00-23.
			/// </summary>
			private const string DateTimeRegex = @"^\[(\d\d\d\d)-(0[1-9]|1[012])-(0[1-9]|[12][0-9]|3[01]) ([0-1][0-9]|2[0-3]):[0-5]\d:[0-5]\d\]$";

			public string Date { get; set; }
			public string Time { get; set; }
			public string Message { get; set; }
			private DateTime DateTime { get; set; }
			public string FileName { get; set; }
			public LogLine(string fileName, string message)
			{
				FileName = fileName;
				Message = message;
				// Shorter or empty messages are not parsed, so Date and Time stay null and the
				// whole text becomes the message.
				if (!String.IsNullOrEmpty(message) && message.Length >= 21)
				{
					var potentialDateTimeString = message.Substring(0, 21);
					var regex = new Regex(DateTimeRegex);
					// Substring(1, 19) removes the two brackets before parsing.
					if (regex.IsMatch(potentialDateTimeString) && TryParseDateTime(potentialDateTimeString.Substring(1, potentialDateTimeString.Length - 2)))
					{
						Date = DateTime.ToString("d");
						Time = DateTime.ToString("T");
						// Index 22 skips the one character after the closing bracket, and a
						// message of exactly 21 characters ends up empty.
						Message = message.Length > 21 ? message.Substring(22) : message.Substring(21);
					}
				}
			}

			private bool TryParseDateTime(String dateTimeString)
			{
				DateTime dateTime;
				if (System.DateTime.TryParse(dateTimeString, out dateTime))
				{
					// A parsed value with no zone information is treated as UTC by ToLocalTime, so
					// the displayed times are shifted into the local zone.
					DateTime = dateTime.ToLocalTime();
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Shared by all instances, keyed by computer id.
		/// </summary>
		private static Dictionary<Guid, LogReaderForm> _forms = new Dictionary<Guid, LogReaderForm>();
		private string Path { get; set; }
		private Guid ComputerId { get; set; }
		#endregion

		#region Properties
		public bool IgnoreSystemScheduledEvent {
			get { return checkBoxIgnore.Checked; }
		}

		#endregion

		private LogReaderForm()
		{

			//This call is required by the Windows Form Designer.
			InitializeComponent();
			this.Icon = Properties.Resources.Show_last_log_icon;
			this.buttonClose.Click += ButtonCloseOnClick;
			this.Load += OnLoad;
			this.Resize += OnResize;

			this._dataSource = new BindingList<LogLine>();

			this.gridViewLog.ReadOnly = true;
			this.gridViewLog.EnableGrouping = false;
			this.gridViewLog.EnableFiltering = true;
			this.gridViewLog.EnableSorting = false;
			this.gridViewLog.ShowFilteringRow = false;
			this.gridViewLog.ShowRowHeaderColumn = false;
			this.gridViewLog.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
			this.gridViewLog.CellFormatting += GridViewLogOnCellFormatting;
			// Binding creates one column for each public LogLine property, which is why the named
			// columns can be looked up from this point on.
			this.gridViewLog.DataSource = this._dataSource;
			this.gridViewLog.Columns["Message"].HeaderText = @"Event";
			this.gridViewLog.Columns["Message"].WrapText = true;
			this.gridViewLog.Columns["FileName"].IsVisible = false;
			// A sample line gives BestFit current-culture date and time text to size against, and
			// the list is cleared again right after.
			this._dataSource.Add(new LogLine("LogReaderForm", $"[{DateTime.Now.ToString("d")} {DateTime.Now.ToString("T")}] Initializing dialog..."));
			this.gridViewLog.Columns["Date"].BestFit();
			this.gridViewLog.Columns["Time"].BestFit();
			this._dataSource.Clear();

			this.checkBoxIgnore.ToggleStateChanged += CheckBoxIgnoreOnToggleStateChanged;
			this.Closing += OnClosing;
		}

		private LogReaderForm(String path) : this()
		{
			this.Path = path;
		}

		private void OnLoad(object sender, EventArgs eventArgs)
		{
			// Invoke in Append needs the window handle, and that handle exists once Load fires.
			this._tail = new LogTail(this.Path, Append);
			this._tail.Start();
			this.gridViewLog.Focus();
		}

		private void ButtonCloseOnClick(object sender, EventArgs eventArgs)
		{
			Stop();
			Close();
		}

		private void Stop(){
			if (this._tail != null){
				this._tail.Stop();
			}
		}

		public void Append(string fileName, IEnumerable<string> lines, bool prepend = false)
		{

			// When called off the UI thread, Invoke runs the same call synchronously on the UI
			// thread and returns.
			if (this.gridViewLog.InvokeRequired){
				this.gridViewLog.Invoke(new MethodInvoker(() => this.Append(fileName, lines, prepend)));
				return;
			}

			// The whole batch is added inside one grid update.
			this.gridViewLog.BeginUpdate();
			foreach (var line in lines)
			{
				var logLine = new LogLine(fileName, line);

				if (!prepend)
				{
					this._dataSource.Add(logLine);
				}
				else
				{
					this._dataSource.Insert(0, logLine);
				}

				if (this._dataSource.Count > this._maxItemsInGridViewLog)
				{
					this._dataSource.RemoveAt(0);
				}
			}
			this.gridViewLog.EndUpdate();

			// Set "current-row" to be last added row
			SelectLastRow();
			
			// Make best fit just once
			if (!this._areColumnsFitted)
			{
				// Fitting happens once, on the first batch after which the list holds any line
				// without a parsed date.
				if (this._dataSource.Any(log => String.IsNullOrEmpty(log.Date)))
				{
					this.gridViewLog.Columns["Date"].BestFit();
					this.gridViewLog.Columns["Time"].BestFit();
					this._areColumnsFitted = true;
				}
			}
		}
		private void CheckBoxIgnoreOnToggleStateChanged(object sender, StateChangedEventArgs args)
		{
			if (IgnoreSystemScheduledEvent)
			{
				// Matches the hidden FileName column, so the rows stay in the list and are only
				// hidden from view.
				var filterDescriptor = new FilterDescriptor
					{Operator = FilterOperator.NotContains, Value = "SystemScheduled", PropertyName = "FileName"};
				gridViewLog.FilterDescriptors.Clear();
				gridViewLog.FilterDescriptors.Add(filterDescriptor);

				// All is true on an empty list, so this branch is also taken before any line has
				// arrived.
				if (this._dataSource.All(item => item.FileName.StartsWith("SystemScheduled")))
				{
					this._tail.IgnoreSystemScheduledEvent();
				}
			}
			else
			{
				gridViewLog.FilterDescriptors.Clear();
			}
			SelectLastRow();
		}

		private void OnClosing(object sender, CancelEventArgs cancelEventArgs)
		{
			try
			{
				Stop();
				if (this._tail != null)
				{
					this._tail.Dispose();
				}
			}
			finally
			{
				// This runs even if stopping or disposing the tail throws, so Show can open a new
				// form for this computer.
				if (_forms.ContainsKey(this.ComputerId))
				{
					_forms.Remove(this.ComputerId);
				}
			}
		}
		private void OnResize(object sender, EventArgs eventArgs)
		{
			if (this.gridViewLog != null)
			{
				this.gridViewLog.BestFitColumns();
			}
		}

		private void SelectLastRow(){
			if (this.gridViewLog.Rows.Any())
			{
				this.gridViewLog.CurrentRow = this.gridViewLog.Rows.LastOrDefault();
				this.gridViewLog.TableElement.ScrollToRow(this.gridViewLog.CurrentRow);
			}
		}

		private void GridViewLogOnCellFormatting(object sender, CellFormattingEventArgs cellFormattingEventArgs)
		{
			if (cellFormattingEventArgs.Column == this.gridViewLog.Columns["Message"])
			{
				var cell = cellFormattingEventArgs.CellElement;
				var size = MeasureString(cell.Value as string, cell.ColumnInfo.Width, cell.Font);
				var rowHeight = (int)size.Height;
				// Rows grow to the wrapped text height measured at the column width, but never go
				// below the grid's default row height.
				if (rowHeight >= this.gridViewLog.TableElement.RowHeight)
				{
					cell.RowInfo.Height = rowHeight; 
				}
			}
		}

		private SizeF MeasureString(string text, int width, Font font){
			// A Graphics object is created and disposed for each measured cell.
			using (var graphics = CreateGraphics())
			{
				return graphics.MeasureString(text, font, width);
			}
		}

		public static void Show(Computer computer, String path){
			
			if (computer == null) return;

			// A second request for the same computer activates the form already open, and the new
			// path is ignored.
			if (_forms.ContainsKey(computer.Id)){
				_forms[computer.Id].Activate();
				return;
			}

			var form = new LogReaderForm(path){Text = $@"{computer.Name} - Log Reader", ComputerId = computer.Id};
			_forms.Add(computer.Id, form);
			form.Show();
		}
	}
}
