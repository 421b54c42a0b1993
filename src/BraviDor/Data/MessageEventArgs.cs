using System;

namespace BraviDor.Data
{
    /// <summary>
    /// A message raised by a background operation, with the caption to show it under.
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(string message, string caption)
        {
            Message = message;
            Caption = caption;
        }

        public string Message { get; set; }

        public string Caption { get; set; }
    }
}
