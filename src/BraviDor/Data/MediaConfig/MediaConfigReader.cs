using System.IO;
using System.Xml.Linq;

namespace BraviDor.Data.MediaConfig
{
    /// <summary>
    /// Where the media store lives. By default it is the "Media" folder of the central path; the
    /// configuration file in that folder can point it elsewhere:
    /// <c>&lt;MediaConfig&gt;&lt;MediaPath&gt;...&lt;/MediaPath&gt;&lt;/MediaConfig&gt;</c>.
    /// </summary>
    public static class MediaConfigReader
    {
        public const string DefaultMediaFolderName = "Media";

        public const string ConfigurationFileName = "mediaconfig.xml";

        /// <summary>
        /// The media root: the path in the configuration file when it holds one, otherwise the
        /// default folder.
        /// </summary>
        public static string GetMediaPath(string centralPath)
        {
            var configurationPath = GetMediaConfigurationXmlPath(centralPath);
            if (System.IO.File.Exists(configurationPath))
            {
                var mediaPath = XDocument.Load(configurationPath).Root?.Element("MediaPath")?.Value;
                if (!string.IsNullOrWhiteSpace(mediaPath))
                {
                    return mediaPath.Trim();
                }
            }

            return GetDefaultMediaPath(centralPath);
        }

        /// <summary>
        /// The configuration file; it sits in the default media folder.
        /// </summary>
        public static string GetMediaConfigurationXmlPath(string centralPath)
        {
            return Path.Combine(GetDefaultMediaPath(centralPath), ConfigurationFileName);
        }

        private static string GetDefaultMediaPath(string centralPath)
        {
            return Path.Combine(centralPath, DefaultMediaFolderName);
        }
    }
}
