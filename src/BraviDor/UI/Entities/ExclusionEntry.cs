using System;

namespace BraviDor.UI.Entities
{
    /// <summary>
    /// A setting, named by its id and the id of the plugin or package that owns it.
    /// </summary>
    public class ExclusionEntry
    {
        public Guid Id { get; set; }

        public Guid ParentId { get; set; }
    }
}
