using BraviDor.Data.Types;

namespace BraviDor.UI.Entities
{
    /// <summary>
    /// A track node that hands out its object with its own type.
    /// </summary>
    public abstract class UiDtapTrackObject<T> : UiDtapTrackObject where T : class, IAMObject
    {
        protected UiDtapTrackObject(T amObject) : base(amObject)
        {
        }

        public new T AmObject
        {
            get { return (T)base.AmObject; }
            set { base.AmObject = value; }
        }
    }
}
