using System.Collections.Generic;
using System.Linq;

namespace BraviDor.UI.Controls.AMDialogs.ResetTrackingDialog;

/// <summary>
/// Items form a tree through ParentId, scoped by PackageId.
/// </summary>
public class TrackingDataList : List<TrackingDataItem>
{
    /// <summary>
    /// Builds the path by walking up the parent chain; the root contributes its Id. With
    /// getFullPath each level appends "\\" + Id, e.g. "A\\B\\C"; without it only the root Id is
    /// returned.
    /// </summary>
    public string GetSelectedItemRegistryPaths(TrackingDataItem item, bool getFullPath)
    {
        if (!string.IsNullOrEmpty(item.ParentId))
        {
            // A parent is matched only within the same package; if none is found the item is
            // treated as the root.
            TrackingDataItem parentItem = this.FirstOrDefault(i => i.Id == item.ParentId && i.PackageId == item.PackageId);
            if (parentItem == null)
                return item.Id;
            return GetSelectedItemRegistryPaths(parentItem, getFullPath) + (getFullPath ? "\\" + item.Id : "");
        }
        return item.Id;
    }
}
