using System.Collections.Generic;

namespace BraviDor.UI.Data
{
    /// <summary>
    /// The navigation tree of an environment; <see cref="Items"/> are its roots.
    /// </summary>
    public class AMMenu
    {
        public AMMenu()
        {
            Items = new List<AMMenuItem>();
        }

        public List<AMMenuItem> Items { get; set; }
    }
}
