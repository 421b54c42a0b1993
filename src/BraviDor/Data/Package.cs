using System;
using System.Collections.Generic;
using System.Linq;
using BraviDor.Data.FileLocking;
using BraviDor.Data.Types;

namespace BraviDor.Data
{
    /// <summary>
    /// A software package: its category (null means none, shown as "Lost and found"), the media
    /// revision it installs, its settings, action sets and imported files.
    /// </summary>
    public class Package : Component, ILockable, IMetadataContainer
    {
        public Package()
            : base(ComponentType.Package)
        {
        }

        public string Description { get; set; } = string.Empty;

        public string Comments { get; set; } = string.Empty;

        public AMVersion Version { get; set; } = new AMVersion(1, 0, 0, 0);

        /// <summary>
        /// For a package listed in an import archive: the layer or collection it is placed in
        /// there. Not stored.
        /// </summary>
        public Guid ParentId { get; set; }

        /// <summary>
        /// For a package listed in an import archive: whether the environment already has it.
        /// Not stored.
        /// </summary>
        public bool AlreadyExists { get; set; }

        public PackageCategory PackageCategory { get; set; }

        public MediaRevision MediaRevision { get; set; }

        /// <summary>
        /// Set when action items were read in an earlier file format; they are converted by
        /// <see cref="DataManager.SaveActionItems"/>.
        /// </summary>
        public bool ContainsOldFormatActionItems { get; set; }

        /// <summary>
        /// Values of plugin settings overridden for this package.
        /// </summary>
        public List<OverriddenVariable> OverriddenVariables { get; set; } = new List<OverriddenVariable>();

        /// <summary>
        /// Overrides found in the package's file whose variable no longer exists.
        /// </summary>
        public List<OverriddenVariable> ObsoleteOverriddenVariables { get; set; } = new List<OverriddenVariable>();

        public Metadata Metadata { get; set; } = new Metadata();

        public ActionItem GetActionItem(Guid actionSetId, Guid actionItemId)
        {
            return GetActionSet(actionSetId)?.ActionItems.FirstOrDefault(item => item.Id == actionItemId);
        }
    }
}
