using System;
using System.Collections.Generic;
using System.Drawing;
using BraviDor.Data.Utilities;

namespace BraviDor.Data
{
    /// <summary>
    /// A collection type: which plugins act on which events for the collections of this type.
    /// Event maps ship with the environment and are read only.
    /// </summary>
    [Serializable]
    public class EventMap
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public List<EventMapEvent> Events { get; set; } = new List<EventMapEvent>();

        /// <summary>
        /// The icon file shown for collections of this type; it may not exist.
        /// </summary>
        internal string IconPath { get; set; }

        /// <summary>
        /// The event map's icon, or null when it has none.
        /// </summary>
        public Image GetIcon()
        {
            return ImageFiles.Load(IconPath);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
