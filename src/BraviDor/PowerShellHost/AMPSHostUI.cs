using System;
using System.Diagnostics;
using System.Management.Automation;
using System.Management.Automation.Host;
using System.Text;
using BraviDor.UI.Controls.AMDialogs;

namespace BraviDor.PowerShellHost
{
    /// <summary>
    /// Shows what a PowerShell session writes to its host. With a progress dialog as owner each
    /// line becomes a status line of the dialog (errors as failed lines, progress as the
    /// percentage of the last line); without one the lines go to the trace. Subclasses show them
    /// elsewhere by overriding the Show methods. Text written without a line end is held until
    /// the line is ended.
    /// </summary>
    public class AMPSHostUI : PSHostUserInterface
    {
        private readonly AMProgressDialog _dialog;
        private readonly StringBuilder _pendingText = new StringBuilder();

        public AMPSHostUI()
        {
        }

        /// <summary>
        /// An owner that is not a progress dialog is not shown to; the lines go to the trace.
        /// </summary>
        public AMPSHostUI(object owner)
        {
            _dialog = owner as AMProgressDialog;
        }

        public override void Write(string value)
        {
            lock (_pendingText)
            {
                _pendingText.Append(value);
            }
        }

        public override void Write(ConsoleColor foregroundColor, ConsoleColor backgroundColor, string value)
        {
            Write(value);
        }

        public override void WriteLine(string value)
        {
            string line;
            lock (_pendingText)
            {
                line = _pendingText.Append(value).ToString();
                _pendingText.Clear();
            }
            if (line.Length > 0)
            {
                ShowText(line);
            }
        }

        public override void WriteErrorLine(string value)
        {
            ShowError(value);
        }

        public override void WriteWarningLine(string value)
        {
            ShowWarning(value);
        }

        public override void WriteVerboseLine(string message)
        {
            ShowText(message);
        }

        public override void WriteDebugLine(string message)
        {
            ShowText(message);
        }

        public override void WriteProgress(long sourceId, ProgressRecord record)
        {
            ShowProgress(record);
        }

        protected virtual void ShowText(string text)
        {
            if (_dialog != null)
            {
                _dialog.AddStatusInfo(text);
            }
            else
            {
                Trace.WriteLine(text, "PowerShell");
            }
        }

        protected virtual void ShowWarning(string text)
        {
            if (_dialog != null)
            {
                _dialog.AddStatusWarning(text);
            }
            else
            {
                Trace.WriteLine(text, "PowerShell warning");
            }
        }

        protected virtual void ShowError(string text)
        {
            if (_dialog != null)
            {
                _dialog.AddStatus(text);
                _dialog.CloseStatus(false);
            }
            else
            {
                Trace.WriteLine(text, "PowerShell error");
            }
        }

        /// <summary>
        /// Only a known percentage is shown; the dialog puts it in front of its last line.
        /// </summary>
        protected virtual void ShowProgress(ProgressRecord record)
        {
            if (record.PercentComplete < 0)
            {
                return;
            }
            if (_dialog != null)
            {
                _dialog.SetTaskPercentage(record.PercentComplete);
            }
            else
            {
                Trace.WriteLine($"{record.Activity}: {record.PercentComplete}%", "PowerShell progress");
            }
        }
    }
}
