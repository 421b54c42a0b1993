using BraviDor.Data;

namespace BraviDor.UI.Entities
{
    /// <summary>
    /// A layer being sent to another environment; its children are its packages.
    /// </summary>
    public class UiDtapLayerTrackObject : UiDtapTrackObject<Layer>
    {
        public UiDtapLayerTrackObject(Layer layer) : base(layer)
        {
        }
    }
}
