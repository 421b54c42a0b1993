/*
 * A lazily created singleton keeps the SplitContainer of the display registered last and uses its
 * Panel2 as a metadata pane. Selecting a menu item disposes whatever the pane holds, then either
 * collapses it or fills it with a new MetaControl that carries the item's metadata, type-specific
 * fields and usage links. Adding those fields also sets the splitter position from how many
 * entries the control holds. Hide and Show move the control's HidingControl and Spacer between the
 * MetaControl and Panel1, collapsing or reopening Panel2. Selected, ClearOld, Hide and Show do
 * nothing until RegisterMetadataDispay has been called.
 */
using BraviDor.Data;
using BraviDor.UI.Data;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BraviDor.UI.Controls
{
    public class AMMetaDataController
    {
        /// <summary>
        /// Created on first read of Controller and shared by every caller after that.
        /// </summary>
        private static AMMetaDataController instance;

        /// <summary>
        /// Set by RegisterMetadataDispay; each later registration replaces the splitter of the
        /// earlier display.
        /// </summary>
        private SplitContainer splitContainer;

        private AMMetaDataController()
        {

        }

        public static AMMetaDataController Controller
        {
            get
            {
                return instance ?? (instance = new AMMetaDataController());
            }
        }

        public void RegisterMetadataDispay(IAMMetaDataDisplay display)
        {
            this.splitContainer = display.MetaSplitter;
        }

        public void Selected(AMMenuItem menuItem)
        {
            if (this.splitContainer != null)
            {
                // A null menu item, a null Tag or a Tag that is not an IMetadataContainer goes to
                // the collapse branch.
                var dataContainer = menuItem?.Tag as IMetadataContainer;

                if (dataContainer != null)
                {
                    this.splitContainer.Panel2Collapsed = false;
                    // The old controls are disposed before the new one is added, so the pane holds
                    // only the newest MetaControl.
                    BraviDor.UI.Entities.DisposeMethodsClass.DisposeCollectionOfControls(this.splitContainer.Panel2.Controls);

                    var metaControl = new MetaControl
                    {
                        Value = dataContainer.Metadata,
                        Location = new Point(0, 0)
                    };

                    // This runs before the control joins the panel and also moves the splitter;
                    // menuItem is non-null here because its Tag was.
                    this.AddAdditionalInfoToMetaControl(metaControl, menuItem);

                    this.splitContainer.Panel2.Controls.Add(metaControl);
                    metaControl.Dock = DockStyle.Fill;
                }
                else
                {
                    this.splitContainer.Panel2Collapsed = true;
                    BraviDor.UI.Entities.DisposeMethodsClass.DisposeCollectionOfControls(this.splitContainer.Panel2.Controls);
                }
            }
        }

        private void AddAdditionalInfoToMetaControl(MetaControl metaControl, AMMenuItem menuItem)
        {
            const int defaultSpace = 35;
            const int pixelsPerControl = 25;

            // Each case casts Tag to the type its ContentType names; a mismatch throws
            // InvalidCastException.
            switch(menuItem.ContentType)
            {
                case "Collection":
                    // yOffset is subtracted from 419 at the end. Example: type found, no rule and
                    // 2 entries gives 35+35+35 = 105, minus 2*25 = 55, so the splitter ends up at
                    // 364.
                    int yOffset = defaultSpace;

                    var col = (Collection)menuItem.Tag;
                    // The collection type name comes from the environment's EventMap entry whose
                    // Id matches the collection's EventMapId; if there is no match, the field is
                    // skipped.
                    var type = UIDataController.Controller.Environment.EventMap.FirstOrDefault(e => e.Id == col.EventMapId);

                    if (type != null)
                    {
                        metaControl.AddTextField(type.Name, "Collection Type:");
                        yOffset += defaultSpace;
                    }

                    metaControl.AddTextField(col.Id.ToString(), "CollectionID:");
                    metaControl.AddTextField(col.Version.ToString(), "Collection version:");
                    yOffset += defaultSpace;

                    if (!string.IsNullOrEmpty(col.AutoAddRule))
                    {
                        // Every backslash in the rule is doubled before AddFilter receives it.
                        var rule = col.AutoAddRule.Replace("\\", "\\\\");
                        metaControl.AddFilter(rule, "AutoAdd rule:");
                        // CollectionGuid is set only when an AutoAdd rule exists.
                        metaControl.CollectionGuid = col.Id;
                        // The filter field takes 71 pixels of offset rather than the usual 35.
                        yOffset += 71;
                    }

                    // Only controls with fewer than 4 entries get this reduction; at 4 or more,
                    // yOffset keeps its full value.
                    if(metaControl.NumberOfMetaDataEntries < 4)
                    {
                        yOffset -= (metaControl.NumberOfMetaDataEntries * pixelsPerControl);
                    }

                    this.splitContainer.SplitterDistance = 419 - yOffset;
                    break;
                case "Layer":
                    var layer = (Layer)menuItem.Tag;
                    metaControl.AddTextField(layer.Id.ToString(), "LayerID:");
                    metaControl.AddTextField(layer.Version.ToString(), "Layer version:");
                    this.AddLayerUsageInfo(metaControl, layer);
                    // Example: 3 entries gives 304 + 75 = 379; 4 or more entries leaves the
                    // splitter at 304.
                    this.splitContainer.SplitterDistance = 304 + (metaControl.NumberOfMetaDataEntries < 4 ? metaControl.NumberOfMetaDataEntries * pixelsPerControl : 0);
                    break;
                case "UTL":
                    var utl = (UserTargetedLayer)menuItem.Tag;
                    metaControl.AddTextField(utl.Id.ToString(), "ID:");
                    this.splitContainer.SplitterDistance = 378 + (metaControl.NumberOfMetaDataEntries < 4 ? metaControl.NumberOfMetaDataEntries * pixelsPerControl : 0);
                    break;
                case "Package":
                    var package = (Package)menuItem.Tag;
                    metaControl.AddTextField(package.Id.ToString(), "PackageID:");
                    metaControl.AddTextField(package.Version.ToString(), "Package version:");
                    this.AddMediaInfo(metaControl, package);
                    this.AddPackageUsageInfo(metaControl, package);
                    this.splitContainer.SplitterDistance = 298 + (metaControl.NumberOfMetaDataEntries < 4 ? metaControl.NumberOfMetaDataEntries * pixelsPerControl : 0);
                    break;
                default:
                    // Any other content type gets no extra fields and the base position.
                    this.splitContainer.SplitterDistance = 419;
                    break;
            }
        }

        private void AddPackageUsageInfo(MetaControl metaControl, Package package)
        {
            var layers = UIDataController.Controller.Environment.Layers
                .Where(l => l.Packages.Any(p => p.Package.Id == package.Id))
                .Select(l => $"{{{{amlayer://{l.Id}/{l.Name}}}}}")
                .ToList();

            // The usage field is added only when at least one user exists; the same holds for
            // collections below.
            if (layers.Any())
            {
                metaControl.AddTextFieldWithLinks(string.Join(", ", layers), "Usages in layers:");
            }

            var collections = UIDataController.Controller.Environment.Collections
                .Where(c => c.Packages.Any(p => p.Package.Id == package.Id))
                .Select(c => $"{{{{amcollection://{c.Id}/{c.Name}}}}}")
                .ToList();

            if (collections.Any())
            {
                metaControl.AddTextFieldWithLinks(string.Join(", ", collections), "Usages in collections:");
            }
        }

        private void AddLayerUsageInfo(MetaControl metaControl, Layer layer)
        {
            var collections = UIDataController.Controller.Environment.Collections
                .Where(c => c.Layers.Any(cl => cl.Layer.Id == layer.Id))
                .Select(c => $"{{{{amcollection://{c.Id}/{c.Name}}}}}")
                .ToList();

            if (collections.Any())
            {
                metaControl.AddTextFieldWithLinks(string.Join(", ", collections), "Usages in collections:");
            }
        }

        private void AddMediaInfo(MetaControl metaControl, Package package)
        {
            var mediaRev = package.MediaRevision;

            MediaInfo mediaInfo = null;

            if (mediaRev != null)
            {
                // Media info is read only when the package has a media revision; false is passed
                // through as ReadMediaInfo's second argument.
                mediaInfo = UIDataController.Controller.Manager.ReadMediaInfo(UIDataController.Controller.Manager.MediaPathResolver.GetImportedMediaDirectoryPath(mediaRev.MediaId), false);
            }

            // Shows a red "N/A" when the revision is missing or not set, or when no media info
            // could be read.
            if (MediaRevision.IsNullOrNotSet(mediaRev) || (mediaInfo == null))
            {
                metaControl.AddTextField("N/A", Color.Red, "Package media:");
            }
            else
            {
                metaControl.AddTextFieldWithLinks($"{{{{ammedia://{mediaRev.MediaId}/{mediaRev.Revision}/{mediaInfo.Vendor}-{mediaInfo.SoftwareName}-{mediaInfo.Version}-{mediaInfo.Language}\\\\{mediaRev.Revision}}}}}", "Package media:");
            }
        }

        /// <summary>
        /// Removes from Panel1 only the two controls that Hide placed there; it does not touch
        /// Panel2 or the MetaControl itself.
        /// </summary>
        public void ClearOld(MetaControl metaControl)
        {
            if(this.splitContainer != null)
            {
                if(this.splitContainer.Panel1.Controls.Contains(metaControl.HidingControl))
                {
                    this.splitContainer.Panel1.Controls.Remove(metaControl.HidingControl);
                }
                
                if(this.splitContainer.Panel1.Controls.Contains(metaControl.Spacer))
                {
                    this.splitContainer.Panel1.Controls.Remove(metaControl.Spacer);
                }
            }
        }

        /// <summary>
        /// Moves the HidingControl and Spacer out of the MetaControl and docks them at the top of
        /// Panel1, so they stay visible while Panel2 is collapsed.
        /// </summary>
        public void Hide(MetaControl metaControl)
        {
            if (this.splitContainer != null)
            {
                metaControl.Controls.Remove(metaControl.HidingControl);
                metaControl.Controls.Remove(metaControl.Spacer);

                this.splitContainer.Panel2Collapsed = true;

                metaControl.HidingControl.Dock = DockStyle.Top;
                metaControl.Spacer.Dock = DockStyle.Top;

                this.splitContainer.Panel1.Controls.Add(metaControl.HidingControl);
                this.splitContainer.Panel1.Controls.Add(metaControl.Spacer);
                // SendToBack puts the HidingControl last in z-order, so docking lays it out first,
                // at the outermost top edge above the Spacer.
                metaControl.HidingControl.SendToBack();

                metaControl.Hidden = true;
            }
        }

        /// <summary>
        /// Reverses Hide by docking both controls at the bottom of the MetaControl again and
        /// reopening Panel2.
        /// </summary>
        public void Show(MetaControl metaControl)
        {
            if (this.splitContainer != null)
            {
                this.splitContainer.Panel1.Controls.Remove(metaControl.HidingControl);
                this.splitContainer.Panel1.Controls.Remove(metaControl.Spacer);

                this.splitContainer.Panel2Collapsed = false;

                metaControl.HidingControl.Dock = DockStyle.Bottom;
                metaControl.Spacer.Dock = DockStyle.Bottom;

                metaControl.Controls.Add(metaControl.HidingControl);
                metaControl.Controls.Add(metaControl.Spacer);
                metaControl.HidingControl.SendToBack();
                metaControl.Hidden = false;

                // Resets the background and fill docking each time the control is shown again.
                metaControl.BackColor = Color.White;
                metaControl.Dock = DockStyle.Fill;
            }
        }
    }
}
