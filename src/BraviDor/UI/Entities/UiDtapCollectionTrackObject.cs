using BraviDor.Data;

namespace BraviDor.UI.Entities
{
    /// <summary>
    /// A collection being sent to another environment; its children are its layers, then its own
    /// packages.
    /// </summary>
    public class UiDtapCollectionTrackObject : UiDtapTrackObject<Collection>
    {
        public UiDtapCollectionTrackObject(Collection collection) : base(collection)
        {
        }
    }
}
