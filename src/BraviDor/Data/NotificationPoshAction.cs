using System;
using System.Collections.Generic;
using System.Linq;

namespace BraviDor.Data
{
    /// <summary>
    /// The record of a remote PowerShell operation run in the background: the command reports its
    /// steps (<see cref="AddStatus"/>, <see cref="CloseStatus"/>), messages and end
    /// (<see cref="SetFinish"/>) here, and the notifications list and the progress dialog show them.
    /// Finished operations are kept as files and read back when the console starts.
    /// </summary>
    public class NotificationPoshAction : INotificationAction
    {
        private readonly object _sync = new object();

        private readonly List<OutputLineItem> _outputLines = new List<OutputLineItem>();

        private readonly List<KeyValuePair<string, string>> _warningMessages = new List<KeyValuePair<string, string>>();

        private readonly List<KeyValuePair<string, string>> _errorMessages = new List<KeyValuePair<string, string>>();

        public NotificationPoshAction()
        {
            Id = Guid.NewGuid();
            StartTime = DateTime.Now;
            NotificationStatus = NotificationStatus.Processing;
        }

        public event EventHandler HandleAddErrorMessage;

        public event EventHandler HandleAddWarningMessage;

        public event EventHandler HandleDelete;

        public event EventHandler HandleDisplay;

        public event EventHandler HandleSetFinish;

        public event EventHandler HandleUpdateDisplay;

        /// <summary>
        /// Identifies the notification's file.
        /// </summary>
        public Guid Id { get; set; }

        public string Title { get; set; }

        public DateTime StartTime { get; set; }

        public NotificationStatus NotificationStatus { get; set; }

        public bool ActionIsFinished { get; set; }

        public bool CancelationPending { get; set; }

        public bool IsDialogShowing { get; set; }

        public bool ItemIsRead { get; set; }

        /// <summary>
        /// Starts a new step.
        /// </summary>
        public void AddStatus(string text)
        {
            AddLine(new OutputLineItem(text));
        }

        /// <summary>
        /// Adds a line that only informs.
        /// </summary>
        public void AddStatusInfo(string text)
        {
            AddLine(new OutputLineItem(text, true));
        }

        /// <summary>
        /// Marks the last line as succeeded or failed.
        /// </summary>
        public void CloseStatus(bool success)
        {
            lock (_sync)
            {
                var lastLine = _outputLines.LastOrDefault();
                if (lastLine == null)
                {
                    return;
                }

                lastLine.Status = success ? OutputTaskStatus.Success : OutputTaskStatus.Failed;
            }

            HandleUpdateDisplay?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Announces a change made to a line in place (e.g. a percentage put in front of the last
        /// line), so an open progress dialog shows it at once.
        /// </summary>
        public void UpdateDisplay()
        {
            HandleUpdateDisplay?.Invoke(this, EventArgs.Empty);
        }

        public void AddErrorMessage(string message, string caption)
        {
            lock (_sync)
            {
                _errorMessages.Add(new KeyValuePair<string, string>(caption, message));
            }

            HandleAddErrorMessage?.Invoke(this, new MessageEventArgs(message, caption));
            RefinishIfFinished();
        }

        public void AddWarningMessage(string message, string caption)
        {
            lock (_sync)
            {
                _warningMessages.Add(new KeyValuePair<string, string>(caption, message));
            }

            HandleAddWarningMessage?.Invoke(this, new MessageEventArgs(message, caption));
            RefinishIfFinished();
        }

        /// <summary>
        /// Ends the operation: the outcome is Error when an error was reported or a step failed,
        /// Warning when a warning was reported, Success otherwise.
        /// </summary>
        public void SetFinish()
        {
            ActionIsFinished = true;
            NotificationStatus = GetFinalStatus();
            HandleSetFinish?.Invoke(this, EventArgs.Empty);
        }

        public void Display()
        {
            HandleDisplay?.Invoke(this, EventArgs.Empty);
        }

        public void Delete()
        {
            HandleDelete?.Invoke(this, EventArgs.Empty);
        }

        public List<OutputLineItem> GetOutputLines()
        {
            return _outputLines;
        }

        public List<KeyValuePair<string, string>> GetErrorMessages()
        {
            lock (_sync)
            {
                return _errorMessages.ToList();
            }
        }

        public List<KeyValuePair<string, string>> GetWarningMessages()
        {
            lock (_sync)
            {
                return _warningMessages.ToList();
            }
        }

        /// <summary>
        /// Puts back the lines and messages of a notification read from its file, without raising
        /// any event.
        /// </summary>
        internal void Restore(IEnumerable<OutputLineItem> outputLines, IEnumerable<KeyValuePair<string, string>> warningMessages, IEnumerable<KeyValuePair<string, string>> errorMessages)
        {
            lock (_sync)
            {
                _outputLines.AddRange(outputLines);
                _warningMessages.AddRange(warningMessages);
                _errorMessages.AddRange(errorMessages);
            }
        }

        private void AddLine(OutputLineItem line)
        {
            lock (_sync)
            {
                _outputLines.Add(line);
            }

            HandleUpdateDisplay?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Some commands report their error after finishing; the outcome is then worked out and
        /// announced again, so the list and the stored file show it.
        /// </summary>
        private void RefinishIfFinished()
        {
            if (ActionIsFinished && NotificationStatus != NotificationStatus.Processing)
            {
                SetFinish();
            }
        }

        private NotificationStatus GetFinalStatus()
        {
            lock (_sync)
            {
                if (_errorMessages.Any() || _outputLines.Any(line => line.Status == OutputTaskStatus.Failed))
                {
                    return NotificationStatus.Error;
                }

                return _warningMessages.Any() ? NotificationStatus.Warning : NotificationStatus.Success;
            }
        }
    }
}
