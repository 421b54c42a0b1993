using System.Collections.Generic;
using System.Drawing;
using BraviDor.Data.Types;

namespace BraviDor.UI.Entities
{
    /// <summary>
    /// A node of the tree that a "Send to" wizard shows and sends: the object, whether the user
    /// keeps it ticked, the objects it holds and the setting changes made for the target.
    /// </summary>
    public abstract class UiDtapTrackObject
    {
        protected UiDtapTrackObject(IAMObject amObject)
        {
            AmObject = amObject;
            Name = amObject?.Name;
            // Everything starts ticked; the root has no check box, so it stays selected.
            Selected = true;
            ChildItems = new List<UiDtapTrackObject>();
            Changes = new List<UiDtapTrackObjectChange>();
        }

        public string Name { get; set; }

        public Image Icon { get; set; }

        public bool Selected { get; set; }

        public List<UiDtapTrackObject> ChildItems { get; set; }

        public List<UiDtapTrackObjectChange> Changes { get; set; }

        public IAMObject AmObject { get; set; }
    }
}
