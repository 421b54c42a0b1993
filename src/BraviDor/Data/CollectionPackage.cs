namespace BraviDor.Data
{
    /// <summary>
    /// A package assigned to a collection directly, at position <see cref="OrderNumber"/>.
    /// </summary>
    public class CollectionPackage
    {
        public CollectionPackage(Package package, int order)
        {
            Package = package;
            OrderNumber = order;
        }

        public Package Package { get; set; }

        public int OrderNumber { get; set; }
    }
}
