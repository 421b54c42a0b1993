using System;

namespace BraviDor.UI.Entities
{
    /// <summary>
    /// One setting changed for the target environment, listed on the review page.
    /// </summary>
    public class UiDtapTrackObjectChange
    {
        public UiDtapTrackObjectChange(Guid id, string name)
        {
            Id = id;
            Name = name;
        }

        public Guid Id { get; set; }

        /// <summary>
        /// The setting's display name.
        /// </summary>
        public string Name { get; }

        public object OriginalValue { get; set; }

        public object ModifiedValue { get; set; }

        public bool IsNew { get; set; }

        public bool IsDeleted { get; set; }

        /// <summary>
        /// For example "Port: 80 -> 8080", "Port: 8080 (new override)" or "Port: 80 (override removed)".
        /// </summary>
        public override string ToString()
        {
            if (IsNew)
            {
                return $"{Name}: {ModifiedValue} (new override)";
            }

            if (IsDeleted)
            {
                return $"{Name}: {OriginalValue} (override removed)";
            }

            return $"{Name}: {OriginalValue} -> {ModifiedValue}";
        }
    }
}
