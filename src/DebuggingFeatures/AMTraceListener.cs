using System;
using System.Diagnostics;

namespace BraviDor.UI.Controls.DebuggingFeatures
{
    /// <summary>
    /// Custom text trace listener used to display each object which has been processed by input action.
    /// At the moment its used by PowerShell window where PowerShell pipe objects are treated as traces.
    /// </summary>
    public class AMTraceListener : TraceListener
    {
        /// <summary>
        /// Action which will be performed each time trace occurs.
        /// </summary>
        private readonly Action<string> _updateMethod;

        public AMTraceListener(Action<string> updateAction)
        {
            // The callback is stored as given. Both Write and WriteLine forward to it.
            this._updateMethod = updateAction;
        }

        /// <summary>
        /// Executes performer method.
        /// </summary>
        /// <param name="message"></param>
        public override void Write(string message)
        {
            // Exceptions from the callback are swallowed so that a failing display never breaks
            // the code that is tracing.
            try
            {
                _updateMethod(message);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Executes performer method.
        /// </summary>
        /// <param name="message"></param>
        public override void WriteLine(string message)
        {
            try
            {
                // No newline is added, so Write and WriteLine pass the same text to the callback.
                _updateMethod(message);
            }
            catch (Exception)
            {
            }
        }
    }
}
