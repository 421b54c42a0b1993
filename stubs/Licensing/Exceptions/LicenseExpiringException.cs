// Stand-in for the licence reader library: one of the exceptions it throws when a licence is
// refused.
namespace BraviDor.Licensing.AMLicenseReader.Exceptions
{
    /// <summary>
    /// Thrown when a valid licence is about to expire; callers accept it as a warning.
    /// </summary>
    public class LicenseExpiringException : AmLicenseException
    {
        public LicenseExpiringException(string message)
            : base(message)
        {
        }
    }
}
