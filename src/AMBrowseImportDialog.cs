/*
 * Lets the user pick an import archive, read its manifest, preview its contents as a tree, and
 * then import a collection, layer or package. The OK button has two phases, tracked by
 * _okButtonToProcessOrClose. The first press reads and validates the manifest off the UI thread
 * and builds the tree. The second press runs the import that the window title selects.
 * ProcessManifest fills the tree and the shared problems dictionary, keyed by node FullPath, which
 * TreeViewSelectedNodeChanged later reads to show warnings and each package node's file list from
 * its Tag; editing the path or browsing returns the dialog to the first phase.
 */
using BraviDor.Data;
using BraviDor.Data.Entities;
using BraviDor.Data.Exceptions;
using BraviDor.Data.Types.Import;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Exception = System.Exception;

namespace BraviDor.UI.Controls
{
    public sealed partial class AMBrowseImportDialog : AMBrowseDialog
    {
        #region Private Fields

        /// <summary>
        /// Keys registered in the tree's ImageList and passed as each node's image key. "Correct"
        /// marks a new element; "Attention" marks one that already exists or, for packages, one
        /// that has global variables.
        /// </summary>
        private const string CollectionCorrectKey = "CollectionCorrect";
        private const string CollectionAttentionKey = "CollectionAttention";
        private const string LayerCorrectKey = "LayerCorrect";
        private const string LayerAttentionKey = "LayerAttentiont";
        private const string PackageCorrectKey = "PackageCorrect";
        private const string PackageAttentionKey = "PackageAttention";

        /// <summary>
        /// Caller-supplied check run on each manifest; a false result makes ProcessPath reject the
        /// archive.
        /// </summary>
        private readonly Predicate<ImportInfo> manifestValidation;
        /// <summary>
        /// Maps a tree node's FullPath to the element-kind word used in messages and that node's
        /// Problem flags. Only nodes with at least one problem get an entry. It is rebuilt by
        /// ProcessManifest and read on selection.
        /// </summary>
        private readonly Dictionary<string, Tuple<string, Problem>> problems;

        /// <summary>
        /// Element-kind words inserted into the warning texts, e.g. "Selected layer already
        /// exists."
        /// </summary>
        private const string Package = "package";
        private const string Collection = "collection";
        private const string Layer = "layer";

        private Guid _parentGuid = Guid.Empty;
        /// <summary>
        /// Represents if Ok button is redy to perform import or process manifest
        /// </summary>
        private bool _okButtonToProcessOrClose = true;

        /// <summary>
        /// Window height used once a manifest is shown, matching the content panel's designed
        /// height. The designer starts the dialog much shorter, with the content panel hidden.
        /// </summary>
        private const int ImportContentHeight = 380;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Each read creates a new, empty list.
        /// </summary>
        public List<string> FileNames => new();

        /// <summary>
        /// Target parent for a collection import; it stays Guid.Empty unless the caller sets it.
        /// </summary>
        public Guid ParentGuid
        {
            get
            {
                return _parentGuid;
            }
            set
            {
                _parentGuid = value;
            }
        }

        /// <summary>
        /// Id of the imported root element, parsed from the Name of the top-level node, because
        /// every node is added with its element Id as its name. Throws if the tree is empty, e.g.
        /// before any manifest has been processed.
        /// </summary>
        public Guid RootElementId => Guid.Parse(treeView.FindNodes(node => node.Parent == null).First().Name);

        #endregion Public Properties

        #region Constructor

        public AMBrowseImportDialog(Predicate<ImportInfo> validation)
        {
            InitializeComponent();
            problems = [];

            manifestValidation = validation;

            // OK stays disabled until the path text passes the check in radPathTextBox_TextChanged
            // or a file is chosen by browsing.
            ButtonOkEnabled = false;
            // Hooks the base dialog's cancel event so a running import can be cancelled.
            ButtonCancelClick += CancelButtonClick;
        }

        #endregion Constructor

        #region Process Manifest And Trees
        /// <summary>
        /// Builds the tree using one layout: a collection hierarchy when any collections exist,
        /// otherwise one layer with its packages when there is exactly one layer, otherwise one
        /// package when there is exactly one package. With none of these, e.g. two layers and no
        /// collections, the tree stays empty. The media checkbox and media label are only turned on
        /// here, never off.
        /// </summary>
        private void ProcessManifest(ImportInfo importInfo)
        {
            // Clearing both first keeps problems in step with the new tree; FullPath keys left
            // from an earlier manifest would show wrong warnings or collide on Add.
            treeView.Nodes.Clear();
            problems.Clear();

            if (importInfo.Collections.Count > 0)
            {
                // Only the images this layout can use are registered.
                treeView.ImageList = new()
                {
                    Images = 
                    {
                        { CollectionCorrectKey, Resources.collection_correct },
                        { CollectionAttentionKey, Resources.collection_atention },
                        { LayerCorrectKey, Resources.layer_correct },
                        { LayerAttentionKey, Resources.layer_atention },
                        { PackageAttentionKey, Resources.package_attention },
                        { PackageCorrectKey, Resources.package_correct }
                    }
                };

                // The root is the collection with an empty ParentId; First throws if there is
                // none, and ProcessPath reports that as an error.
                var node = importInfo.Collections.First(colInfo => colInfo.ParentId == Guid.Empty);
                var rootNode = treeView.Nodes.Add(node.Id.ToString(), node.Name, node.AlreadyExists ? CollectionAttentionKey : CollectionCorrectKey);
                if (node.AlreadyExists)
                {
                    problems.Add(rootNode.FullPath, new Tuple<string, Problem>(Collection, Problem.AlreadyExists));
                }

                // Recurses from the root to add child collections, layers and packages.
                GetCollectionNodes(importInfo, node, rootNode);
            } 
            else if (importInfo.Layers.Count == 1)
            {
                treeView.ImageList = new()
                {
                    Images =
                    {
                        { LayerCorrectKey, Resources.layer_correct },
                        { LayerAttentionKey, Resources.layer_atention },
                        { PackageAttentionKey, Resources.package_attention },
                        { PackageCorrectKey, Resources.package_correct }
                    }
                };

                var layerInfo = importInfo.Layers[0];
                var layerNode = treeView.Nodes.Add(layerInfo.Id.ToString(), layerInfo.Name, layerInfo.AlreadyExists ? LayerAttentionKey : LayerCorrectKey);
                if (layerInfo.AlreadyExists)
                {
                    problems.Add(layerNode.FullPath, new Tuple<string, Problem>(Layer, Problem.AlreadyExists));
                }

                foreach (var package in importInfo.Packages.Where(package => package.Package.ParentId == layerInfo.Id))
                {
                    var packageNode = layerNode.Nodes.Add(package.Package.Id.ToString(), package.Package.Name, package.Package.AlreadyExists || package.HasGlobalVariables ? PackageAttentionKey : PackageCorrectKey);
                    if (package.HasGlobalVariables || package.Package.AlreadyExists)
                    {
                        // Combines flags: a package that both has global variables and already
                        // exists gets 2 | 1 = 3, so both warnings show when it is selected.
                        problems.Add(packageNode.FullPath, new Tuple<string, Problem>(AMBrowseImportDialog.Package, (package.HasGlobalVariables ? Problem.HasGlobalVariables : 0) | (package.Package.AlreadyExists ? Problem.AlreadyExists : 0)));
                    }
                    // Package nodes get a checkbox, checked by default, and a Tag list pairing
                    // each file with true; the Tag type is how SearchTreeForFiles and the
                    // selection handler recognise package nodes.
                    packageNode.CheckType = CheckType.CheckBox;
                    packageNode.Checked = true;
                    packageNode.Tag = package.FileList.Select(fileName => new Pair<string, bool>(fileName, true)).ToList();
                }
            } 
            else if (importInfo.Packages.Count == 1)
            {
                treeView.ImageList = new()
                {
                    Images =
                    {
                        { PackageAttentionKey, Resources.package_attention },
                        { PackageCorrectKey, Resources.package_correct }
                    }
                };

                var package = importInfo.Packages[0];
                var node = treeView.Nodes.Add(package.Package.Id.ToString(), package.Package.Name, package.Package.AlreadyExists || package.HasGlobalVariables ? PackageAttentionKey : PackageCorrectKey);
                if (package.HasGlobalVariables || package.Package.AlreadyExists)
                {
                    problems.Add(node.FullPath, new Tuple<string, Problem>(AMBrowseImportDialog.Package, (package.HasGlobalVariables ? Problem.HasGlobalVariables : 0) | (package.Package.AlreadyExists ? Problem.AlreadyExists : 0)));
                }
                // The lone package is the root node and gets no checkbox.
                node.Tag = package.FileList.Select(fileName => new Pair<string, bool>(fileName, true)).ToList();
            }

            if (importInfo.ContainsMedia)
            {
                checkBoxIncludeMedia.Visible = true;
                checkBoxIncludeMedia.Checked = true;
            }

            if (importInfo.MediaAndRevisionExists)
            {
                labelMediaExists.Visible = true;
                labelMediaExists.Text = "File contains media/revision that already exists, leave selected to overwrite.";
            }
        }

        /// <summary>
        /// Depth-first: for one collection it first adds and recurses into each child collection,
        /// then adds each layer whose ParentId is this collection with its packages, then the
        /// packages linked directly to the collection. A node's children therefore appear in the
        /// order collections, layers, packages.
        /// </summary>
        private void GetCollectionNodes(ImportInfo importInfo, IdNamePair collectionInfo, RadTreeNode node)
        {
            foreach (var colInfo in importInfo.Collections.Where(colInfo => colInfo.ParentId == collectionInfo.Id))
            {
                var colNode = node.Nodes.Add(colInfo.Id.ToString(), colInfo.Name, colInfo.AlreadyExists ? CollectionAttentionKey : CollectionCorrectKey);
                if (colInfo.AlreadyExists)
                {
                    problems.Add(colNode.FullPath, new Tuple<string, Problem>(Collection, Problem.AlreadyExists));
                }

                GetCollectionNodes(importInfo, colInfo, colNode);
            }

            foreach (var layerInfo in importInfo.Layers.Where(layer => layer.ParentId == collectionInfo.Id))
            {
                var layerNode = node.Nodes.Add(layerInfo.Id.ToString(), layerInfo.Name, layerInfo.AlreadyExists ? LayerAttentionKey : LayerCorrectKey);
                // Layers under a collection get checkboxes; the single-layer layout's root layer
                // does not.
                layerNode.CheckType = CheckType.CheckBox;
                layerNode.Checked = true;
                if (layerInfo.AlreadyExists)
                {
                    problems.Add(layerNode.FullPath, new Tuple<string, Problem>(Layer, Problem.AlreadyExists));
                }

                foreach (PackageInfo package in importInfo.Packages.Where(package => package.Package.ParentId == layerInfo.Id))
                {
                    AddPackageNode(package, layerNode);
                }
            }

            AddCollectionPackagesNode(importInfo, collectionInfo, node);
        }

        /// <summary>
        /// Adds packages linked to a collection through CollectionPackages rather than through a
        /// layer. Each link's Id is resolved against Packages, and First throws if no package
        /// matches.
        /// </summary>
        private void AddCollectionPackagesNode(ImportInfo importInfo, IdNamePair collectionInfo, RadTreeNode node)
        {
            // A null CollectionPackages list means the collection has no directly linked packages.
            if (importInfo.CollectionPackages != null && importInfo.CollectionPackages.Any(c => c.CollectionId == collectionInfo.Id))
            {
                foreach (var package in importInfo.CollectionPackages.Where(c => c.CollectionId == collectionInfo.Id).Select(cp => importInfo.Packages.First(p => cp.Id == p.Package.Id)))
                {
                    AddPackageNode(package, node);
                }
            }
        }

        /// <summary>
        /// Shared by layer and collection parents; it gives the same icon, problem flags, checkbox
        /// and file Tag as the single-layer layout.
        /// </summary>
        private void AddPackageNode(PackageInfo packageInfo, RadTreeNode parentNode)
        {
            var packageNode = parentNode.Nodes.Add(packageInfo.Package.Id.ToString(), packageInfo.Package.Name, packageInfo.Package.AlreadyExists || packageInfo.HasGlobalVariables ? PackageAttentionKey : PackageCorrectKey);
            if (packageInfo.HasGlobalVariables || packageInfo.Package.AlreadyExists)
            {
                problems.Add(packageNode.FullPath, new Tuple<string, Problem>(AMBrowseImportDialog.Package, (packageInfo.HasGlobalVariables ? Problem.HasGlobalVariables : 0) | (packageInfo.Package.AlreadyExists ? Problem.AlreadyExists : 0)));
            }
            packageNode.CheckType = CheckType.CheckBox;
            packageNode.Checked = true;
            packageNode.Tag = packageInfo.FileList.Select(fileName => new Pair<string, bool>(fileName, true)).ToList();
        }

        /// <summary>
        /// Gathers every package node's file pairs in the order the search finds them. Nodes are
        /// matched by their Tag type, not by depth.
        /// </summary>
        private IEnumerable<Pair<string, bool>> SearchTreeForFiles()
        {
            List<Pair<string, bool>> fileNames = [];

            var packageNodes = treeView.FindNodes(node => node.Tag is List<Pair<string, bool>>);
            foreach (var packageNode in packageNodes)
            {
                fileNames.AddRange((List<Pair<string, bool>>)packageNode.Tag);
            }

            return fileNames;
        }

        #endregion Process Manifest And Trees

        #region Overrideable methods and Events
        /// <summary>
        /// Reads the manifest for the typed path and switches the dialog to its second phase on
        /// success. Any failure, including a rejected manifest, keeps the first phase, disables OK
        /// and shows a message: ObjectNotFoundException as a warning, anything else as an error.
        /// </summary>
        private async void ProcessPath()
        {
            try
            {
                var path = PathTextBox.Text;

                if (!System.IO.File.Exists(path))
                {
                    // When no file exists at the typed path, the Extension value is appended, e.g.
                    // "C:\arch\site" becomes "C:\arch\site." followed by Extension.
                    path = $"{path}.{Extension}";
                }

                // Reading runs on the thread pool so the UI stays responsive; the await resumes on
                // the UI thread before any controls are touched.
                var importInfo = await Task.Run(() => UIDataController.Controller.Manager.ReadImportManifest(path));

                if (!manifestValidation(importInfo))
                {
                    throw new Exception("Selected archive is not valid.");
                }

                radPanelImportContent.Visible = true;
                ProcessManifest(importInfo);

                // Locking the path and the browse button keeps the previewed tree matched to the
                // archive the import will use.
                PathTextBox.ReadOnly = true;
                BrowseButtonEnabled = false;
                // The next OK press imports instead of reading again.
                _okButtonToProcessOrClose = false;

                if (Size.Height != ImportContentHeight)
                {
                    Size = new(Size.Width, ImportContentHeight);
                }
            }
            catch (ObjectNotFoundException ex)
            {
                AMMessageBox.ShowWarningMessage(ex.Message);
                ButtonOkEnabled = false;
            }
            catch (Exception ex)
            {
                AMMessageBox.ShowErrorMessage(ex.Message);
                ButtonOkEnabled = false;
            }
        }

        /// <summary>
        /// OK is enabled for a non-empty rooted path whose file exists or whose containing
        /// directory exists, so a name without an extension in an existing folder, e.g.
        /// "C:\arch\site", qualifies. Path methods can throw on malformed text, and that disables
        /// OK instead.
        /// </summary>
        protected override void radPathTextBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                ButtonOkEnabled = !string.IsNullOrEmpty(PathTextBox.Text) && System.IO.Path.IsPathRooted(PathTextBox.Text) && (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(PathTextBox.Text)) || System.IO.File.Exists(PathTextBox.Text));
            }
            catch (Exception)
            {
                ButtonOkEnabled = false;
            }

            // Any edit returns the dialog to the read phase, so the next OK rereads the manifest.
            _okButtonToProcessOrClose = true;
        }

        /// <summary>
        /// Seeds the file dialog from the typed text before showing it.
        /// </summary>
        protected override void RadButtonBrowseClick(object sender, EventArgs e)
        {
            // Blank text, or text with illegal path characters, is not used to seed the dialog.
            if (!string.IsNullOrWhiteSpace(PathTextBox.Text) && PathTextBox.Text.IndexOfAny(System.IO.Path.GetInvalidPathChars()) < 0)
            {
                string directory = null;
                
                // GetParent returns null for a root such as "C:\", which gives an empty directory.
                var directoryInfo = System.IO.Directory.GetParent(PathTextBox.Text);
                directory = directoryInfo == null ? string.Empty : directoryInfo.FullName;
                // For an existing file, its name without extension is preselected inside its
                // folder; for an existing directory, the dialog opens there with no name;
                // otherwise, if the parent folder exists, it opens there with the typed name.
                if (System.IO.File.Exists(PathTextBox.Text))
                {
                    OpenFileDialog.FileName = System.IO.Path.GetFileNameWithoutExtension(PathTextBox.Text);
                    OpenFileDialog.InitialDirectory = directory;
                }
                else if (System.IO.Directory.Exists(PathTextBox.Text))
                {                       
                    OpenFileDialog.FileName = "";
                    OpenFileDialog.InitialDirectory = PathTextBox.Text;
                }
                else if (!string.IsNullOrEmpty(directory) && System.IO.Directory.Exists(directory))
                {
                    OpenFileDialog.InitialDirectory = directory;
                    OpenFileDialog.FileName = System.IO.Path.GetFileNameWithoutExtension(PathTextBox.Text);
                }
            }

            // Choosing a file enables OK and resets the dialog to the read phase.
            if (OpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                PathTextBox.Text = OpenFileDialog.FileName;
                ButtonOkEnabled = true;
                _okButtonToProcessOrClose = true;
            }
        }

        /// <summary>
        /// In the first phase it hands off to ProcessPath, which is not awaited here. In the second
        /// phase it runs the import with progress reporting and a new cancellation source, choosing
        /// the import kind from the window Text; a title that matches no case imports nothing.
        /// Every second-phase outcome, including cancellation and failure, closes the dialog with
        /// OK after any warning.
        /// </summary>
        protected async override void ButtonOkClickClick(object sender, EventArgs e)
        {
            if (_okButtonToProcessOrClose)
            {
                ProcessPath();
            }
            else
            {
                try
                {
                    ButtonOkEnabled = false;
                    // A new source for each import means CancelButtonClick cancels only this run.
                    CancellationTokenSource = new CancellationTokenSource();

                    amProgressControl1.Visible = true;
                    amProgressControl1.ShowPercentage = true;
                    checkBoxIncludeMedia.Enabled = false;
                    SelectLabelText = "Importing...";

                    var progress = new BraviDor.Data.Threading.AMProgress(amProgressControl1.ReportProgress);
                    switch (Text)
                    {
                        case "Import Collection":
                            // A collection import runs only when the root differs from ParentGuid
                            // and the manager's check on ParentGuid returns false; otherwise the
                            // cyclic-dependency warning is shown and nothing is imported.
                            if (RootElementId != ParentGuid && !UIDataController.Controller.Manager.CheckIfParentCollectionWithIdExists(ParentGuid))
                            {
                                await UIDataController.Controller.Manager.ImportCollection(ReturnedPath, RootElementId, ParentGuid, null, null, FileNames, progress, CancellationTokenSource.Token, checkBoxIncludeMedia.Checked);
                            }
                            else
                            {
                                AMMessageBox.ShowWarningMessage(Messages.AMBrowseImportDialog_CollectionCyclicDependencyError);
                            }
                            break;

                        case "Import Layer":
                            await UIDataController.Controller.Manager.ImportLayer(ReturnedPath, null, null, FileNames, progress, CancellationTokenSource.Token, checkBoxIncludeMedia.Checked);
                            break;

                        case "Import Package":
                            // Passes the root node's Id as a string, and an empty string when no
                            // package category is set.
                            await UIDataController.Controller.Manager.ImportPackage(ReturnedPath, FileNames, RootElementId.ToString(), packageCategory == null ? string.Empty : packageCategory.Id.ToString(), progress, CancellationTokenSource.Token, checkBoxIncludeMedia.Checked);
                            break;
                    }
                }
                catch (OperationCanceledException)
                {
                    AMMessageBox.ShowWarningMessage("Import process aborted");
                }
                catch (Exception)
                {
                    AMMessageBox.ShowWarningMessage(Messages.AMBrowseImportDialog_PackageImportToLostAndFound);
                }

                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Asks for confirmation only while the progress control is visible, which happens once an
        /// import has started; otherwise this handler does nothing. If the import then throws
        /// OperationCanceledException, the "Import process aborted" warning is shown.
        /// </summary>
        private void CancelButtonClick(object sender, EventArgs e)
        {
            if (amProgressControl1.Visible && AMMessageBox.ShowConfirmationMessage("Are you sure you want to cancel?", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                if (CancellationTokenSource != null)
                {
                    CancellationTokenSource.Cancel();
                }
            }
        }
        #endregion Overrideable methods and Events

        #region Event Handlers

        /// <summary>
        /// Refreshes the file list and warning labels for the selected node. Package nodes list
        /// their file names; other nodes leave the list empty. The labels follow the node's Problem
        /// flags: flags 1 on a layer show "Selected layer already exists..." and hide the
        /// global-variables label, and a node with no entry hides both labels.
        /// </summary>
        private void TreeViewSelectedNodeChanged(object sender, RadTreeViewEventArgs e)
        {
            radListControl1.Items.Clear();

            if (e.Node.Tag is List<Pair<string, bool>> list)
            {
                foreach (var item in list.Select(packageName => new RadListDataItem(packageName.Item1)))
                {
                    radListControl1.Items.Add(item);
                }
            }

            if (problems.TryGetValue(e.Node.FullPath, out var problem))
            {
                if (problem.Item2.HasFlag(Problem.AlreadyExists))
                {
                    radLabelAlreadyExist.Visible = true;
                    radLabelAlreadyExist.Text = $"Selected {problem.Item1} already exists. Importing might cause loss of data.";
                }
                else
                {
                    radLabelAlreadyExist.Visible = false;
                }

                if (problem.Item2.HasFlag(Problem.HasGlobalVariables))
                {
                    radLabelHasGlobalVariables.Visible = true;
                    radLabelHasGlobalVariables.Text = $"Selected {problem.Item1} contains overriden variables.";
                }
                else
                {
                    radLabelHasGlobalVariables.Visible = false;
                }
            }
            else
            {
                radLabelAlreadyExist.Visible = false;
                radLabelHasGlobalVariables.Visible = false;
            }
        }

        #endregion Event Handlers

        /// <summary>
        /// Disposes the designer components before the base class disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Private classes/enums/structs

        /// <summary>
        /// Mutable pair stored in package node Tags, holding a file name and a bool that the
        /// tree-building code sets to true.
        /// </summary>
        private class Pair<T1, T2>
        {
            public Pair(T1 item1, T2 item2)
            {
                Item1 = item1;
                Item2 = item2;
            }

            public T1 Item1 { get; set; }

            public T2 Item2 { get; set; }
        }

        /// <summary>
        /// Bit values, so both problems combine in one value, which is tested with HasFlag.
        /// </summary>
        [Flags]
        private enum Problem
        {
            AlreadyExists = 1,
            HasGlobalVariables = 2
        }

        #endregion Private classes/enums/structs
    }
}
