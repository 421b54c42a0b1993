using System;
using System.Collections.Generic;
using System.Linq;
using BraviDor.Data.Entities;
using BraviDor.Data.Utilities;
using BraviDor.Data.WellKnown;

namespace BraviDor.Data
{
    /// <summary>
    /// The environments under the central folder (each a folder named after its id holding an
    /// environment.xml), read without loading them.
    /// </summary>
    public class EnvironmentDataManager
    {
        public EnvironmentDataManager()
        {
            Environments = ReadEnvironments(Registry.GetCentralPath());
        }

        /// <summary>
        /// The environments found, by name; folders without a readable environment.xml are left
        /// out.
        /// </summary>
        public List<EnvironmentInfo> Environments { get; set; }

        private static List<EnvironmentInfo> ReadEnvironments(string centralPath)
        {
            var environments = new List<EnvironmentInfo>();
            if (string.IsNullOrEmpty(centralPath) || !System.IO.Directory.Exists(centralPath))
            {
                return environments;
            }

            foreach (var folder in System.IO.Directory.GetDirectories(centralPath))
            {
                var file = System.IO.Path.Combine(folder, EnvironmentFolders.EnvironmentFile);
                if (!Guid.TryParse(System.IO.Path.GetFileName(folder), out var id) || !System.IO.File.Exists(file))
                {
                    continue;
                }

                try
                {
                    var environment = new Environment { Id = id };
                    ObjectXml.ReadEnvironment(XmlFiles.Load(file).Root, environment);
                    environments.Add(new EnvironmentInfo { Id = id, Name = environment.Name });
                }
                catch (Exception)
                {
                    // An environment whose file cannot be read is not offered.
                }
            }

            return environments.OrderBy(e => e.Name, StringComparer.OrdinalIgnoreCase).ToList();
        }
    }
}
