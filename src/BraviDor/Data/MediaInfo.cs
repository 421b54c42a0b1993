using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace BraviDor.Data
{
    /// <summary>
    /// A media (installation source) in the media store: who makes it, what it is, its version and
    /// language, and the numbers of its revisions. Two media are equal when vendor, software name,
    /// version and language match (ignoring case).
    /// </summary>
    [XmlRoot("Media")]
    public class MediaInfo
    {
        public Guid Id { get; set; }

        public string Vendor { get; set; } = string.Empty;

        public string SoftwareName { get; set; } = string.Empty;

        public string Version { get; set; } = string.Empty;

        public string Language { get; set; } = string.Empty;

        [XmlArrayItem("Revision")]
        public List<int> Revisions { get; set; } = new List<int>();

        /// <summary>
        /// The folder of the media in the store; set when the media is read, not stored.
        /// </summary>
        [XmlIgnore]
        public string Path { get; set; }

        /// <summary>
        /// "Vendor SoftwareName Language Version", leaving out empty parts.
        /// </summary>
        public string ToStringVendorNameLanguageVersion()
        {
            return string.Join(" ", new[] { Vendor, SoftwareName, Language, Version }.Where(part => !string.IsNullOrEmpty(part)));
        }

        public override bool Equals(object obj)
        {
            return obj is MediaInfo other
                   && string.Equals(Vendor, other.Vendor, StringComparison.OrdinalIgnoreCase)
                   && string.Equals(SoftwareName, other.SoftwareName, StringComparison.OrdinalIgnoreCase)
                   && string.Equals(Version, other.Version, StringComparison.OrdinalIgnoreCase)
                   && string.Equals(Language, other.Language, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            var comparer = StringComparer.OrdinalIgnoreCase;
            unchecked
            {
                var hash = comparer.GetHashCode(Vendor ?? string.Empty);
                hash = hash * 397 ^ comparer.GetHashCode(SoftwareName ?? string.Empty);
                hash = hash * 397 ^ comparer.GetHashCode(Version ?? string.Empty);
                return hash * 397 ^ comparer.GetHashCode(Language ?? string.Empty);
            }
        }

        public override string ToString()
        {
            return ToStringVendorNameLanguageVersion();
        }
    }
}
