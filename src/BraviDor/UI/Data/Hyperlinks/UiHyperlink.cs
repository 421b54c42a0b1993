using System;
using System.Collections.Generic;
using System.Linq;

namespace BraviDor.UI.Data.Hyperlinks
{
    /// <summary>
    /// A link embedded in metadata text between double braces, written as
    /// <c>&lt;scheme&gt;://&lt;object id&gt;/&lt;property&gt;/.../&lt;label&gt;</c>. For example
    /// <c>amlayer://{id}/Office</c> points at a layer and shows "Office", and
    /// <c>ammedia://{id}/3/Vendor-Name</c> points at revision 3 of a media.
    /// </summary>
    public class UiHyperlink
    {
        private static readonly Dictionary<string, UiHyperlinkType> Schemes =
            new Dictionary<string, UiHyperlinkType>(StringComparer.OrdinalIgnoreCase)
            {
                { "amcollection", UiHyperlinkType.Collection },
                { "amlayer", UiHyperlinkType.Layer },
                { "ammedia", UiHyperlinkType.Media }
            };

        private const string SchemeSeparator = "://";

        /// <summary>
        /// Number of path segments between the id and the label: a media link carries its
        /// revision number there.
        /// </summary>
        private static int PropertyCount(UiHyperlinkType type)
        {
            return type == UiHyperlinkType.Media ? 1 : 0;
        }

        public UiHyperlink()
        {
            Properties = new List<string>();
        }

        /// <summary>
        /// The text shown for the link.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// The whole link text; <see cref="FromString"/> parses it back into an equal link.
        /// </summary>
        public string Url { get; set; }

        public UiHyperlinkType Type { get; set; }

        public Guid ObjectId { get; set; }

        /// <summary>
        /// The segments between the id and the label (for a media link: the revision).
        /// </summary>
        public List<string> Properties { get; set; }

        public static bool IsHyperlink(string text)
        {
            return FromString(text) != null;
        }

        /// <summary>
        /// Parses a link; returns null when the text is not one (unknown scheme or no valid id).
        /// </summary>
        public static UiHyperlink FromString(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            var url = text.Trim();
            var schemeEnd = url.IndexOf(SchemeSeparator, StringComparison.Ordinal);
            if (schemeEnd <= 0 || !Schemes.TryGetValue(url.Substring(0, schemeEnd), out var type))
            {
                return null;
            }

            var path = url.Substring(schemeEnd + SchemeSeparator.Length);
            var segments = path.Split('/');
            if (!Guid.TryParse(segments[0], out var objectId))
            {
                return null;
            }

            var propertyCount = Math.Min(PropertyCount(type), segments.Length - 1);
            var properties = segments.Skip(1).Take(propertyCount).ToList();
            // The label is the rest of the path, so a name that holds a '/' stays whole.
            var label = string.Join("/", segments.Skip(1 + propertyCount));

            return new UiHyperlink
            {
                Type = type,
                ObjectId = objectId,
                Properties = properties,
                Label = string.IsNullOrEmpty(label) ? objectId.ToString() : label,
                Url = url
            };
        }

        public override string ToString()
        {
            return Url;
        }
    }
}
