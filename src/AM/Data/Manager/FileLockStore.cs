using System;
using System.Xml.Serialization;
using BraviDor.Data.FileLocking;

namespace AM.Data.Manager
{
    /// <summary>
    /// The lock files of an environment: one file per locked object, holding who took the lock,
    /// on which machine, and until when it holds.
    /// </summary>
    internal static class FileLockStore
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(FileLock));

        /// <summary>
        /// The lock in the file, or null when there is none or it cannot be read (a damaged lock
        /// file does not keep anyone from editing).
        /// </summary>
        public static FileLock Read(string path)
        {
            if (!System.IO.File.Exists(path))
            {
                return null;
            }

            try
            {
                using (var stream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite | System.IO.FileShare.Delete))
                {
                    return (FileLock)Serializer.Deserialize(stream);
                }
            }
            catch (Exception exception) when (exception is System.IO.IOException || exception is InvalidOperationException || exception is UnauthorizedAccessException)
            {
                return null;
            }
        }

        public static void Write(string path, FileLock fileLock)
        {
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            using (var stream = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
            {
                Serializer.Serialize(stream, fileLock);
            }
        }

        public static bool IsOwnedBy(FileLock fileLock, string user, string machine)
        {
            return fileLock != null
                && string.Equals(fileLock.User, user, StringComparison.OrdinalIgnoreCase)
                && string.Equals(fileLock.Machine, machine, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsActive(FileLock fileLock, DateTime utcNow)
        {
            return fileLock != null && fileLock.ExpiresUtc > utcNow;
        }

        public static string Describe(FileLock fileLock)
        {
            return fileLock == null ? string.Empty : $"{fileLock.User} on {fileLock.Machine}";
        }
    }
}
