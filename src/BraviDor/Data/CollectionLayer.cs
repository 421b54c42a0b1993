namespace BraviDor.Data
{
    /// <summary>
    /// A layer assigned to a collection; layers run in <see cref="ProcessOrderNumber"/> order.
    /// </summary>
    public class CollectionLayer
    {
        public CollectionLayer(Layer layer, int order)
        {
            Layer = layer;
            OrderNumber = order;
            ProcessOrderNumber = order;
        }

        public Layer Layer { get; set; }

        public int OrderNumber { get; set; }

        public int ProcessOrderNumber { get; set; }
    }
}
