// Stand-in for the licence reader library: one of the exceptions it throws when a licence is
// refused.
namespace BraviDor.Licensing.AMLicenseReader.Exceptions
{
    /// <summary>
    /// Thrown when the grace period without a valid licence is over.
    /// </summary>
    public class GracePeriodException : AmLicenseException
    {
        public GracePeriodException(string message)
            : base(message)
        {
        }
    }
}
