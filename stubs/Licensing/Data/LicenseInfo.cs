// Stand-in for the licence reader library: what a licence file holds, as the licence manager form
// shows it.
namespace BraviDor.Data.Licensing
{
    /// <summary>
    /// The contents of a licence: who holds it, for which domains, until when and for how many
    /// computers and users.
    /// </summary>
    public class LicenseInfo
    {
        /// <summary>
        /// A licence with no holder, no domains and no seats; its status is Invalid.
        /// </summary>
        public static LicenseInfo Empty => new LicenseInfo
        {
            Customer = string.Empty,
            CustomerEmail = string.Empty,
            Edition = string.Empty,
            ExpirationDate = DateTime.Today,
            LicensedDomains = new List<string>(),
            Status = LicenseStatus.Invalid
        };

        public string Customer { get; set; }

        public string CustomerEmail { get; set; }

        public string Edition { get; set; }

        public DateTime ExpirationDate { get; set; }

        /// <summary>
        /// The domains the licence covers, one entry each (the form binds them to a list view).
        /// </summary>
        public List<string> LicensedDomains { get; set; }

        public int MaxComputers { get; set; }

        public int MaxUserCount { get; set; }

        public LicenseStatus Status { get; set; }
    }
}
