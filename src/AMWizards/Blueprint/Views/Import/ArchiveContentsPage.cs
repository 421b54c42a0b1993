/*
 * Shows, on one page of the blueprint import wizard, what the archive holds and lets the user
 * choose whether media is imported. LoadData measures the blueprint off the UI thread, fills the
 * size labels, builds a tree of collections, layers and packages keyed by their ids, drops empty
 * top-level groups, then reads the current environment's menu into _currentMenu and bolds each
 * tree node whose id already appears there. OnPageLeaving writes the media choice back to the
 * blueprint that CallBackHandler supplies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data;
using BraviDor.UI.Data.Blueprints;
using BraviDor.UI.Entities;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views.Import
{
    public class ArchiveContentsPage : BaseBlueprintWizardPage
    {
        /// <summary>
        /// Menu items of the current environment, minus the dashboard and UTL roots; set near the
        /// end of LoadData and read only by MakeSameGuidBold.
        /// </summary>
        private IEnumerable<AMMenuItem> _currentMenu;
        public AMBlueprint AmBlueprint => CallBackHandler.Blueprint;

        public ArchiveContentsPage(IBlueprintCallbackHandler callback)
        {
            // AmBlueprint reads the blueprint through this handler, so every later member depends
            // on it being set here.
            CallBackHandler = callback;
            InitializeComponent();
            contentsTreeView.Padding = new Padding(3, 5, 0, 0);
            contentsTreeView.SpacingBetweenNodes = -1;
            contentsTreeView.ShowLines = true;
            contentsTreeView.ShowRootLines = false;
            contentsTreeView.LineColor = Color.LightSlateGray;
            contentsTreeView.LineStyle = TreeLineStyle.Dot;
            contentsTreeView.Font = new Font("Segoe UI", 10F);
        }

        /// <summary>
        /// Runs as async void, so the caller does not wait for it: the tree is built only after the
        /// size computation finishes, and an exception after the await is not observed by the
        /// caller.
        /// </summary>
        public override async void LoadData()
        {
            base.LoadData();

            PageDescription = WizardMessages.BpImportArchiveContentsPage_PageDescription;

            var bpObj = AmBlueprint;

            // GetSize runs on a worker thread so the page stays responsive; the code after the
            // await resumes on the UI thread, where the labels and tree are changed.
            var uncompressedSize = await Task.Run(() => bpObj.GetSize());

            labelBlueprintFullSize.Visible = true;
            labelBlueprintFullSize.Text = string.Format("{0} {1}", WizardMessages.BpImportArchiveContentsPage_BlueprintFileSize, bpObj.FullSize.GetSizeReadable());

            // A size of zero or less leaves the uncompressed-size label hidden, as the designer
            // set it.
            if (uncompressedSize > 0)
            {
                labelMedia.Visible = true;

                labelMedia.Text = string.Format("{0} {1}", WizardMessages.BpImportArchiveContentsPage_BlueprintUncompressedSize, uncompressedSize.GetSizeReadable());
            }

            SetMediaImportCheckboxVisibility();

            contentsTreeView.Nodes.Clear();

            // The second argument of each Add is the key that later lookups compare with ImageKey;
            // collection, layer, package and category nodes put their Guid text there, which is
            // how FindNodes locates parents and duplicates across the whole tree.
            var ndCollections = contentsTreeView.Nodes.Add(WizardMessages.BpImportArchiveContentsPage_ContentsTreeViewCollections, WizardMessages.BpImportArchiveContentsPage_ContentsTreeViewCollectionsRootMenu);
            var ndLayers = contentsTreeView.Nodes.Add(WizardMessages.BpImportArchiveContentsPage_ContentsTreeViewLayers, WizardMessages.BpImportArchiveContentsPage_ContentsTreeViewLayersRootMenu);
            var ndPackages = contentsTreeView.Nodes.Add(WizardMessages.BpImportArchiveContentsPage_ContentsTreeViewPackages, WizardMessages.BpImportArchiveContentsPage_ContentsTreeViewPackagesRootMenu);

            if (ndCollections != null && ndLayers != null && ndPackages != null)
            {
                ndCollections.Image = Resources.root_collections;
                ndLayers.Image = Resources.root_layers;
                ndPackages.Image = Resources.root_packages;

                foreach (var col in bpObj.Collections)
                {
                    //add to right place
                    if (col.Collection.ParentId != Guid.Empty)
                    {
                        var parentId = col.Collection.ParentId.ToString();
                        var node = contentsTreeView.FindNodes(n => n.ImageKey == parentId).FirstOrDefault();

                        // The parent is searched only among nodes already added, so a child
                        // collection listed before its parent finds no node and is left out of the
                        // tree.
                        node?.Nodes.Add(col.Name, col.Id.ToString());
                    }
                    else
                        ndCollections.Nodes.Add(col.Name, col.Id.ToString());

                    foreach (var lay in col.Layers)
                    {
                        var layLinq = lay;
                        // A layer shared by several collections is added under the layers root
                        // only the first time its id is seen.
                        var nodeLay = contentsTreeView.FindNodes(n => n.ImageKey == layLinq.Layer.Id.ToString()).FirstOrDefault();
                        if (nodeLay == null)
                            ndLayers.Nodes.Add(lay.Layer.Name, lay.Layer.Id.ToString());

                        foreach (var pckg in lay.Packages)
                        {
                            if (pckg.Package.PackageCategory != null)
                            {
                                var categoryId = pckg.Package.PackageCategory.Id.ToString();
                                var node = contentsTreeView.FindNodes(n => n.ImageKey == categoryId).FirstOrDefault();

                                if (node != null)
                                {
                                    var packgLinq = pckg;

                                    // A package whose id is already present anywhere in the tree
                                    // is not added again.
                                    if (contentsTreeView.FindNodes(n => n.ImageKey == packgLinq.Package.Id.ToString()).FirstOrDefault() == null)
                                        node.Nodes.Add(pckg.Name, pckg.Id.ToString());
                                }
                                else
                                {
                                    // The first package of an unseen category creates the category
                                    // node under the packages root and goes beneath it, so later
                                    // packages of that category take the branch above.
                                    ndPackages.Nodes.Add(pckg.Package.PackageCategory.Name, pckg.Package.PackageCategory.Id.ToString()).Nodes.Add(pckg.Name, pckg.Id.ToString());
                                }
                            }
                            else
                            {
                                // Packages without a category collect under a single node found by
                                // its text, created on first use.
                                var node = contentsTreeView.Find(WizardMessages.BpImportArchiveContentsPage_LostAndFoundNode) ?? ndPackages.Nodes.Add(WizardMessages.BpImportArchiveContentsPage_LostAndFoundNode);
                                node.Nodes.Add(pckg.Name, pckg.Id.ToString());
                            }
                        }
                    }
                }
            }

            //--------------------------------------------------
            //Get rid of empty nodes
            var delnodes = new List<RadTreeNode>();

            // Only the three top-level groups are checked, and deeper empty nodes stay. Nodes are
            // gathered first and removed after the loop because removing inside the foreach would
            // change the collection being enumerated.
            foreach (var node in contentsTreeView.Nodes)
            {
                if (node.Nodes.Any())
                    node.Expand();
                else
                    delnodes.Add(node);
            }

            delnodes.ForEach(n => n.Remove());
            //--------------------------------------------------

            using (var ambMenuDataReader = new AMMenuReader())
            {
                var rootMenu = ambMenuDataReader.CreateRootMenu();
                // ToList runs the filter while the reader is still open, before the using block
                // disposes it.
                _currentMenu = rootMenu.Items.Where(itm => itm.IdentificationKey != "DashboardRootMenu" && itm.IdentificationKey != "UTLRootMenu").ToList();
            }

            // Must follow the menu read, since the bold check searches _currentMenu.
            MakeSameGuidBold(contentsTreeView.Nodes);
        }

        /// <summary>
        /// The checkbox is hidden when the blueprint has no media, so in that case ExportMedia ends
        /// up false whatever its checked state.
        /// </summary>
        public override void OnPageLeaving()
        {
            //if visible and checked -> import media
            AmBlueprint.ExportMedia = checkBoxIncludeMedia.Visible && checkBoxIncludeMedia.Checked;
        }

        //---------------------------------------------------
        //checks for boldmarking existing BP objects
        private void MakeSameGuidBold(IEnumerable<RadTreeNode> nodes)
        {
            // Walks the whole tree depth-first; a node whose key matches the environment menu is
            // made bold and its parent expanded so the match is visible. Each check is a full walk
            // of the menu, so cost grows with tree size times menu size.
            foreach (var node in nodes)
            {
                Guid nodeId;


                // Nodes whose key does not parse as a Guid are skipped, but their children are
                // still visited below.
                if (Guid.TryParse(node.ImageKey, out nodeId))
                {
                    if (GuidInCurrentEnvironmentFound(_currentMenu, nodeId))
                    {
                        node.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
                        node.Parent?.Expand();
                    }
                }

                if (node.Nodes.Any())
                    MakeSameGuidBold(node.Nodes);
            }
        }

        /// <summary>
        /// Depth-first search of the menu: only Collection, Layer and Package items are compared,
        /// by exact string match of IdentificationKey against Guid.ToString(), which gives
        /// lowercase hyphenated text; sub-items are searched under items of any type. Example: an
        /// item of another type whose SubItems hold a Package keyed with the same Guid text returns
        /// true.
        /// </summary>
        private bool GuidInCurrentEnvironmentFound(IEnumerable<AMMenuItem> amMenuItems, Guid findGuid)
        {
            foreach (var item in amMenuItems)
            {
                if (item.ContentType == "Collection" || item.ContentType == "Layer" || item.ContentType == "Package")
                {
                    if (item.IdentificationKey == findGuid.ToString())
                        return true;
                }

                if (item.SubItems.Any())
                {
                    if (GuidInCurrentEnvironmentFound(item.SubItems, findGuid))
                        return true;
                }
            }
            return false;
        }

        //---------------------------------------------------

        private void SetMediaImportCheckboxVisibility()
        {
            // The checkbox appears only when the blueprint reports included media, and
            // OnPageLeaving reads this visibility.
            checkBoxIncludeMedia.Visible = AmBlueprint.MediaIncluded;
        }

        #region Designer

        private IContainer components;
        private RadTreeView contentsTreeView;
        private RadCheckBox checkBoxIncludeMedia;
        private RadLabel labelMedia;
        private RadPanel radPanel1;
        private RadLabel labelBlueprintFullSize;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the tree docks left and the panel with the size labels and media
        /// checkbox docks right; the labels and checkbox start hidden, and the checkbox starts
        /// checked, so media import defaults to on once it is shown.
        /// </summary>
        private void InitializeComponent()
        {
            contentsTreeView = new RadTreeView();
            checkBoxIncludeMedia = new RadCheckBox();
            labelMedia = new RadLabel();
            radPanel1 = new RadPanel();
            labelBlueprintFullSize = new RadLabel();
            ((ISupportInitialize)contentsTreeView).BeginInit();
            ((ISupportInitialize)checkBoxIncludeMedia).BeginInit();
            ((ISupportInitialize)labelMedia).BeginInit();
            ((ISupportInitialize)radPanel1).BeginInit();
            radPanel1.SuspendLayout();
            ((ISupportInitialize)labelBlueprintFullSize).BeginInit();
            SuspendLayout();
            //
            // contentsTreeView
            //
            contentsTreeView.Dock = DockStyle.Left;
            contentsTreeView.Location = new Point(0, 0);
            contentsTreeView.Name = "contentsTreeView";
            contentsTreeView.Size = new Size(256, 300);
            contentsTreeView.SpacingBetweenNodes = -1;
            contentsTreeView.TabIndex = 0;
            contentsTreeView.Text = "radTreeView1";
            //
            // checkBoxIncludeMedia
            //
            checkBoxIncludeMedia.CheckState = CheckState.Checked;
            checkBoxIncludeMedia.Font = new Font("Segoe UI", 9.75F);
            checkBoxIncludeMedia.ForeColor = Color.FromArgb(43, 87, 154);
            checkBoxIncludeMedia.Location = new Point(17, 71);
            checkBoxIncludeMedia.Name = "checkBoxIncludeMedia";
            checkBoxIncludeMedia.Size = new Size(104, 21);
            checkBoxIncludeMedia.TabIndex = 1;
            checkBoxIncludeMedia.Text = "Include media";
            checkBoxIncludeMedia.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            checkBoxIncludeMedia.Visible = false;
            //
            // labelMedia
            //
            labelMedia.Font = new Font("Segoe UI", 9.75F);
            labelMedia.ForeColor = Color.FromArgb(43, 87, 154);
            labelMedia.Location = new Point(17, 44);
            labelMedia.Name = "labelMedia";
            labelMedia.Size = new Size(228, 21);
            labelMedia.TabIndex = 3;
            labelMedia.Text = "Blueprint uncompressed size: 0.00 GB";
            labelMedia.Visible = false;
            //
            // radPanel1
            //
            radPanel1.AutoScroll = true;
            radPanel1.Controls.Add(labelBlueprintFullSize);
            radPanel1.Controls.Add(checkBoxIncludeMedia);
            radPanel1.Controls.Add(labelMedia);
            radPanel1.Dock = DockStyle.Right;
            radPanel1.Location = new Point(262, 0);
            radPanel1.Name = "radPanel1";
            radPanel1.Padding = new Padding(1);
            radPanel1.Size = new Size(432, 300);
            radPanel1.TabIndex = 4;
            //
            // labelBlueprintFullSize
            //
            labelBlueprintFullSize.Font = new Font("Segoe UI", 9.75F);
            labelBlueprintFullSize.ForeColor = Color.FromArgb(43, 87, 154);
            labelBlueprintFullSize.Location = new Point(17, 17);
            labelBlueprintFullSize.Name = "labelBlueprintFullSize";
            labelBlueprintFullSize.Size = new Size(159, 21);
            labelBlueprintFullSize.TabIndex = 4;
            labelBlueprintFullSize.Text = "Blueprint file size: 0.00 GB";
            labelBlueprintFullSize.Visible = false;
            //
            // ArchiveContentsPage
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            Controls.Add(radPanel1);
            Controls.Add(contentsTreeView);
            Name = "ArchiveContentsPage";
            Size = new Size(694, 300);
            ((ISupportInitialize)contentsTreeView).EndInit();
            ((ISupportInitialize)checkBoxIncludeMedia).EndInit();
            ((ISupportInitialize)labelMedia).EndInit();
            ((ISupportInitialize)radPanel1).EndInit();
            radPanel1.ResumeLayout(false);
            radPanel1.PerformLayout();
            ((ISupportInitialize)labelBlueprintFullSize).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
