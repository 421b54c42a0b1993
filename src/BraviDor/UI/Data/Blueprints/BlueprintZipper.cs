/*
 * Writes a blueprint archive with DotNetZip: it serializes the blueprint to XML, then registers
 * entries for the description, each package's imported files and, when ExportMedia is set, each
 * distinct media revision. Files come from a folder on disk when one is available, otherwise they
 * are copied from the archive the blueprint was read from. OpenSource keeps that archive open
 * until the save ends, because entry delegates read their data only during zip.Save. Every add
 * step skips a name the new archive already holds, so the first source to supply an entry wins.
 * The archive is saved to a .tmp file, moved over the target, and any leftover temporary file is
 * deleted in the finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using AM.Services.Synchronization;
using BraviDor.Data.Threading;
using Ionic.Zip;

namespace BraviDor.UI.Data.Blueprints
{
    /// <summary>
    /// Writes a blueprint to its archive (<see cref="AMBlueprint.Location"/>): blueprint.xml, the
    /// imported files of each package under Files/&lt;package id&gt;/ and, when media are
    /// exported, each media revision under Media/&lt;media id&gt;/&lt;revision&gt;/ with the
    /// media's media.xml. The archive is first written beside the target and then put in its
    /// place, so a blueprint can be written over the archive it was read from.
    /// </summary>
    public class BlueprintZipper
    {
        private const string MediaFileName = "media.xml";

        private readonly AMBlueprint _blueprint;

        internal BlueprintZipper(AMBlueprint blueprint)
        {
            _blueprint = blueprint;
        }

        /// <summary>
        /// Raised, on the writing thread, when the zipper starts a stage or an item.
        /// </summary>
        public event EventHandler<TaskChangedEventArgs> TaskChanged;

        /// <summary>
        /// Writes the archive. Cancelling throws <see cref="OperationCanceledException"/> and
        /// leaves no archive behind (an archive written before stays as it was).
        /// </summary>
        public void SaveToZip(AMProgress progress, CancellationToken token)
        {
            var target = Path.GetFullPath(_blueprint.Location);
            // Saving to target + ".tmp" and moving afterwards means a failure or cancel during
            // zip.Save leaves any existing archive at target as it was.
            var temporary = target + ".tmp";
            try
            {
                OnTaskChanged("Preparing the blueprint", null, null);
                // The description is built before any archive work, so a serialization error stops
                // the save before any file is touched.
                var description = new XDocument(new XDeclaration("1.0", "utf-8", null), BlueprintXml.ToElement(_blueprint)).ToString();
                token.ThrowIfCancellationRequested();

                using (var source = OpenSource())
                using (var zip = new ZipFile(Encoding.UTF8))
                {
                    zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
                    // The bytes carry no byte-order mark, while the declaration still names utf-8.
                    zip.AddEntry(BlueprintXml.EntryName, new UTF8Encoding(false).GetBytes(description));

                    OnTaskChanged("Collecting package files", null, null);
                    foreach (var package in _blueprint.Packages)
                    {
                        token.ThrowIfCancellationRequested();
                        OnTaskChanged("Collecting package files", "Package", package.Name);
                        AddPackageFiles(zip, source, package);
                    }

                    if (_blueprint.ExportMedia)
                    {
                        OnTaskChanged("Collecting media", null, null);
                        // Several packages can share one revision, so grouping by media id and
                        // revision number keeps the first storage of each pair and adds each
                        // revision folder once; storages without MediaInfo are skipped.
                        foreach (var storage in _blueprint.PackageMediaStorage.Select(t => t.Item3).Where(m => m.MediaInfo != null)
                                     .GroupBy(m => new { m.MediaInfo.Id, m.RevisionNo }).Select(g => g.First()))
                        {
                            token.ThrowIfCancellationRequested();
                            OnTaskChanged("Collecting media", "Media", $"{storage.MediaInfo} ({storage.RevisionNo})");
                            AddMedia(zip, source, storage.MediaInfo.Id, storage.RevisionNo);
                        }
                    }

                    OnTaskChanged("Writing the archive", null, null);
                    // Progress counts entries written against entries registered, so the count is
                    // taken only after every entry has been added.
                    progress.TotalCount = zip.Count;
                    zip.SaveProgress += (sender, e) =>
                    {
                        if (token.IsCancellationRequested)
                        {
                            // Cancel stops zip.Save, and then the ThrowIfCancellationRequested
                            // after the using block raises OperationCanceledException while
                            // finally removes the partial temporary file.
                            e.Cancel = true;
                            return;
                        }

                        if (e.EventType == ZipProgressEventType.Saving_BeforeWriteEntry)
                        {
                            OnTaskChanged("Writing the archive", "Adding", e.CurrentEntry.FileName);
                        }
                        else if (e.EventType == ZipProgressEventType.Saving_AfterWriteEntry)
                        {
                            progress.CurrentCount = e.EntriesSaved;
                            progress.Report("Writing the archive", false);
                        }
                    };

                    // The entry delegates run here, reading disk files and the source archive, so
                    // the using block must still be open.
                    zip.Save(temporary);
                }

                token.ThrowIfCancellationRequested();
                if (System.IO.File.Exists(target))
                {
                    // File.Move throws when the destination exists, so the old archive is deleted
                    // first.
                    System.IO.File.Delete(target);
                }

                System.IO.File.Move(temporary, target);
                progress.CurrentCount = progress.TotalCount;
                progress.Report("Blueprint saved", true);
                OnTaskChanged("Finished", null, null);
            }
            finally
            {
                if (System.IO.File.Exists(temporary))
                {
                    System.IO.File.Delete(temporary);
                }
            }
        }

        /// <summary>
        /// The archive the blueprint was read from, kept open while the new one is written because
        /// entries are copied from it; null when there is none.
        /// </summary>
        private ZipFile OpenSource()
        {
            var path = _blueprint.SourcePath;
            // A null result is allowed: CopyEntries and AddMedia check for it and then copy
            // nothing from an archive.
            return string.IsNullOrEmpty(path) || !System.IO.File.Exists(path) ? null : ZipFile.Read(path);
        }

        private static void AddPackageFiles(ZipFile zip, ZipFile source, UiPackage package)
        {
            var entryFolder = AMBlueprint.FilesFolder(package.Id);
            // A set FilesFolder is the only source for the package's files: if the folder is
            // missing, the package gets no files and nothing falls back to the source archive.
            if (package.FilesFolder != null)
            {
                if (Directory.Exists(package.FilesFolder))
                {
                    AddFolder(zip, package.FilesFolder, entryFolder);
                }

                return;
            }

            // Copies every source entry under the package's Files folder prefix.
            CopyEntries(zip, source, entryFolder);
        }

        /// <summary>
        /// The revision from the media store when it has it, otherwise from the archive read.
        /// </summary>
        private static void AddMedia(ZipFile zip, ZipFile source, Guid mediaId, int revision)
        {
            var resolver = UIDataController.Controller.Manager.MediaPathResolver;
            var mediaFolder = resolver.GetImportedMediaDirectoryPath(mediaId);
            var revisionFolder = resolver.GetImportedMediaRevisionDirectoryPath(mediaId, revision);
            var mediaFile = Path.Combine(mediaFolder, MediaFileName);
            var mediaEntry = AMBlueprint.MediaFolder(mediaId) + MediaFileName;

            if (Directory.Exists(revisionFolder))
            {
                // media.xml is shared by all revisions of a media, so it is added only when no
                // earlier revision put it in the archive.
                if (System.IO.File.Exists(mediaFile) && zip[mediaEntry] == null)
                {
                    zip.AddEntry(mediaEntry, System.IO.File.ReadAllBytes(mediaFile));
                }

                AddFolder(zip, revisionFolder, AMBlueprint.MediaRevisionFolder(mediaId, revision));
                return;
            }

            // No revision folder on disk: media.xml and the revision's entries come from the
            // source archive instead.
            if (source != null && zip[mediaEntry] == null && source[mediaEntry] != null)
            {
                CopyEntry(zip, source[mediaEntry]);
            }

            CopyEntries(zip, source, AMBlueprint.MediaRevisionFolder(mediaId, revision));
        }

        private static void AddFolder(ZipFile zip, string folder, string entryFolder)
        {
            // Sorting with an ordinal comparison makes entries go in the same order on every save.
            foreach (var file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                // For folder C:\p\Files and file C:\p\Files\sub\a.txt, relative is "sub/a.txt",
                // and the entry name becomes entryFolder followed by "sub/a.txt".
                var relative = file.Substring(folder.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                    .Replace(Path.DirectorySeparatorChar, '/');
                var entryName = entryFolder + relative;
                if (zip[entryName] == null)
                {
                    // The file is opened only when zip.Save writes the entry, so it must still
                    // exist at that point.
                    zip.AddEntry(entryName, (name, stream) =>
                    {
                        using (var input = System.IO.File.OpenRead(file))
                        {
                            input.CopyTo(stream);
                        }
                    });
                }
            }
        }

        private static void CopyEntries(ZipFile zip, ZipFile source, string entryFolder)
        {
            if (source == null)
            {
                return;
            }

            // Directory entries are skipped and the prefix is matched case-insensitively; ToList
            // takes a snapshot before any entries are added.
            foreach (var entry in source.Entries.Where(e => !e.IsDirectory && e.FileName.StartsWith(entryFolder, StringComparison.OrdinalIgnoreCase)).ToList())
            {
                if (zip[entry.FileName] == null)
                {
                    CopyEntry(zip, entry);
                }
            }
        }

        private static void CopyEntry(ZipFile zip, ZipEntry entry)
        {
            zip.AddEntry(entry.FileName, (name, stream) =>
            {
                using (var input = entry.OpenReader())
                {
                    input.CopyTo(stream);
                }
            });
        }

        private void OnTaskChanged(string stage, string detailedAction, object actionItem)
        {
            // Handlers run synchronously on the saving thread, including calls made from inside
            // the SaveProgress handler.
            TaskChanged?.Invoke(this, new TaskChangedEventArgs
            {
                TaskStage = stage,
                DetailedAction = detailedAction,
                ActionItem = actionItem
            });
        }
    }
}
