using System;

namespace BraviDor.Data.Types.Import
{
    /// <summary>
    /// A collection or layer listed in an export archive: its id and name, the collection it sits
    /// under (empty for the root collection) and whether the current environment already has it.
    /// </summary>
    public class IdNamePair
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public Guid ParentId { get; set; }

        public bool AlreadyExists { get; set; }
    }
}
