using System;

namespace BraviDor.Data.Types
{
    /// <summary>
    /// A shortcut to create: its name, icon, start-menu location, the file it starts and the
    /// folder it starts in.
    /// </summary>
    public class Target : ICloneable
    {
        public Guid Id { get; set; }

        public string Name { get; set; } = string.Empty;

        public string Icon { get; set; } = string.Empty;

        public string StartMenuLocation { get; set; } = string.Empty;

        public File TargetFile { get; set; }

        public Folder Workdir { get; set; }

        /// <summary>
        /// The shortcut's name, as the target list shows it.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        public object Clone()
        {
            return new Target
            {
                Id = Id,
                Name = Name,
                Icon = Icon,
                StartMenuLocation = StartMenuLocation,
                TargetFile = (File)TargetFile?.Clone(),
                Workdir = (Folder)Workdir?.Clone()
            };
        }
    }
}
