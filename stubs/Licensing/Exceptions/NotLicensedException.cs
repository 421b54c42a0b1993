// Stand-in for the licence reader library: one of the exceptions it throws when a licence is
// refused.
namespace BraviDor.Licensing.AMLicenseReader.Exceptions
{
    /// <summary>
    /// Thrown when there is no valid licence.
    /// </summary>
    public class NotLicensedException : AmLicenseException
    {
        public NotLicensedException(string message)
            : base(message)
        {
        }
    }
}
