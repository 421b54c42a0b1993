using System;
using System.Globalization;

namespace BraviDor.Data.Types
{
    /// <summary>
    /// Version of an environment or of an object in it, written as "major.minor.build.revision".
    /// Compared part by part; two versions with equal parts are equal.
    /// </summary>
    public class AMVersion : IComparable<AMVersion>, ICloneable
    {
        public AMVersion(int major, int minor, int build, int revision)
        {
            Major = major;
            Minor = minor;
            Build = build;
            Revision = revision;
        }

        public int Major { get; set; }

        public int Minor { get; set; }

        public int Build { get; set; }

        public int Revision { get; set; }

        /// <summary>
        /// Reads "1", "1.2", "1.2.3" or "1.2.3.4"; missing parts are 0.
        /// </summary>
        public static AMVersion Parse(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException(nameof(text));
            }

            // Trim drops outer spaces only. NumberStyles.None below rejects signs and inner
            // spaces, so "-1" or "1. 2" throws FormatException, as does an empty text or an empty
            // part like "1..2".
            var parts = text.Trim().Split('.');
            if (parts.Length == 0 || parts.Length > 4)
            {
                throw new FormatException($"'{text}' is not a version.");
            }

            var numbers = new int[4];
            // Parts not given keep the array's 0: "2.5" fills {2,5,0,0} and gives 2.5.0.0.
            for (var i = 0; i < parts.Length; i++)
            {
                numbers[i] = int.Parse(parts[i], NumberStyles.None, CultureInfo.InvariantCulture);
            }

            return new AMVersion(numbers[0], numbers[1], numbers[2], numbers[3]);
        }

        public int CompareTo(AMVersion other)
        {
            if (other == null)
            {
                // Null sorts below any version.
                return 1;
            }

            // The order is numeric, not textual: 1.10 compares above 1.9 because Minor 10 is
            // greater than 9.
            var result = Major.CompareTo(other.Major);
            if (result == 0)
            {
                result = Minor.CompareTo(other.Minor);
            }

            if (result == 0)
            {
                result = Build.CompareTo(other.Build);
            }

            if (result == 0)
            {
                result = Revision.CompareTo(other.Revision);
            }

            return result;
        }

        public override bool Equals(object obj)
        {
            return obj is AMVersion other && CompareTo(other) == 0;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (((Major * 397) ^ Minor) * 397 ^ Build) * 397 ^ Revision;
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}", Major, Minor, Build, Revision);
        }

        public object Clone()
        {
            return new AMVersion(Major, Minor, Build, Revision);
        }
    }
}
