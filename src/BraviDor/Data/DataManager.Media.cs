using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using BraviDor.Data.MediaConfig;
using BraviDor.Data.Threading;

namespace BraviDor.Data
{
    /// <summary>
    /// The media store: a folder per media (named after its id) under the media root, holding
    /// media.xml (vendor, software name, version, language, revision numbers) and a numbered folder
    /// per revision with the installation files.
    /// </summary>
    public partial class DataManager
    {
        private const string MediaFileName = "media.xml";

        private static readonly XmlSerializer MediaSerializer = new XmlSerializer(typeof(MediaInfo));

        /// <summary>
        /// Folders of the media store under the current media root.
        /// </summary>
        public MediaPathResolver MediaPathResolver => new MediaPathResolver(MediaConfigReader.GetMediaPath(GetCentralPath()));

        /// <summary>
        /// Reads the environment <paramref name="environmentId"/> of the central folder into
        /// <see cref="Environment"/>, replacing the one held, so that its packages and the media
        /// revisions they use can be looked at. An environment whose header cannot be read gives an
        /// empty environment.
        /// </summary>
        public void ReadEnvironmentMedia(Guid environmentId)
        {
            var path = Path.Combine(GetCentralPath(), environmentId.ToString());
            var environment = LoadEnvironment(environmentId, path) ?? new Environment { Id = environmentId, Path = path };
            lock (_sync)
            {
                Environment = environment;
            }
        }

        /// <summary>
        /// Every media of the store; folders without a readable media.xml are left out.
        /// </summary>
        public List<MediaInfo> ReadMedia()
        {
            var mediaRoot = MediaPathResolver.MediaRootPath;
            var media = new List<MediaInfo>();
            if (!Directory.Exists(mediaRoot))
            {
                return media;
            }

            foreach (var directory in Directory.GetDirectories(mediaRoot))
            {
                var info = ReadMediaInfo(directory, false);
                if (info != null)
                {
                    media.Add(info);
                }
            }

            return media
                .OrderBy(m => m.Vendor, StringComparer.OrdinalIgnoreCase)
                .ThenBy(m => m.SoftwareName, StringComparer.OrdinalIgnoreCase)
                .ThenBy(m => m.Version, StringComparer.OrdinalIgnoreCase)
                .ThenBy(m => m.Language, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// The media described by media.xml in <paramref name="mediaDirectory"/>. When the file is
        /// missing or unreadable this throws if <paramref name="throwIfUnreadable"/> is set and
        /// returns null otherwise.
        /// </summary>
        public MediaInfo ReadMediaInfo(string mediaDirectory, bool throwIfUnreadable)
        {
            var file = Path.Combine(mediaDirectory, MediaFileName);
            try
            {
                MediaInfo media;
                using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    media = (MediaInfo)MediaSerializer.Deserialize(stream);
                }

                media.Path = mediaDirectory;
                media.Revisions = media.Revisions ?? new List<int>();
                return media;
            }
            catch (Exception exception) when (!throwIfUnreadable && (exception is IOException || exception is UnauthorizedAccessException || exception is InvalidOperationException))
            {
                return null;
            }
        }

        /// <summary>
        /// Prepares the import of a media: when the store already has a media with the same vendor,
        /// software name, version and language, <paramref name="media"/> takes its id and revisions;
        /// otherwise a new media is written. Returns the folder of the media's next revision (its
        /// last segment is the revision number); <see cref="MoveFilesTask"/> fills it.
        /// </summary>
        public string GetMediaFolder(MediaInfo media, string sourcePath)
        {
            var existing = ReadMedia().FirstOrDefault(m => m.Equals(media));
            if (existing != null)
            {
                media.Id = existing.Id;
                media.Revisions = existing.Revisions;
            }
            else
            {
                if (media.Id == Guid.Empty)
                {
                    media.Id = Guid.NewGuid();
                }

                media.Revisions = new List<int>();
                WriteMediaInfo(media);
            }

            return GetNextRevisionFolder(media.Id);
        }

        /// <summary>
        /// The folder of the next revision of an existing media.
        /// </summary>
        public string GetRevisionFolder(Guid mediaId, string sourceDir)
        {
            return GetNextRevisionFolder(mediaId);
        }

        /// <summary>
        /// Copies <paramref name="sourcePath"/> (a folder with all it holds, or a single file) into
        /// the revision folder <paramref name="targetDir"/>, reporting progress on the caller's
        /// thread, and then records the revision in media.xml. When cancelled or failed, the partly
        /// filled revision folder is removed and the exception is passed on.
        /// </summary>
        public Task MoveFilesTask(string sourcePath, string targetDir, Action<ProgressInfo> report, CancellationToken token)
        {
            IProgress<ProgressInfo> progress = report == null ? null : new Progress<ProgressInfo>(report);
            return Task.Run(() =>
            {
                try
                {
                    CopyToRevisionFolder(sourcePath, targetDir, progress, token);
                    AddRevision(targetDir);
                }
                catch
                {
                    if (Directory.Exists(targetDir))
                    {
                        Directory.Delete(targetDir, true);
                    }

                    throw;
                }

                progress?.Report(new ProgressInfo { Progress = 100, Text = "Done", Completed = true });
            });
        }

        /// <summary>
        /// Writes media.xml again after the media's details were edited.
        /// </summary>
        public void UpdateMedia(MediaInfo media)
        {
            if (media == null)
            {
                return;
            }

            var stored = ReadMediaInfo(MediaPathResolver.GetImportedMediaDirectoryPath(media.Id), false);
            if (stored != null)
            {
                // The revisions on disk win: another console may have added one meanwhile.
                media.Revisions = stored.Revisions;
            }

            WriteMediaInfo(media);
        }

        /// <summary>
        /// Deletes a revision's folder and takes it out of the media.
        /// </summary>
        public void DeleteRevision(MediaInfo media, int revision)
        {
            var resolver = MediaPathResolver;
            var revisionFolder = resolver.GetImportedMediaRevisionDirectoryPath(media.Id, revision);
            if (Directory.Exists(revisionFolder))
            {
                Directory.Delete(revisionFolder, true);
            }

            var stored = ReadMediaInfo(resolver.GetImportedMediaDirectoryPath(media.Id), false);
            if (stored != null)
            {
                stored.Revisions.Remove(revision);
                WriteMediaInfo(stored);
            }

            media.Revisions?.Remove(revision);
        }

        /// <summary>
        /// Deletes a media with all its revisions.
        /// </summary>
        public void DeleteMedia(MediaInfo media)
        {
            var folder = MediaPathResolver.GetImportedMediaDirectoryPath(media.Id);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The folder of the media revision a package uses; empty when the package has none.
        /// </summary>
        public string GetPackageMediaRevisionPath(MediaRevision mediaRevision)
        {
            return MediaRevision.IsNullOrNotSet(mediaRevision)
                ? string.Empty
                : MediaPathResolver.GetImportedMediaRevisionDirectoryPath(mediaRevision.MediaId, mediaRevision.Revision);
        }

        /// <summary>
        /// Moves the media root to <paramref name="mediaPath"/>, an existing folder this user can
        /// write to; it is stored in the media configuration file.
        /// </summary>
        public void UpdateMediaConfig(string mediaPath)
        {
            if (string.IsNullOrWhiteSpace(mediaPath))
            {
                throw new ArgumentException("No folder was given.");
            }

            mediaPath = mediaPath.Trim();
            if (!Directory.Exists(mediaPath))
            {
                throw new DirectoryNotFoundException($"The folder \"{mediaPath}\" does not exist.");
            }

            var probe = Path.Combine(mediaPath, Guid.NewGuid().ToString("N") + ".tmp");
            try
            {
                System.IO.File.WriteAllText(probe, string.Empty);
                System.IO.File.Delete(probe);
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
            {
                throw new UnauthorizedAccessException($"The folder \"{mediaPath}\" cannot be written to: {exception.Message}", exception);
            }

            var configurationPath = MediaConfigReader.GetMediaConfigurationXmlPath(GetCentralPath());
            Directory.CreateDirectory(Path.GetDirectoryName(configurationPath));
            new System.Xml.Linq.XDocument(
                new System.Xml.Linq.XElement("MediaConfig",
                    new System.Xml.Linq.XElement("MediaPath", mediaPath))).Save(configurationPath);
        }

        private string GetNextRevisionFolder(Guid mediaId)
        {
            var resolver = MediaPathResolver;
            var mediaFolder = resolver.GetImportedMediaDirectoryPath(mediaId);
            var used = new List<int>();
            var stored = ReadMediaInfo(mediaFolder, false);
            if (stored != null)
            {
                used.AddRange(stored.Revisions);
            }

            if (Directory.Exists(mediaFolder))
            {
                foreach (var folder in Directory.GetDirectories(mediaFolder))
                {
                    if (int.TryParse(Path.GetFileName(folder), NumberStyles.None, CultureInfo.InvariantCulture, out var number))
                    {
                        used.Add(number);
                    }
                }
            }

            var next = used.Count == 0 ? 1 : used.Max() + 1;
            return resolver.GetImportedMediaRevisionDirectoryPath(mediaId, next);
        }

        private static void CopyToRevisionFolder(string sourcePath, string targetDir, IProgress<ProgressInfo> progress, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            List<KeyValuePair<string, string>> files;
            if (System.IO.File.Exists(sourcePath))
            {
                files = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>(sourcePath, Path.Combine(targetDir, Path.GetFileName(sourcePath)))
                };
            }
            else if (Directory.Exists(sourcePath))
            {
                var root = Path.GetFullPath(sourcePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                files = Directory.GetFiles(root, "*", SearchOption.AllDirectories)
                    .Select(file => new KeyValuePair<string, string>(file, Path.Combine(targetDir, file.Substring(root.Length + 1))))
                    .ToList();
                foreach (var directory in Directory.GetDirectories(root, "*", SearchOption.AllDirectories))
                {
                    Directory.CreateDirectory(Path.Combine(targetDir, directory.Substring(root.Length + 1)));
                }
            }
            else
            {
                throw new FileNotFoundException($"\"{sourcePath}\" does not exist.", sourcePath);
            }

            Directory.CreateDirectory(targetDir);
            var totalBytes = files.Sum(file => new FileInfo(file.Key).Length);
            long copiedBytes = 0;
            var lastPercentage = -1;
            var buffer = new byte[81920];
            foreach (var file in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file.Value));
                using (var source = new FileStream(file.Key, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (var target = new FileStream(file.Value, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    int read;
                    while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        token.ThrowIfCancellationRequested();
                        target.Write(buffer, 0, read);
                        copiedBytes += read;
                        var percentage = totalBytes == 0 ? 100 : (int)(copiedBytes * 100 / totalBytes);
                        if (percentage != lastPercentage)
                        {
                            lastPercentage = percentage;
                            progress?.Report(new ProgressInfo { Progress = percentage, Text = Path.GetFileName(file.Key) });
                        }
                    }
                }
            }

            token.ThrowIfCancellationRequested();
        }

        private void AddRevision(string revisionFolder)
        {
            var mediaFolder = Path.GetDirectoryName(revisionFolder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
            var revision = int.Parse(Path.GetFileName(revisionFolder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)), NumberStyles.None, CultureInfo.InvariantCulture);
            var media = ReadMediaInfo(mediaFolder, true);
            if (!media.Revisions.Contains(revision))
            {
                media.Revisions.Add(revision);
                media.Revisions.Sort();
            }

            WriteMediaInfo(media);
        }

        private void WriteMediaInfo(MediaInfo media)
        {
            var folder = MediaPathResolver.GetImportedMediaDirectoryPath(media.Id);
            Directory.CreateDirectory(folder);
            var file = Path.Combine(folder, MediaFileName);
            var temporary = file + ".tmp";
            using (var stream = new FileStream(temporary, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                MediaSerializer.Serialize(stream, media);
            }

            if (System.IO.File.Exists(file))
            {
                System.IO.File.Delete(file);
            }

            System.IO.File.Move(temporary, file);
            media.Path = folder;
        }
    }
}
