using BraviDor.Data;

namespace BraviDor.UI.Data.Clipboard
{
    /// <summary>
    /// The console's own clipboard for action sets and action items: what was taken, from which
    /// package, and whether it was copied or cut.
    /// </summary>
    public class ClipboardObject
    {
        /// <summary>
        /// A list of action sets (a set followed by its descendants) or a single action item.
        /// </summary>
        public object DataObject { get; set; }

        public ClipboardAction Action { get; set; }

        /// <summary>
        /// The package the content was taken from.
        /// </summary>
        public Package Source { get; set; }

        public void SetObject(Package source, object data, ClipboardAction action)
        {
            Source = source;
            DataObject = data;
            Action = action;
        }

        public static bool IsNullOrEmpty(ClipboardObject clipboardObject)
        {
            return clipboardObject?.DataObject == null;
        }
    }
}
