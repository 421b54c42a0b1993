/*
 * Builds a reset-tracking row for a package: the constructor fixes the row type, stores the ids
 * and fills the display fields, labelling the row "Unrecognized item" if filling them throws a
 * FormatException. The fields are filled by finding the environment package whose id text equals
 * Id, then joining its category chain into a slash path and the names of the layers that hold it
 * into a comma list. Category and Layer stay unset when no package matches.
 */
using BraviDor.Data;
using BraviDor.UI.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraviDor.UI.Controls.AMDialogs.ResetTrackingDialog
{
    public class PackageTrackingDataItem : TrackingDataItem
    {
        public string Category { get; private set; }

        public string Layer { get; set; }

        /// <summary>
        /// Every public construction chains here, so the row type is Package before any other field
        /// is set.
        /// </summary>
        private PackageTrackingDataItem()
        {
            Type = TrackingDataItemType.Package;
        }

        public PackageTrackingDataItem(string id, string parentId, string packageId) : this()
        {
            Id = id;
            ParentId = parentId;
            PackageId = packageId;

            // SetIconAndName runs after Id is assigned because the package lookup matches on Id.
            try
            {
                SetIconAndName();
            }
            catch (FormatException)
            {
                Name = "Unrecognized item";
            }
        }

        protected override void SetIconAndName()
        {
            base.SetIconAndName();

            // The package id is turned into text and compared ordinally, so Id must match that
            // text exactly, including case.
            var package = UIDataController.Controller.Environment.Packages.FirstOrDefault(p => p.Id.ToString().Equals(Id, StringComparison.Ordinal));

            if (package != null)
            {
                if (package.PackageCategory != null)
                {
                    // Each category name gets a trailing slash, then the last one is trimmed, so
                    // the names "Apps" then "Office" give "Apps/Office".
                    Category = UIDataController.Controller.Environment.GetPackageCategoryWithParents(package.PackageCategory.Id).Aggregate("", (current, category) => current + category.Name + "/").TrimEnd('/');
                }

                Layer = GetLayers(package).Aggregate("", (current, layer) => current + layer.Name + ",").TrimEnd(',');
            }
        }

        public List<Layer> GetLayers(Package package)
        {
            // Layer entries whose package id is Guid.Empty are skipped before the id comparison.
            return UIDataController.Controller.Environment.Layers.Where(layer => layer.Packages.Any(p => p.Package.Id != Guid.Empty && p.Package.Id == package.Id)).ToList();
        }
    }
}
