/*
 * Plain data holder that pairs a menu type and menu item with the environment they refer to.
 */
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls
{
    public class AMMenuContentControlDescriptor
    {
        public AMMenuTypes MenuType { get; set; }
        public AMMenuItem MenuItem { get; set; }
        public BraviDor.Data.Environment Environment { get; set; }
    }
}
