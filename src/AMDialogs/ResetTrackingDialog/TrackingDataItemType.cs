/*
 * Kinds of tracking data items. Numbering starts at 1, so the default value 0 names no member.
 */
namespace BraviDor.UI.Controls.AMDialogs.ResetTrackingDialog
{
    public enum TrackingDataItemType
    {
        Package = 1,
        Plugin = 2,
        ActionSet = 3,
        ActionItem = 4,
    }
}
