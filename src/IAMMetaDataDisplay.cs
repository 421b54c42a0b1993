using System.Windows.Forms;

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Provides methods, properties, and events for control/forms that display Meta Data
    /// </summary>
    public interface IAMMetaDataDisplay
    {
        /// <summary>
        /// The splitter that separates the metadata display.
        /// </summary>
        SplitContainer MetaSplitter { get; }   
    }
}
