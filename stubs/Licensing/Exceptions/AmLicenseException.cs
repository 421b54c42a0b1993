// Stand-in for the licence reader library: the base of the exceptions it throws when a licence
// is refused.
namespace BraviDor.Licensing.AMLicenseReader.Exceptions
{
    /// <summary>
    /// Thrown when a licence check fails. Callers show <see cref="Exception.Message"/> to the user.
    /// </summary>
    public class AmLicenseException : Exception
    {
        public AmLicenseException(string message)
            : base(message)
        {
        }
    }
}
