// Stand-in for the licence reader library: the state of a licence as read from its file.
namespace BraviDor.Data.Licensing
{
    /// <summary>
    /// The state of a licence.
    /// </summary>
    public enum LicenseStatus
    {
        Valid,
        Expired,
        Invalid
    }
}
