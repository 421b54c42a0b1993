using System.Linq;

namespace BraviDor.UI.Data.Blueprints
{
    /// <summary>
    /// A setting that takes its value on import from a property of a blueprint collection, for
    /// example the names of the computers assigned to it.
    /// </summary>
    public class VariableLinkToCollection : VariableLink
    {
        private UiVariable _linkedVariable;

        public UiVariable LinkedVariable
        {
            get { return _linkedVariable; }
            set
            {
                _linkedVariable = value;
                LinkedVariables.Clear();
                if (value != null)
                {
                    LinkedVariables.Add(value);
                }
            }
        }

        public UiCollection Collection { get; set; }

        /// <summary>
        /// The computer whose name a <see cref="CollectionLinkProperty.ComputerName"/> link takes;
        /// null for the other properties.
        /// </summary>
        public UiComputer Computer { get; set; }

        public CollectionLinkProperty Property { get; set; }

        /// <summary>
        /// Put between computer names by <see cref="CollectionLinkProperty.ComputerNames"/>.
        /// </summary>
        public string Separator { get; set; }

        /// <summary>
        /// The value the property gives now, or null when it gives none (no property, or no
        /// computer assigned).
        /// </summary>
        public string ResolveValue()
        {
            if (Collection == null)
            {
                return null;
            }

            var computers = Collection.Computers.Where(c => c.Computer != null).ToList();
            switch (Property)
            {
                case CollectionLinkProperty.CollectionName:
                    return Collection.Name;
                case CollectionLinkProperty.ComputerName:
                    var computer = computers.FirstOrDefault(c => Computer != null && c.Computer.Id == Computer.Computer.Id) ?? computers.FirstOrDefault();
                    return computer?.Name;
                case CollectionLinkProperty.ComputerNames:
                    return computers.Any() ? string.Join(Separator ?? string.Empty, computers.Select(c => c.Name)) : null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// For example "Collection Brokers: names of its computers, separated by ','".
        /// </summary>
        public override string ToString()
        {
            var collectionName = Collection?.Name;
            switch (Property)
            {
                case CollectionLinkProperty.CollectionName:
                    return $"Collection {collectionName}: its name";
                case CollectionLinkProperty.ComputerName:
                    return Computer != null
                        ? $"Collection {collectionName}: name of computer {Computer.Name}"
                        : $"Collection {collectionName}: name of its first computer";
                case CollectionLinkProperty.ComputerNames:
                    return $"Collection {collectionName}: names of its computers, separated by '{Separator}'";
                default:
                    return $"Collection {collectionName}";
            }
        }
    }
}
