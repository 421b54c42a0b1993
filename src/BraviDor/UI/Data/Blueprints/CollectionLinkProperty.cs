namespace BraviDor.UI.Data.Blueprints
{
    /// <summary>
    /// The property of a collection whose value a linked setting takes on import.
    /// </summary>
    public enum CollectionLinkProperty
    {
        /// <summary>
        /// Not linked to a property; the setting keeps its own value.
        /// </summary>
        None,

        /// <summary>
        /// The collection's name.
        /// </summary>
        CollectionName,

        /// <summary>
        /// The name of the chosen computer of the collection (the first one when it is gone).
        /// </summary>
        ComputerName,

        /// <summary>
        /// The names of all computers of the collection, joined by the link's separator.
        /// </summary>
        ComputerNames
    }
}
