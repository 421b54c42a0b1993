// Stand-in for the licence reader library. It refuses every licence: no licence is ever valid
// here, and nothing makes it accept one.
using BraviDor.Data.Licensing;
using BraviDor.Licensing.AMLicenseReader.Exceptions;

namespace AMLicenseReader
{
    /// <summary>
    /// Reads licence files. This stand-in accepts none.
    /// </summary>
    public static class LicenseReader
    {
        /// <summary>
        /// Always throws <see cref="NotLicensedException"/>: no licence is valid here.
        /// </summary>
        public static LicenseInfo ReadLicense(string path)
        {
            throw new NotLicensedException("No valid license was found. This build accepts no license.");
        }
    }
}
