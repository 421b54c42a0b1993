// Stands in for finding the logging folder on a managed computer (which these machines cannot
// reach): the folder comes from the application setting "LoggingFolder", a path in which "{0}"
// is replaced by the computer name. Without the setting no folder is known.
using System.Configuration;
using System.Threading.Tasks;

namespace BraviDor.Data
{
    /// <summary>
    /// Where managed computers keep their files.
    /// </summary>
    public static class DataFilePath
    {
        private static string _loggingFolder;

        /// <summary>
        /// The logging folder of a computer, with "{0}" for its name; unless set it is the
        /// application setting "LoggingFolder".
        /// </summary>
        public static string LoggingFolder
        {
            get => _loggingFolder ?? ConfigurationManager.AppSettings["LoggingFolder"];
            set => _loggingFolder = value;
        }

        /// <summary>
        /// The logging folder of the computer, or null when none is known.
        /// </summary>
        public static Task<string> GetLoggingFolder(string computerName)
        {
            var format = LoggingFolder;
            return Task.FromResult(string.IsNullOrEmpty(format) || string.IsNullOrEmpty(computerName)
                ? null
                : string.Format(format, computerName));
        }
    }
}
