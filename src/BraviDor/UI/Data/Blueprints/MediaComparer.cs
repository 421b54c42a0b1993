/*
 * Compares MediaInfo values by vendor, software name, version and language, ignoring case, with a
 * hash built from those same four fields so that equal media always hash alike.
 */
using System;
using System.Collections.Generic;
using BraviDor.Data;

namespace BraviDor.UI.Data.Blueprints
{
    /// <summary>
    /// Media are the same when vendor, software name, version and language match, whatever
    /// their case.
    /// </summary>
    public class MediaComparer : IEqualityComparer<MediaInfo>
    {
        public bool Equals(MediaInfo x, MediaInfo y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            // Only one side is null here, because two nulls were already caught by
            // ReferenceEquals.
            if (x == null || y == null)
            {
                return false;
            }

            return string.Equals(x.Vendor, y.Vendor, StringComparison.OrdinalIgnoreCase)
                   && string.Equals(x.SoftwareName, y.SoftwareName, StringComparison.OrdinalIgnoreCase)
                   && string.Equals(x.Version, y.Version, StringComparison.OrdinalIgnoreCase)
                   && string.Equals(x.Language, y.Language, StringComparison.OrdinalIgnoreCase);
        }

        public int GetHashCode(MediaInfo media)
        {
            if (media == null)
            {
                return 0;
            }

            var comparer = StringComparer.OrdinalIgnoreCase;
            unchecked
            {
                // A null field hashes as an empty string. Null and empty therefore collide, though
                // Equals tells them apart, which is allowed.
                var hash = comparer.GetHashCode(media.Vendor ?? string.Empty);
                // Each step multiplies by 397 and XORs in the next field, and unchecked lets the
                // product wrap on overflow instead of throwing.
                hash = hash * 397 ^ comparer.GetHashCode(media.SoftwareName ?? string.Empty);
                hash = hash * 397 ^ comparer.GetHashCode(media.Version ?? string.Empty);
                return hash * 397 ^ comparer.GetHashCode(media.Language ?? string.Empty);
            }
        }
    }
}
