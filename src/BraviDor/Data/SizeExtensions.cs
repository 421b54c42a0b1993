/*
 * Turns a byte count into a short size for people, scaled to the largest fitting unit and written
 * in the current culture.
 */
using System.Globalization;

namespace BraviDor.Data
{
    /// <summary>
    /// Sizes in bytes written for people: "512 B", "1.5 KB", "12.3 MB", ...
    /// </summary>
    public static class SizeExtensions
    {
        private static readonly string[] Units = { "B", "KB", "MB", "GB", "TB", "PB" };

        public static string GetSizeReadable(this long bytes)
        {
            double size = bytes;
            var unit = 0;
            // Divides by 1024 until the size is under 1024 or the unit is PB; Abs keeps negative
            // sizes scaling too. For example, 1536 becomes 1.5 with KB.
            while (System.Math.Abs(size) >= 1024 && unit < Units.Length - 1)
            {
                size /= 1024;
                unit++;
            }

            // Sizes under 1024 show the exact byte count; larger ones keep at most one decimal.
            return unit == 0
                ? string.Format(CultureInfo.CurrentCulture, "{0} {1}", bytes, Units[unit])
                : string.Format(CultureInfo.CurrentCulture, "{0:0.#} {1}", size, Units[unit]);
        }
    }
}
