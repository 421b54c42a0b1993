using System.Collections.Generic;

namespace BraviDor.UI.Data
{
    /// <summary>
    /// A node of the navigation tree. <see cref="ContentType"/> names the view that opens for it,
    /// <see cref="Tag"/> holds the object that view shows (null for roots), and
    /// <see cref="IdentificationKey"/> identifies the node across refreshes: a fixed key for
    /// roots, the object's Id for object nodes.
    /// </summary>
    public class AMMenuItem
    {
        public AMMenuItem()
        {
            SubItems = new List<AMMenuItem>();
        }

        public string Title { get; set; }

        public string IdentificationKey { get; set; }

        public string ContentType { get; set; }

        public object Tag { get; set; }

        public List<AMMenuItem> SubItems { get; set; }

        public override string ToString()
        {
            return Title;
        }
    }
}
