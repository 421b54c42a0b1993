using System;
using System.Globalization;
using System.IO;

namespace BraviDor.Data
{
    /// <summary>
    /// Folders of the media store: each media has a folder named after its id under the media
    /// root, and each revision a numbered folder inside it.
    /// </summary>
    public class MediaPathResolver
    {
        public MediaPathResolver(string mediaRootPath)
        {
            MediaRootPath = mediaRootPath;
        }

        public string MediaRootPath { get; }

        public string GetImportedMediaDirectoryPath(Guid mediaId)
        {
            return Path.Combine(MediaRootPath, mediaId.ToString());
        }

        public string GetImportedMediaRevisionDirectoryPath(Guid mediaId, int revision)
        {
            return Path.Combine(GetImportedMediaDirectoryPath(mediaId), revision.ToString(CultureInfo.InvariantCulture));
        }
    }
}
