using System.Linq;
using System.Management.Automation;
using BraviDor.Data;
using BraviDor.PowerShellHost;

namespace BraviDor.UI.Controls.PSHostUI
{
    /// <summary>
    /// Host interface of a PowerShell session run in the background for a notification: every
    /// line the session writes to its host becomes a line of the notification, so the
    /// notifications list, its progress dialog and its stored file show it.
    /// </summary>
    public class PsHostNotificationUi : AMPSHostUI
    {
        private readonly NotificationPoshAction _notificationAction;

        public PsHostNotificationUi(NotificationPoshAction notificationAction)
        {
            _notificationAction = notificationAction;
        }

        /// <summary>
        /// Output, verbose and debug lines are information lines.
        /// </summary>
        protected override void ShowText(string text)
        {
            _notificationAction.AddStatusInfo(text);
        }

        /// <summary>
        /// A warning is kept with the notification's warnings, which make its outcome a warning.
        /// </summary>
        protected override void ShowWarning(string text)
        {
            _notificationAction.AddWarningMessage(text, "PowerShell warning");
        }

        /// <summary>
        /// An error line is added as a failed step.
        /// </summary>
        protected override void ShowError(string text)
        {
            _notificationAction.AddStatus(text);
            _notificationAction.CloseStatus(false);
        }

        /// <summary>
        /// A known percentage is put in front of the last line as "[NN%] ", replacing the one
        /// put there before, and shown at once.
        /// </summary>
        protected override void ShowProgress(ProgressRecord record)
        {
            if (record.PercentComplete < 0)
            {
                return;
            }

            var lastLine = _notificationAction.GetOutputLines().LastOrDefault();
            if (lastLine == null || string.IsNullOrEmpty(lastLine.Task))
            {
                return;
            }

            var task = lastLine.Task;
            var prefixEnd = task.StartsWith("[") ? task.IndexOf("%] ") : -1;
            if (prefixEnd > 0)
            {
                task = task.Substring(prefixEnd + 3);
            }

            lastLine.Task = $"[{record.PercentComplete:00}%] {task}";
            _notificationAction.UpdateDisplay();
        }
    }
}
