// Stands in, for GetLastWriteTime, for reading a key's last write time from the registry of a
// managed computer, which Mono's registry does not give: the time is reported as unknown
// (DateTime.MinValue, the value an item keeps when the time cannot be read).
using System;
using System.Configuration;

namespace BraviDor.Data
{
    /// <summary>
    /// Machine settings: the central path that holds the environments and the media store.
    /// </summary>
    public static class Registry
    {
        private static string _centralPath;

        /// <summary>
        /// The central path; unless set (by the program's start or a test) it is the application
        /// setting "CentralPath".
        /// </summary>
        public static string CentralPath
        {
            get => _centralPath ?? ConfigurationManager.AppSettings["CentralPath"];
            set => _centralPath = value;
        }

        public static string GetCentralPath()
        {
            return CentralPath;
        }

        /// <summary>
        /// When the registry key <paramref name="keyName"/> was last written on computer
        /// <paramref name="computerName"/>: unknown here, see the note at the top of the file.
        /// </summary>
        public static DateTime GetLastWriteTime(string keyName, string computerName)
        {
            return DateTime.MinValue;
        }
    }
}
