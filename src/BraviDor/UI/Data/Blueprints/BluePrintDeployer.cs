/*
 * Imports a blueprint from a zip archive and, if the caller asks, deploys it to computers. Start
 * saves package categories and collections, extracts package files and media, and adds and removes
 * computers. Deploy then groups the collections that have computers by order number and runs the
 * groups one after another. Within a group the collections run at the same time, and each one
 * starts its computers sequentially, in parallel, or first one then the rest, polling their status
 * every CheckTimeSec seconds. A failure calls CancelDeployment, which sets IsFailed, cancels
 * computers still waiting and stops later groups, and Start then throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using BraviDor.Data;
using BraviDor.Data.Types;
using BraviDor.PowerShellHost;
using BraviDor.UI.Controls.AMWizards;
using BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;
using BraviDor.UI.Controls.AMWizards.Blueprint.Views.Import;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Controls.PSHostUI;
using BraviDor.UI.Data;
using BraviDor.Utilities.Windows;
using Ionic.Zip;

namespace BraviDor.UI.Data.Blueprints
{
    /// <summary>
    /// IsFailed and each UiComputer's status fields are written from pool threads started by
    /// DeployCollectionGroup and WaitForComputers, and read by the polling loops.
    /// </summary>
    public class BluePrintDeployer
    {
        private readonly AMBlueprint _blueprint;
        private readonly BlueprintProgressPage _progressPage;
        private readonly IBlueprintImportCallbackHandler _callback;
        private readonly CancellationToken _cancellationToken;

        /// <summary>
        /// Minutes a computer's status may stay unchanged before FailIfTimedOut fails it.
        /// </summary>
        private const int MaxTimeOutMin = 20;
        /// <summary>
        /// Seconds between polling rounds in WaitForComputers, so a stalled computer is failed at
        /// most one round after its timeout passes.
        /// </summary>
        private const int CheckTimeSec = 10;
        
        /// <summary>
        /// The ready text is matched exactly, and the error text is matched as a case-insensitive
        /// prefix of the status read from the manager.
        /// </summary>
        private readonly string _statusInfoError = WizardMessages.BpBluePrintDeployer_StatusInfoError;
        private readonly string _statusInfoReady = WizardMessages.BpBluePrintDeployer_StatusInfoReady;

        /// <summary>
        /// Receives a computer and a progress message; the callback may be null, and
        /// UpdateComputerDeploymentStatus then skips it.
        /// </summary>
        public delegate void UpdateComputerStatus(UiComputer computer, string message);
        private readonly UpdateComputerStatus _updateComputerStatus;

        /// <summary>
        /// Set only by CancelDeployment and cleared only at the start of Start; Deploy checks it
        /// before each group.
        /// </summary>
        private bool IsFailed { get; set; }

        internal BluePrintDeployer(BlueprintProgressPage progressPage, IBlueprintImportCallbackHandler callback,
            UpdateComputerStatus updateComputerStatus, CancellationToken cancellationToken)
        {
            _blueprint = callback.Blueprint;
            _callback = callback;
            _progressPage = progressPage;
            _updateComputerStatus = updateComputerStatus;
            _cancellationToken = cancellationToken;
        }

        /// <summary>
        /// The import always runs, and deployment only runs when DeployBlueprint is set. A
        /// cancellation raised during import or deployment propagates out of this method as an
        /// OperationCanceledException.
        /// </summary>
        public async Task Start()
        {
            IsFailed = false;
            var collections = _blueprint.GetCollections();

            var zip = ZipFile.Read(_callback.FilePath);
            ImportBlueprint(collections, zip);

            if (_callback.DeployBlueprint)
            {
                await Deploy(collections);

                // IsFailed here means at least one computer failed, so the caller gets an
                // exception even though Deploy itself returned normally.
                if (IsFailed)
                {
                    throw new Exception(WizardMessages.BpBluePrintDeployer_ImportBlueprintException);
                }
            }
        }

        /// <summary>
        /// Progress is the floored share of items done. For three items it reports 33, 66 and 100.
        /// An empty list adds no status line. The token is checked before each item, so items
        /// already handled stay saved when a cancellation stops the loop.
        /// </summary>
        private void InvokeTask<T>(List<T> list, Action<T> importAction, string statusMessage)
        {
            int count = list.Count;
            if (count > 0)
            {
                _progressPage.AddStatus(statusMessage);
                int processedListCount = 0;
                foreach (var item in list)
                {
                    _cancellationToken.ThrowIfCancellationRequested();

                    importAction.Invoke(item);
                    processedListCount += 1;
                    double percentage = Math.Floor((float) processedListCount / count * 100);
                    _progressPage.SetTaskPercentage((int) percentage);
                }
            }
        }

        /// <summary>
        /// The steps run in this fixed order: categories, collections, package files, media, then
        /// computer additions and removals.
        /// </summary>
        private void ImportBlueprint(List<UiCollection> uiCollections, ZipFile zip)
        {
            InvokeTask(_blueprint.PackageCategories, obj => obj.Save(), WizardMessages.BpBluePrintDeployer_ImportPackageCategories);
            InvokeTask(uiCollections, (col) =>
            {
                ResolveCollectionLinkValues(col);
                col.Save();
            }, WizardMessages.BpBluePrintDeployer_ImportCollections);
            ImportFiles(zip);
            ImportMedia(zip);
            AddRemoveComputers();
        }

        /// <summary>
        /// Only links of this collection whose property is not None and whose collection has
        /// computers are resolved. This runs before Save in ImportBlueprint.
        /// </summary>
        private void ResolveCollectionLinkValues(UiCollection collection)
        {
            foreach (var collectionLink in _blueprint.CollectionLinks.Where(cl => cl.Collection.Id == collection.Id && cl.Property != CollectionLinkProperty.None 
                && cl.Collection.Computers.Any()))
            {
                _blueprint.SetValueForCollectionLink(collectionLink, true);
            }
        }
        
        /// <summary>
        /// Any exception, including a cancellation thrown inside InvokeTask, is written to the
        /// console and swallowed. It ends the file loop, but the import continues with media.
        /// </summary>
        private void ImportFiles(ZipFile zip)
        {
            try
            {
                // The bare "Files/" directory entry is excluded so that only real entries are
                // extracted.
                var filesEntries = zip.Entries.Where(e => e.FileName.StartsWith("Files/") && !e.FileName.Equals("Files/", StringComparison.OrdinalIgnoreCase)).ToList();
                InvokeTask(filesEntries, ImportFile, WizardMessages.BpBluePrintDeployer_ImportFile);
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// An entry under a package folder goes to config/packages/&lt;guid&gt;/Files under the
        /// manager's central path. Any other entry goes to config under the registry central path.
        /// </summary>
        private void ImportFile(ZipEntry entry)
        {
            var packageGuid = GetPackageGuidFromFilePath(entry.FileName);
            var filesRootDirectory = Path.Combine(Registry.GetCentralPath(), UIDataController.Controller.Environment.Id.ToString(), "config");
            var packageRootDirectory = string.IsNullOrEmpty(packageGuid) ? filesRootDirectory
                : Path.Combine(UIDataController.Controller.Manager.GetCentralPath(), UIDataController.Controller.Environment.Id.ToString(),
                    "config", "packages", packageGuid, "Files");

            // Setting the name to the bare file name drops the archive folders. For example,
            // "Files/<guid>/sub/a.txt" lands as a.txt directly in the package Files directory.
            entry.FileName = Path.GetFileName(entry.FileName);
            entry.Extract(packageRootDirectory, ExtractExistingFileAction.OverwriteSilently);
        }

        /// <summary>
        /// Returns the folder name only when characters 5 through 42 are "/", a 36-character
        /// lowercase GUID and "/". For example,
        /// "Files/0a1b2c3d-0000-1111-2222-333344445555/setup.msi" yields the GUID, while
        /// "Files/readme.txt" is shorter than 43 characters and yields an empty string.
        /// </summary>
        private string GetPackageGuidFromFilePath(string path)
        {
            if (!string.IsNullOrEmpty(path) && path.Length >= 43)
            {
                const string pattern = "^/[a-z0-9]{8}-[a-z0-9]{4}-[a-z0-9]{4}-[a-z0-9]{4}-[a-z0-9]{12}/$";
                Regex regex = new Regex(pattern);
                // With a start and length, ^ and $ anchor to this 38-character slice rather than
                // to the whole path.
                var match = regex.Match(path, 5, 38);
                if (match.Success)
                {
                    return match.Value.Trim('/');
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Media entries keep their archive path, such as "Media/x", under the central path. An
        /// entry is skipped unless it resolves inside that directory, but it still counts toward
        /// progress.
        /// </summary>
        private void ImportMedia(ZipFile zip)
        {
            if (_blueprint.ExportMedia && zip != null)
            {
                var mediaRootDirectory = Registry.GetCentralPath();
                var mediaEntries = zip.Entries.Where(e => e.FileName.StartsWith("Media/") && !e.FileName.Equals("Media/", StringComparison.OrdinalIgnoreCase)).ToList();
                InvokeTask(mediaEntries, (entry) =>
                {
                    if (!IsInsideDirectory(mediaRootDirectory, entry.FileName))
                    {
                        return;
                    }
                    entry.Extract(mediaRootDirectory, ExtractExistingFileAction.OverwriteSilently);
                }, WizardMessages.BpBluePrintDeployer_ImportMedia);
            }
        }

        /// <summary>
        /// For example, with base C:\c the prefix is C:\c\, and the entry "Media/../../x" resolves
        /// to C:\x, so the result is false. The trailing separator keeps C:\c2\... from matching
        /// C:\c. A rooted entry name replaces the base in Path.Combine and is judged by its own
        /// path.
        /// </summary>
        private static bool IsInsideDirectory(string baseDirectory, string entryName)
        {
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory);
            var fullPath = Path.GetFullPath(Path.Combine(basePath, entryName));
            var prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
            return fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A computer is added only if no computer in the environment has its Id, so importing
        /// twice does not add it twice. Removals are not checked.
        /// </summary>
        private void AddRemoveComputers()
        {
            InvokeTask(_callback.AddedComputers, (computer) =>
            {
                if (UIDataController.Controller.Environment.Computers.All(c => c.Id != computer.Id))
                {
                    UIDataController.Controller.Manager.AddComputer(computer);
                }
            }, WizardMessages.BpBluePrintDeployer_ManagerAddComputer);
            InvokeTask(_callback.RemovedComputers, (computer) =>
            {
                UIDataController.Controller.Manager.DeleteComputer(computer);
            }, WizardMessages.BpBluePrintDeployer_ManagerDeleteComputer);
        }

        private async Task Deploy(List<UiCollection> uiCollections)
        {
            // GroupBy keeps the order in which each OrderNumber first appears rather than sorting.
            // For example, orders 2, 1, 2 give group 2 first, then group 1.
            var groupedCollectionsByOrder = uiCollections.Where(c => c.Computers.Any()).GroupBy(c => c.OrderNumber).Select(g => new { Order = g.Key, Collections = g.ToList() }).ToList();
            // Every computer is reset to NotDeployed before any work starts, so that
            // CancelDeployment can later mark the ones not yet started as Canceled.
            foreach (var computer in groupedCollectionsByOrder.SelectMany(groupedCollection => groupedCollection.Collections, (groupedCollection, collection) => new { groupedCollection, collection }).SelectMany(a => a.collection.Computers, (a, computer) => computer))
            {
                computer.DeploymentStatus = DeploymentStatus.NotDeployed;
                UpdateComputerDeploymentStatus(computer);
            }

            // TakeWhile reads IsFailed again before each group, so a failure stops later groups
            // but not the group already running.
            foreach (var groupedCollection in groupedCollectionsByOrder.TakeWhile(groupedCollection => !IsFailed))
            {
                await DeployCollectionGroup(groupedCollection.Collections);
            }
        }

        private async Task DeployCollectionGroup(List<UiCollection> collections)
        {
            await Task.Run(() =>
            {
                // DeployCollection is not awaited. The collections in a group run at the same
                // time, and the loop below polls IsProcessed each second until all of them are
                // done, the deployment is cancelled or one of them throws.
                var deployments = new List<Task>();
                foreach (var collection in collections)
                {
                    _cancellationToken.ThrowIfCancellationRequested();
                    
                    var collection1 = collection;
                    deployments.Add(DeployCollection(collection1));
                }

                while (true)
                {
                    if (collections.All(c => c.IsProcessed))
                        break;

                    _cancellationToken.ThrowIfCancellationRequested();
                    // GetResult rethrows the faulted task's own exception, which ends the loop and
                    // surfaces from Start through the awaits.
                    deployments.FirstOrDefault(d => d.IsFaulted)?.GetAwaiter().GetResult();
                    Thread.Sleep(1000);
                }
            });
        }

        /// <summary>
        /// Computers without a Computer record are skipped. A DeploymentOrder outside the three
        /// cases deploys nothing.
        /// </summary>
        private async Task DeployCollection(UiCollection collection)
        {
            var uiComputers = collection.Computers.Where(pc => pc.Computer != null).ToList();
            switch (collection.DeploymentOrder)
            {
                case ComputerDeploymentOrder.AllSequental:
                    await DeploySequentially(uiComputers);
                    break;
                case ComputerDeploymentOrder.FirstSequentiallyRestParallel:
                    await DeployFirstSequentiallyRestParallel(uiComputers);
                    break;
                case ComputerDeploymentOrder.AllParallel:
                    await DeployParallel(uiComputers);
                    break;
            }
        }

        /// <summary>
        /// Each computer must be processed before the next one starts.
        /// </summary>
        private async Task DeploySequentially(List<UiComputer> computers)
        {
            foreach (var computer in computers)
            {
                DeployComputer(computer);
                await WaitForComputers(new List<UiComputer> { computer });
            }
        }

        private async Task DeployParallel(List<UiComputer> computers)
        {
            if (!computers.Any()) return;

            foreach (var computer in computers)
            {
                DeployComputer(computer);
            }
            await WaitForComputers(computers);
        }

        /// <summary>
        /// For computers A, B, C and D, A runs alone and is waited for, then B, C and D start
        /// together.
        /// </summary>
        private async Task DeployFirstSequentiallyRestParallel(List<UiComputer> computers)
        {
            if (!computers.Any()) return;

            await DeploySequentially(new List<UiComputer> { computers.First() });
            await DeployParallel(computers.Skip(1).ToList());
        }

        /// <summary>
        /// Runs synchronously, so powerShell.Invoke blocks the caller until the remote script
        /// returns. On success the status stays Processing, and only RetrieveComputerStatus sets
        /// Success when the manager reports the ready text.
        /// </summary>
        private void DeployComputer(UiComputer uiComputer)
        {
            _cancellationToken.ThrowIfCancellationRequested();

            // A computer already canceled by an earlier failure is not started.
            if (uiComputer.DeploymentStatus == DeploymentStatus.Canceled) return;

            uiComputer.DeploymentStatus = DeploymentStatus.Processing;
            // The timeout counts from here until the computer reports a status.
            uiComputer.LastStatusTime = DateTime.UtcNow;
            UpdateComputerDeploymentStatus(uiComputer, WizardMessages.BpBluePrintDeployer_ComputerDeploymentStatus);

            var path = UIDataController.Controller.Environment.Path;
            // If the ping fails, the computer fails at once and no remote session is opened.
            if (Connectivity.Ping(uiComputer.Computer.Name)) 
            {
                UpdateComputerDeploymentStatus(uiComputer, WizardMessages.BpBluePrintDeployer_ConnectionTestSucceeded);
                try
                {
                    // The script is run on the remote computer's runspace, using the service
                    // account of the computer's collection.
                    var input = path + "\\Initialize-AM.ps1";
                    var host = new AMPSHost(new AMPSHostUI(), "CustomPSHost");
                    Credentials credentials = UIDataController.Controller.Environment.GetServiceAccount(uiComputer.Computer.CollectionId);
                    var runspace = Connectivity.CreateRunspace(host, uiComputer.Computer.Name, credentials);
                    var powerShell = System.Management.Automation.PowerShell.Create();
                    powerShell.Runspace = runspace;
                    powerShell.AddCommand(input);
                    powerShell.Invoke();
                }
                catch (System.Management.Automation.Remoting.PSRemotingTransportException psEx)
                {
                    // Any ">" characters are removed from the transport message before it goes
                    // into the status text.
                    var transportException = string.Format(Messages.PSTransportingExceptionMessage,
                        uiComputer.Computer.Name, psEx.TransportMessage.Replace(">", ""));

                    uiComputer.DeploymentStatus = DeploymentStatus.Failed;
                    UpdateComputerDeploymentStatus(uiComputer, string.Format("{0}{1}. {2}{3}", 
                        WizardMessages.BpBluePrintDeployer_ConnectionFailed, uiComputer.Computer.Name, 
                        WizardMessages.BpBluePrintDeployer_ErrorID, transportException));
                }
                catch (Exception exception)
                {
                    uiComputer.DeploymentStatus = DeploymentStatus.Failed;
                    UpdateComputerDeploymentStatus(uiComputer, WizardMessages.BpBluePrintDeployer_ErrorMessage + exception.Message);
                }
            }
            else
            {
                uiComputer.DeploymentStatus = DeploymentStatus.Failed;
                UpdateComputerDeploymentStatus(uiComputer, WizardMessages.BpBluePrintDeployer_DeploymentStatusFailed);
            }

            // Any failure on this path cancels every computer still waiting and sets IsFailed.
            if (uiComputer.DeploymentStatus == DeploymentStatus.Failed)
            {
                CancelDeployment();
            }
        }

        /// <summary>
        /// Each round starts a status read for every computer without awaiting it, then sleeps. A
        /// read slower than a round can overlap the next one. The loop ends only when all computers
        /// are processed or cancellation throws.
        /// </summary>
        private async Task WaitForComputers(List<UiComputer> computers)
        {
            await Task.Run(() =>
            {
                while (true)
                {
                    if (computers.All(c => c.IsProcessed))
                        break;

                    _cancellationToken.ThrowIfCancellationRequested();
                    foreach (var computer in computers)
                    {
                        var computer1 = computer;
                        // RetrieveComputerStatus catches its own exceptions, so these unawaited
                        // tasks do not fault.
                        Task.Run(() => { RetrieveComputerStatus(computer1); });
                    }
                    Thread.Sleep(CheckTimeSec * 1000);
                }
            });
        }

        private void RetrieveComputerStatus(UiComputer uiComputer)
        {
            try
            {
                var status = UIDataController.Controller.Manager.ReadComputerStatusOptimized(
                    uiComputer.Computer.Id).Status.Value;

                // After the deployment start, LastStatusTime only moves when the status text
                // changes, so the timeout counts from the last change.
                if (!string.Equals(uiComputer.LastStatusText, status))
                {
                    uiComputer.LastStatusTime = DateTime.UtcNow;
                    uiComputer.LastStatusText = status;
                    // Any other new text only refreshes LastStatusTime and the message, and leaves
                    // DeploymentStatus as it is.
                    if (string.Equals(status, _statusInfoReady))
                    {
                        uiComputer.DeploymentStatus = DeploymentStatus.Success;
                    }
                    else if (!string.IsNullOrEmpty(status) && status.StartsWith(_statusInfoError, StringComparison.OrdinalIgnoreCase))
                    {
                        uiComputer.DeploymentStatus = DeploymentStatus.Failed;
                    }

                    UpdateComputerDeploymentStatus(uiComputer, string.Format("{0} {1}",
                        WizardMessages.BpBluePrintDeployer_NewStatusInfo, status));
                }
                else
                {
                    FailIfTimedOut(uiComputer);
                }
            }
            catch (Exception)
            {
                // A status that cannot be read counts as unchanged, so it times out the same way.
                FailIfTimedOut(uiComputer);
            }
            finally
            {
                // This runs after every read, so a failure from an error status or from a timeout
                // cancels the remaining computers in both cases.
                if (uiComputer.DeploymentStatus == DeploymentStatus.Failed)
                {
                    CancelDeployment();
                }
            }
        }

        /// <summary>
        /// Fails the computer when its status has not changed for MaxTimeOutMin minutes.
        /// </summary>
        private void FailIfTimedOut(UiComputer uiComputer)
        {
            // For example, with a last change at 10:00 the computer fails on the first poll after
            // 10:20, which is about 10:20:10 with 10-second rounds.
            if (uiComputer.LastStatusTime.Add(new TimeSpan(0, MaxTimeOutMin, 0)) < DateTime.UtcNow)
            {
                uiComputer.DeploymentStatus = DeploymentStatus.Failed;
                UpdateComputerDeploymentStatus(uiComputer, string.Format("{0} ({1} {2})",
                    WizardMessages.BpBluePrintDeployer_TimeOut, MaxTimeOutMin, Messages.MinutesAbbreviation));
            }
        }

        /// <summary>
        /// An empty message is passed when only the status value needs refreshing.
        /// </summary>
        private void UpdateComputerDeploymentStatus(UiComputer computer, string message = "")
        {
            if (_updateComputerStatus != null)
            {
                _updateComputerStatus(computer, message);
            }
        }

        /// <summary>
        /// Only NotDeployed and Pending computers are canceled; computers that are Processing keep
        /// running until they are done. The collections are read again from the blueprint, and a
        /// later call finds only the computers still waiting.
        /// </summary>
        private void CancelDeployment()
        {
            IsFailed = true;
            var computers = _blueprint.GetCollections()
                .SelectMany(collection => collection.Computers.Where(pc => pc.DeploymentStatus == DeploymentStatus.NotDeployed || pc.DeploymentStatus == DeploymentStatus.Pending));

            foreach (var computer in computers)
            {
                computer.DeploymentStatus = DeploymentStatus.Canceled;
                UpdateComputerDeploymentStatus(computer);
            }
        }
    }
}
