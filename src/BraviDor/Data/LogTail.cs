using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace BraviDor.Data
{
    /// <summary>
    /// Follows the newest log file of a folder: once started, it hands over the lines already in
    /// the file and then, every second, the lines written since, moving on to a newer file when one
    /// appears. Lines are handed over with the file's name; the last argument tells whether they
    /// are older than those handed over before (to be put in front).
    /// </summary>
    public class LogTail : IDisposable
    {
        private const string SystemScheduledPrefix = "SystemScheduled";

        private static readonly TimeSpan PollInterval = TimeSpan.FromSeconds(1);

        private readonly string _folderPath;

        private readonly Action<string, IEnumerable<string>, bool> _append;

        private readonly object _sync = new object();

        private readonly object _readSync = new object();

        private System.Threading.Timer _timer;

        private volatile bool _ignoreSystemScheduled;

        private volatile bool _olderLinesFirst;

        private string _currentFile;

        private long _offset;

        private Encoding _encoding;

        private string _partialLine = string.Empty;

        public LogTail(string folderPath, Action<string, IEnumerable<string>, bool> append)
        {
            _folderPath = folderPath;
            _append = append;
        }

        public void Start()
        {
            lock (_sync)
            {
                if (_timer == null)
                {
                    _timer = new System.Threading.Timer(OnTick, null, TimeSpan.Zero, PollInterval);
                }
                else
                {
                    _timer.Change(TimeSpan.Zero, PollInterval);
                }
            }
        }

        public void Stop()
        {
            lock (_sync)
            {
                _timer?.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        /// <summary>
        /// From now on files whose name starts with "SystemScheduled" are not followed; when the
        /// current file is one, the newest other file is read instead and its lines are handed over
        /// to be put in front.
        /// </summary>
        public void IgnoreSystemScheduledEvent()
        {
            _ignoreSystemScheduled = true;
            _olderLinesFirst = true;
            Poll();
        }

        public void Dispose()
        {
            lock (_sync)
            {
                _timer?.Dispose();
                _timer = null;
            }
        }

        private void OnTick(object state)
        {
            Poll();
        }

        private void Poll()
        {
            if (!Monitor.TryEnter(_readSync))
            {
                return;
            }

            try
            {
                var newest = FindNewestFile();
                if (newest == null)
                {
                    return;
                }

                var prepend = false;
                if (!string.Equals(newest, _currentFile, StringComparison.Ordinal))
                {
                    prepend = _olderLinesFirst && _currentFile != null;
                    _currentFile = newest;
                    _offset = 0;
                    _encoding = null;
                    _partialLine = string.Empty;
                }

                _olderLinesFirst = false;
                var lines = ReadNewLines();
                if (lines.Count > 0)
                {
                    // Lines put in front are inserted one by one at the top, so they are handed over
                    // last line first to keep their order.
                    if (prepend)
                    {
                        lines.Reverse();
                    }

                    _append(Path.GetFileName(_currentFile), lines, prepend);
                }
            }
            catch (IOException)
            {
                // The file was being replaced or removed; the next tick reads it again.
            }
            catch (UnauthorizedAccessException)
            {
                // Not readable right now; the next tick tries again.
            }
            finally
            {
                Monitor.Exit(_readSync);
            }
        }

        private string FindNewestFile()
        {
            if (string.IsNullOrEmpty(_folderPath) || !Directory.Exists(_folderPath))
            {
                return null;
            }

            return new DirectoryInfo(_folderPath).GetFiles()
                .Where(file => !_ignoreSystemScheduled || !file.Name.StartsWith(SystemScheduledPrefix, StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(file => file.LastWriteTimeUtc)
                .ThenByDescending(file => file.Name, StringComparer.Ordinal)
                .Select(file => file.FullName)
                .FirstOrDefault();
        }

        private List<string> ReadNewLines()
        {
            string text;
            using (var stream = new FileStream(_currentFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            {
                if (stream.Length < _offset)
                {
                    // The file was truncated or rewritten: read it again from the start.
                    _offset = 0;
                    _encoding = null;
                    _partialLine = string.Empty;
                }

                if (stream.Length == _offset)
                {
                    return new List<string>();
                }

                stream.Seek(_offset, SeekOrigin.Begin);
                using (var reader = new StreamReader(stream, _encoding ?? Encoding.UTF8, _encoding == null, 4096, true))
                {
                    text = reader.ReadToEnd();
                    _encoding = reader.CurrentEncoding;
                }

                _offset = stream.Position;
            }

            text = _partialLine + text;
            var parts = text.Replace("\r\n", "\n").Split('\n');

            // The last part is a line still being written (or empty after a final line break).
            _partialLine = parts[parts.Length - 1];
            return parts.Take(parts.Length - 1).ToList();
        }
    }
}
