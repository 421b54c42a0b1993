using System.Collections.Generic;
using System.Threading.Tasks;
using BraviDor.Data;

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Contract for a browser that lists media and reports the current selection and its revision.
    /// </summary>
    public interface IMediaBrowser
    {
        /// <summary>
        /// Gets the details of the currently selected media.
        /// </summary>
        MediaInfo SelectedMediaInfo { get; }

        /// <summary>
        /// Gets a list of the selected media details.
        /// </summary>
        /// <returns>
        /// List of selected media details.
        /// </returns>
        List<MediaInfo> GetSelectedMedias();

        /// <summary>
        /// Gets the list of media shown in the browser.
        /// </summary>
        List<MediaInfo> MediaList { get; }

        /// <summary>
        /// Sets up the media view.
        /// </summary>
        Task SetupMediaViewAsync();

        /// <summary>
        /// Gets the revision of the selected media.
        /// </summary>
        int GetSelectedMediaRevision();
    }
}
