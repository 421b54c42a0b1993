using System;
using System.Collections.Generic;

namespace BraviDor.Data
{
    /// <summary>
    /// What runs on one event of an event map: the plugins that act on it.
    /// </summary>
    [Serializable]
    public class EventDefinition
    {
        public List<Guid> Plugins { get; set; } = new List<Guid>();
    }
}
