using BraviDor.Data;

namespace BraviDor.UI.Entities
{
    /// <summary>
    /// A package being sent to another environment.
    /// </summary>
    public class UiDtapPackageTrackObject : UiDtapTrackObject<Package>
    {
        public UiDtapPackageTrackObject(Package package) : base(package)
        {
        }
    }
}
