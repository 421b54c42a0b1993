/*
 * Shows a progress dialog that lists output lines for a long-running action in a grid, with a
 * status icon per line, a waiting bar and Close/Cancel buttons. A worker thread drives it through
 * public methods that add lines, change the last line's status or percentage, and set the title;
 * each marshals to the UI thread with Invoke. The dialog runs in one of two modes. The
 * parameterless constructor refreshes the grid from a 300 ms timer and is ended by calling Finish.
 * The INotificationAction constructor binds to a caller's list and reacts to the notification's
 * events. Both modes share _dataSource, which UpdateGridData rebinds to the grid, and
 * _workComplete, which Finish sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.Properties;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMDialogs
{
    public partial class AMProgressDialog : AMDialog
    {
        /// <summary>
        /// Created once by the static constructor and shared by every instance; its keys must match
        /// the names looked up in dataGridView1_CellFormatting.
        /// </summary>
        public static readonly ImageList Images;
        /// <summary>
        /// Holds the raw title without the " - working..." suffix, so Finish can build the " -
        /// done." caption from it.
        /// </summary>
        private string _titleText;
        /// <summary>
        /// Set only by Finish; after that the cancel handler hides its button instead of asking to
        /// cancel.
        /// </summary>
        private bool _workComplete;
        /// <summary>
        /// In the notification constructor this is the caller's own list reference, so lines the
        /// caller adds appear on the next rebind.
        /// </summary>
        private readonly List<OutputLineItem> _dataSource;
        /// <summary>
        /// Stays null when the parameterless constructor is used, which is why OnFormClosing and
        /// the cancel handler check it.
        /// </summary>
        private readonly INotificationAction _notification;
        private IContainer components;
        private System.Windows.Forms.Timer refreshRateTimer;
        private RadGridView dataGridView1;
        private DataGridViewImageColumn Icon;
        private DataGridViewTextBoxColumn Details;
        private RadWaitingBar radWaitingBar1;
        private RadPanel radPanel1;

        /// <summary>
        /// Write-only switch for the waiting-bar animation; there is no getter, so callers cannot
        /// read the current state back.
        /// </summary>
        public bool MarqueeState
        {
            set
            {
                if (value)
                    radWaitingBar1.StartWaiting();
                else
                    radWaitingBar1.StopWaiting();
            }
        }

        /// <summary>
        /// Standalone mode: the timer rebinds the grid every 300 ms until Finish stops it. Cancel
        /// is relabelled "Close", and OK is hidden.
        /// </summary>
        public AMProgressDialog()
        {
            InitializeComponent();
            ShowInTaskbar = true;
            ButtonCancelText = "Close";
            ButtonOkVisible = false;
            ButtonCancelClick += ProgressDialogButtonCancelClick;
            radWaitingBar1.StartWaiting();
            refreshRateTimer.Interval = 300;
            refreshRateTimer.Tick += OnRefreshRateTimerTick;
            refreshRateTimer.Start();
            _dataSource = new List<OutputLineItem>();
            dataGridView1.ImageList = Images;
            // Mouse input stays off while work runs; Finish turns it back on so finished rows can
            // be scrolled and hovered.
            dataGridView1.Behavior.DisableMouseEvents = true;
        }

        public string GetDialogTitle()
        {
            return _titleText;
        }

        /// <summary>
        /// Attaches to a notification that may already be finished. Stored warnings and errors are
        /// shown at once, and the dialog either finishes immediately or subscribes to the
        /// notification's events. The refresh timer is not started here, so updates arrive through
        /// HandleUpdateDisplay and Finish.
        /// </summary>
        public AMProgressDialog(List<OutputLineItem> dataSource, INotificationAction notification)
        {
            InitializeComponent();
            _notification = notification;
            // Cleared again by the close, cancel and closing paths so the notification knows no
            // dialog is attached.
            _notification.IsDialogShowing = true;
            _dataSource = dataSource;
            dataGridView1.Behavior.DisableMouseEvents = true;
            dataGridView1.ImageList = Images;
            ShowMessages();
            ButtonCancelText = "Close";
            if (notification.ActionIsFinished)
            {
                ButtonOkVisible = false;
                Finish();
            }
            else
            {
                ShowInTaskbar = true;
                // While running, the OK button is relabelled "Cancel" and wired to the cancel
                // handler. The Cancel button, labelled "Close", only detaches and closes.
                ButtonOkText = "Cancel";
                radWaitingBar1.StartWaiting();
                notification.HandleSetFinish += OnFinishInDialog;
                notification.HandleAddWarningMessage += OnWarningMessage;
                notification.HandleAddErrorMessage += OnErrorMessage;
                notification.HandleUpdateDisplay += OnUpdateDisplay;
                ButtonOkClick += ProgressDialogButtonCancelClick;
            }
            ButtonCancelClick += ProgressDialogButtonCloseClick;
        }

        /// <summary>
        /// With keepDialog true the dialog stays in its working state and only the last line is
        /// marked Failed through CloseStatus(false).
        /// </summary>
        public void Finish(bool keepDialog)
        {
            if (!keepDialog)
                Finish();
            else
                CloseStatus(false);
        }

        private void OnFinishInDialog(object sender, EventArgs e)
        {
            Finish();
        }

        private void OnUpdateDisplay(object sender, EventArgs e)
        {
            UpdateDisplay();
        }

        public List<OutputLineItem> GetDataSource()
        {
            return _dataSource;
        }

        /// <summary>
        /// Runs on the UI thread, marshalling through Invoke when called from a worker. It rebinds
        /// the grid and sets the caption. For example, notification title "Import" with any error
        /// message gives "Import - Error."; with none it gives "Import - done.". It then stops the
        /// bar and the timer and records completion.
        /// </summary>
        public void Finish()
        {
            if (InvokeRequired)
            {
                SetFinishCallback d = Finish;
                Invoke(d);
            }
            else
            {
                UpdateGridData();
                if (_notification != null)
                {
                    if (_notification.GetErrorMessages().Any())
                        Text = !string.IsNullOrEmpty(_notification.Title)
                                   ? _notification.Title + " - Error."
                                   : "Error.";
                    else
                        Text = !string.IsNullOrEmpty(_notification.Title) ? _notification.Title + " - done." : "Done.";
                }
                else
                {
                    // Without a notification the caption comes from SetDialogTitle; for example
                    // "Sync" becomes "Sync - done.", or just "Done." if no title was set.
                    Text = !string.IsNullOrEmpty(_titleText) ? _titleText + " - done." : "Done.";
                }
                radWaitingBar1.ShowText = true;
                radWaitingBar1.Text = "Done.";
                radWaitingBar1.StopWaiting();
                refreshRateTimer.Stop();
                _workComplete = true;
                ButtonOkVisible = false;
                radWaitingBar1.StretchIndicatorsHorizontally = true;
                dataGridView1.Behavior.DisableMouseEvents = false;
            }
        }

        /// <summary>
        /// Invoke blocks the calling worker until the UI thread has applied the title; "Sync" shows
        /// as "Sync - working...".
        /// </summary>
        public void SetDialogTitle(String text)
        {
            if (InvokeRequired)
            {
                SetDialogTitleCallback d = SetDialogTitle;
                Invoke(d, new object[] { text });
            }
            else
            {
                Text = text + " - working...";
                _titleText = text;
            }
        }

        public void AddStatus(String text)
        {
            if (InvokeRequired)
            {
                AddStatusCallback d = AddStatus;
                Invoke(d, new object[] { text });
            }
            else
            {
                // Lines are only added to the list here; they appear in the grid on the next
                // UpdateGridData, from the timer, UpdateDisplay or Finish.
                var newItem = new OutputLineItem(text);
                _dataSource.Add(newItem);
            }
        }

        public void AddStatusInfo(string text)
        {
            if (InvokeRequired)
            {
                AddStatusInfoCallback d = AddStatusInfo;
                Invoke(d, new object[] { text });
            }
            else
            {
                // AddStatusInfo and AddStatusWarning differ only in the bool passed to the
                // OutputLineItem constructor.
                var newItem = new OutputLineItem(text, true);
                _dataSource.Add(newItem);
            }
        }

        public void AddStatusWarning(string text)
        {
            if (InvokeRequired)
            {
                AddStatusWarningCallback d = AddStatusWarning;
                Invoke(d, new object[] { text });
            }
            else
            {
                var newItem = new OutputLineItem(text, false);
                _dataSource.Add(newItem);
            }
        }

        /// <summary>
        /// Marks the most recent line as Success or Failed; an empty list leaves everything
        /// unchanged.
        /// </summary>
        public void CloseStatus(bool success)
        {
            if (InvokeRequired)
            {
                CloseStatusCallback d = CloseStatus;
                Invoke(d, new object[] { success });
            }
            else
            {
                if (_dataSource.Count > 0)
                {
                    var outputLine = _dataSource.LastOrDefault();
                    if (outputLine != null)
                        outputLine.Status = success ? OutputTaskStatus.Success : OutputTaskStatus.Failed;
                }
            }
        }

        /// <summary>
        /// Keeps a "[NN%] " prefix on the last line's Task. A plain "Copy" given 7 becomes "[07%]
        /// Copy" and is marked Running.
        /// </summary>
        public void SetTaskPercentage(int percentage)
        {
            if (InvokeRequired)
            {
                SetTaskPercentageCallback d = SetTaskPercentage;
                Invoke(d, new object[] { percentage });
            }
            else
            {
                if (_dataSource.Count <= 0)
                    return;
                var outputLine = _dataSource.LastOrDefault();
                if (outputLine == null || outputLine.Task == "")
                    return;
                // A two-digit prefix such as "[07%] " is six characters with "%]" at index 3; it
                // is swapped for the new value, so "[07%] Copy" given 42 becomes "[42%] Copy".
                if (outputLine.Task.Length >= 6 && outputLine.Task.Substring(3, 2) == "%]")
                    outputLine.Task = string.Format("[{0}%] ", percentage.ToString("00")) +
                                      outputLine.Task.Replace(outputLine.Task.Substring(0, 6), "");
                else if (outputLine.Task.Length >= 7 && outputLine.Task.Substring(4, 2) == "%]")
                {
                    outputLine.Task = string.Format("[{0}%] ", percentage.ToString("00")) +
                                      outputLine.Task.Replace(outputLine.Task.Substring(0, 7), "");
                    outputLine.Status = OutputTaskStatus.Success;
                }
                else
                {
                    outputLine.Status = OutputTaskStatus.Running;
                    outputLine.Task = string.Format("[{0}%] ", percentage.ToString("00")) + outputLine.Task;
                }
            }
        }

        /// <summary>
        /// Public entry for a grid refresh from any thread; the notification's HandleUpdateDisplay
        /// routes here.
        /// </summary>
        public void UpdateDisplay()
        {
            if (InvokeRequired)
            {
                SetUpdateCallback d = UpdateDisplay;
                Invoke(d);
            }
            else
            {
                this.UpdateGridData();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// These delegates let each public method pass itself to Invoke, so the call is rerun on
        /// the UI thread with the same arguments.
        /// </summary>
        private delegate void AddStatusCallback(string statusText);
        private delegate void AddStatusInfoCallback(string text);
        private delegate void AddStatusWarningCallback(string text);
        private delegate void CloseStatusCallback(bool status);
        private delegate void SetDialogTitleCallback(string text);
        private delegate void SetFinishCallback();
        private delegate void SetTaskPercentageCallback(int percentage);
        private delegate void SetUpdateCallback();
        private delegate AMDialogResult ShowMessageDialogCallback(string text);
        private delegate void ShowMessageDialogWithCaptionCallback(string text, string caption);

        /// <summary>
        /// Setting DataSource to null first forces a full rebind, so lines added to the plain list
        /// since the last refresh are shown.
        /// </summary>
        private void UpdateGridData()
        {
            if (!dataGridView1.IsDisposed)
            {
                dataGridView1.DataSource = null;
                dataGridView1.DataSource = _dataSource;
                // The Status column is fixed at 85 pixels and centred only when binding produced
                // exactly two columns; otherwise the layout is left as generated.
                if (dataGridView1.MasterTemplate.Columns.Count != 2)
                    return;
                dataGridView1.MasterTemplate.Columns[1].MaxWidth = 85;
                dataGridView1.MasterTemplate.Columns[1].MinWidth = 85;
                dataGridView1.MasterTemplate.Columns[1].Width = 85;
                dataGridView1.MasterTemplate.Columns[1].TextAlignment = ContentAlignment.MiddleCenter;
                dataGridView1.MasterTemplate.Columns[1].AllowResize = false;
                // Making the last row current keeps the newest line in view as rows are added.
                if (dataGridView1.RowCount != 0)
                    dataGridView1.Rows[dataGridView1.RowCount - 1].IsCurrent = true;
            }
        }

        /// <summary>
        /// Replays messages the notification stored before the dialog existed; each entry's Key is
        /// the caption and its Value the text.
        /// </summary>
        private void ShowMessages()
        {
            foreach (var warn in _notification.GetWarningMessages())
                ShowWarningMessage(warn.Value, warn.Key);
            foreach (var error in _notification.GetErrorMessages())
                ShowErrorMessage(error.Value, error.Key);
        }

        public void OnErrorMessage(object sender, EventArgs e)
        {
            var ex = e as MessageEventArgs;
            if (ex != null)
                ShowErrorMessage(ex.Message, ex.Caption);
        }

        public void OnWarningMessage(object sender, EventArgs e)
        {
            var ex = e as MessageEventArgs;
            if (ex != null)
                ShowWarningMessage(ex.Message, ex.Caption);
        }

        private void OnRefreshRateTimerTick(object sender, EventArgs e)
        {
            UpdateGridData();
        }

        /// <summary>
        /// Only wired in the notification constructor, so _notification is non-null here.
        /// </summary>
        private void ProgressDialogButtonCloseClick(object sender, EventArgs e)
        {
            _notification.IsDialogShowing = false;
            UnsubscribeEvents();
            Close();
            Dispose();
        }

        /// <summary>
        /// Runs for every close path, including the buttons, which have already unsubscribed;
        /// removing a handler that is no longer attached is a no-op in C#.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (_notification != null)
            {
                _notification.IsDialogShowing = false;
                UnsubscribeEvents();
            }
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Serves both modes. After a confirmed Yes, the notification is flagged as cancelled and
        /// finished, and a warning is added. SetFinish runs before UnsubscribeEvents, so any finish
        /// or warning event it raises still reaches this dialog.
        /// </summary>
        private void ProgressDialogButtonCancelClick(object sender, EventArgs e)
        {
            if (_workComplete)
            {
                ButtonCancelVisible = false;
                return;
            }
            if (MessageBox.Show("Are you sure want to cancel?", "Action canceling Confirmation",
                MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                if (_notification != null)
                {
                    _notification.CancelationPending = true;
                    _notification.IsDialogShowing = false;
                    _notification.ActionIsFinished = true;
                    _notification.AddWarningMessage("Action is canceled", "Cancelation warning");
                    _notification.SetFinish();
                    UnsubscribeEvents();
                }
                Close();
                Dispose();
            }
        }

        /// <summary>
        /// Detaching stops the notification from calling into this form after it is closed and
        /// disposed.
        /// </summary>
        private void UnsubscribeEvents()
        {
            _notification.HandleSetFinish -= OnFinishInDialog;
            _notification.HandleAddWarningMessage -= OnWarningMessage;
            _notification.HandleAddErrorMessage -= OnErrorMessage;
            _notification.HandleUpdateDisplay -= OnUpdateDisplay;
            ButtonOkClick -= ProgressDialogButtonCloseClick;
        }

        /// <summary>
        /// Shows the full Task text as a tooltip, since long lines are clipped in the grid.
        /// </summary>
        private void dataGridView1_ToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
        {
            var cell = sender as GridDataCellElement;
            if (cell != null)
                if (cell.ColumnInfo.Name == "Task")
                    e.ToolTipText = cell.Value.ToString();
        }

        /// <summary>
        /// Returns the message box result even from a worker thread by casting the value that
        /// Invoke passes back.
        /// </summary>
        public AMDialogResult ShowWarningMessage(String text)
        {
            if (InvokeRequired)
            {
                ShowMessageDialogCallback d = ShowWarningMessage;
                return (AMDialogResult)Invoke(d, new object[] { text });
            }
            return AMMessageBox.ShowWarningMessageEx(this, text);
        }

        public void ShowWarningMessage(string text, String caption)
        {
            if (InvokeRequired)
            {
                ShowMessageDialogWithCaptionCallback d = ShowWarningMessage;
                Invoke(d, new object[] { text, caption });
            }
            else
            {
                AMMessageBoxEx.Show(this, text, caption, AMMessageBoxButtons.OK, RadMessageIcon.Exclamation);
            }
        }

        public void ShowErrorMessage(string text, String caption)
        {
            if (InvokeRequired)
            {
                ShowMessageDialogWithCaptionCallback d = ShowErrorMessage;
                Invoke(d, new object[] { text, caption });
            }
            else
            {
                AMMessageBoxEx.Show(this, text, caption, AMMessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }

        /// <summary>
        /// The Status column draws only an icon. The cell value's string is parsed back to
        /// OutputTaskStatus and mapped to a key in Images, and a status with no case keeps whatever
        /// image the cell had.
        /// </summary>
        private void dataGridView1_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.CellElement.ColumnInfo.Name != "Status")
                return;
            e.CellElement.Text = "";
            e.CellElement.TextAlignment = ContentAlignment.MiddleCenter;
            e.CellElement.ImageAlignment = ContentAlignment.MiddleCenter;
            switch ((OutputTaskStatus)Enum.Parse(typeof(OutputTaskStatus), e.CellElement.Value.ToString()))
            {
                case OutputTaskStatus.Running:
                    e.CellElement.Image = Images.Images["start"];
                    break;
                case OutputTaskStatus.Failed:
                    e.CellElement.Image = Images.Images["error"];
                    break;
                case OutputTaskStatus.Info:
                    e.CellElement.Image = Images.Images["info"];
                    break;
                case OutputTaskStatus.Success:
                    e.CellElement.Image = Images.Images["success"];
                    break;
                case OutputTaskStatus.Warning:
                    e.CellElement.Image = Images.Images["warning"];
                    break;
            }
        }

        /// <summary>
        /// Builds the shared image list once per process, before the first instance is created.
        /// </summary>
        static AMProgressDialog()
        {
            Images = new ImageList();
            Images.Images.Add("start", Resources.startup);
            Images.Images.Add("success", Resources.complete);
            Images.Images.Add("error", Resources.RadMessageIcon_Error);
            Images.Images.Add("info", Resources.BrowseDisabled);
            Images.Images.Add("warning", Resources.warning);
        }
    }
}
