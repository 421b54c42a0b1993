using System;
using System.Collections.Generic;

namespace BraviDor.Data
{
    /// <summary>
    /// A background operation shown in the notifications list: its title, start time, outcome,
    /// output lines and messages, and the events the list and the progress dialog follow. Events
    /// are raised with the action as sender; the message events carry a <see cref="MessageEventArgs"/>.
    /// </summary>
    public interface INotificationAction
    {
        bool ActionIsFinished { get; set; }

        bool CancelationPending { get; set; }

        bool IsDialogShowing { get; set; }

        bool ItemIsRead { get; set; }

        NotificationStatus NotificationStatus { get; }

        DateTime StartTime { get; }

        string Title { get; }

        void AddWarningMessage(string message, string caption);

        void Delete();

        void Display();

        /// <summary>
        /// The errors so far as (caption, message) pairs.
        /// </summary>
        List<KeyValuePair<string, string>> GetErrorMessages();

        /// <summary>
        /// The live list of output lines; lines added later appear in it.
        /// </summary>
        List<OutputLineItem> GetOutputLines();

        /// <summary>
        /// The warnings so far as (caption, message) pairs.
        /// </summary>
        List<KeyValuePair<string, string>> GetWarningMessages();

        void SetFinish();

        event EventHandler HandleAddErrorMessage;

        event EventHandler HandleAddWarningMessage;

        event EventHandler HandleDelete;

        event EventHandler HandleDisplay;

        event EventHandler HandleSetFinish;

        event EventHandler HandleUpdateDisplay;
    }
}
