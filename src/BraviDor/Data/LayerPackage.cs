namespace BraviDor.Data
{
    /// <summary>
    /// A package of a layer, at position <see cref="OrderNumber"/>.
    /// </summary>
    public class LayerPackage
    {
        public LayerPackage(Package package, int order)
        {
            Package = package;
            OrderNumber = order;
        }

        public Package Package { get; set; }

        public int OrderNumber { get; set; }
    }
}
