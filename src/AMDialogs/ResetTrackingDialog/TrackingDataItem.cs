/*
 * Describes one tracked entry (a package, plugin, action set or action item) and resolves its
 * display name and icon by looking up its ids in the current UIDataController environment. The
 * public constructor stores the ids, casts the numeric type to TrackingDataItemType and calls
 * SetIconAndName. If a malformed id makes the Guid constructor throw a FormatException, the name
 * becomes a fixed fallback text. The parent and package ids link items into the hierarchy that
 * TrackingDataList walks to build registry paths.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using BraviDor.Data;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMDialogs.ResetTrackingDialog;

public class TrackingDataItem
{
    public string Name { get; set; }
    public string Id { get; set; }
    public string PackageId { get; set; }
    public string ParentId { get; set; }
    public TrackingDataItemType Type { get; set; }
    public Image Icon { get; set; }
    /// <summary>
    /// Nullable, so a third, undetermined state is possible; starts as false.
    /// </summary>
    public bool? Selected { get; set; }
    public DateTime InstallDate { get; set; }

    protected TrackingDataItem()
    {
        Selected = false;
    }

    /// <summary>
    /// registryKey.ToString() gives the key's full name, so the path points to the subkey keyName
    /// on the named computer.
    /// </summary>
    public void SetInstallDate(Microsoft.Win32.RegistryKey registryKey, string keyName, Computer computer)
    {
        InstallDate =
            BraviDor.Data.Registry.GetLastWriteTime(Path.Combine(registryKey.ToString(), keyName), computer.Name);
    }

    public TrackingDataItem(string id, string parentId, int type, string packageId) : this()
    {
        Id = id;
        ParentId = parentId;
        // There is no range check: a number outside the enum matches no case in SetIconAndName and
        // leaves Name and Icon unset.
        Type = (TrackingDataItemType)type;
        PackageId = packageId;
        try
        {
            SetIconAndName();
        }
        catch (FormatException)
        {
            Name = "Unrecognized item";
        }
    }

    protected virtual void SetIconAndName()
    {
        Package package;
        Plugin plugin;
        switch (Type)
        {
            case TrackingDataItemType.Package:
                package = UIDataController.Controller.Environment.Packages
                .FirstOrDefault(p => p.Id.ToString().Equals(Id, StringComparison.Ordinal));
                if (package != null)
                {
                    Image packageIcon = package.GetIcon() ?? Resources.package_16x16;

                    Icon = packageIcon;
                    Name = package.Name;
                }
                break;

            case TrackingDataItemType.Plugin:
                plugin = UIDataController.Controller.Environment.Plugins
                .FirstOrDefault(p => p.Id.ToString().Equals(Id, StringComparison.Ordinal));
                if (plugin != null)
                {
                    Image pluginIcon = plugin.GetIcon() ?? Resources.visible_plugin1;

                    Icon = pluginIcon;
                    Name = plugin.Name;
                }
                break;

            case TrackingDataItemType.ActionSet:
                Icon = Resources.Folder;
                // ParentId is parsed only when no component matches PackageId's Guid.
                Component component = UIDataController.Controller.Environment.GetComponent(new Guid(PackageId)) ??
                                      UIDataController.Controller.Environment.GetComponent(new Guid(ParentId));
                if (component != null)
                {
                    ActionSet actionSet = component.GetActionSet(new Guid(Id));
                    if (actionSet != null)
                        Name = actionSet.Name;
                }
                break;

            case TrackingDataItemType.ActionItem:
                Guid packageId1 = new Guid(PackageId);
                Package package1 = UIDataController.Controller.Environment.Packages
                .FirstOrDefault(p => p.Id == packageId1);
                if (package1 != null)
                {
                    // Called before GetActionItem so that the package's action items are read
                    // first.
                    UIDataController.Controller.Manager.ReadActionItems(package1.Id);
                    ActionItem actionItem = package1.GetActionItem(new Guid(ParentId), new Guid(Id));
                    if (actionItem != null)
                    {
                        Image itemIcon = actionItem.GetIcon() ?? Resources.Browse;
                        Icon = itemIcon;
                        Name = actionItem.Name;
                        // Leaves the switch at once and skips the fallback icon below.
                        break;
                    }
                }

                if (string.IsNullOrEmpty(Name))
                    Icon = Resources.Browse;

                break;
        }
    }

    public override string ToString()
    {
        // Gives the name, a slash and the id, for example "Setup/1234".
        return $@"{Name}/{Id}";
    }
}
