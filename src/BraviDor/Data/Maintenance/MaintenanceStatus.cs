using System;

namespace BraviDor.Data.Maintenance
{
    /// <summary>
    /// State of the maintenance run of a collection or a computer ("Queued", "Started", "Finished",
    /// "Failed", "Excluded", "Skipped", or "N/A" when there is none) and when it was reached (UTC).
    /// </summary>
    public class MaintenanceStatus
    {
        /// <summary>
        /// The status shown when no maintenance state has been written.
        /// </summary>
        public const string NotAvailable = "N/A";

        public string Status { get; set; }

        public DateTime DateTime { get; set; }

        public override string ToString()
        {
            return Status ?? string.Empty;
        }
    }
}
