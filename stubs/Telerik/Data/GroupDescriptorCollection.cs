// Stand-in for Telerik UI for WinForms: the groupings of a list view or grid.
using System.Collections.ObjectModel;

namespace Telerik.WinControls.Data
{
    /// <summary>
    /// The groupings of a view. A change raises CollectionChanged, so the view groups again.
    /// </summary>
    public class GroupDescriptorCollection : ObservableCollection<GroupDescriptor>
    {
    }
}
