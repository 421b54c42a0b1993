using System;

namespace BraviDor.Data
{
    /// <summary>
    /// Reference from a package to one revision of a media. Equal when media and revision match.
    /// </summary>
    public class MediaRevision
    {
        public MediaRevision(Guid mediaId, int revision)
        {
            MediaId = mediaId;
            Revision = revision;
        }

        public Guid MediaId { get; set; }

        public int Revision { get; set; }

        /// <summary>
        /// True when there is no reference, or it names no media or no revision (revisions count
        /// from 1).
        /// </summary>
        public static bool IsNullOrNotSet(MediaRevision mediaRevision)
        {
            return mediaRevision == null || mediaRevision.MediaId == Guid.Empty || mediaRevision.Revision <= 0;
        }

        public override bool Equals(object obj)
        {
            return obj is MediaRevision other && other.MediaId == MediaId && other.Revision == Revision;
        }

        public override int GetHashCode()
        {
            return MediaId.GetHashCode() * 397 ^ Revision;
        }
    }
}
