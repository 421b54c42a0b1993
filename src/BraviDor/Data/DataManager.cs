using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using AMLicenseReader;
using BraviDor.Data.Entities;
using BraviDor.Data.Licensing;
using BraviDor.Data.Types;
using BraviDor.Data.Utilities;
using BraviDor.Data.WellKnown;
using BraviDor.Licensing.AMLicenseReader.Exceptions;

namespace BraviDor.Data
{
    /// <summary>
    /// Reads an environment from the central folder into <see cref="Environment"/> and keeps its
    /// files in step with it. The console edits the objects of <see cref="Environment"/> in place
    /// and then asks the manager to store them by id; the manager writes the object it holds (an
    /// identity map) and replaces the environment's lists, never changes them, when objects are
    /// added or removed. Writes are serialized by one lock per manager.
    /// </summary>
    public partial class DataManager
    {
        private const string LicenseFileName = "license.amlic";
        private const string CreationDateKey = "Creation date";
        private const string AuthorKey = "Author";
        private const string LastModifiedByKey = "Last modified by";
        private const string LastModifiedKey = "Last modified";

        private readonly object _sync = new object();
        private readonly List<CorruptedXmlFile> _corruptedFiles = new List<CorruptedXmlFile>();

        public DataManager()
        {
        }

        /// <summary>
        /// The manager whose environment <see cref="PackageCategory.Save"/> writes to: the first
        /// manager that read an environment, unless set otherwise.
        /// </summary>
        public static DataManager Current { get; set; }

        /// <summary>
        /// The loaded environment; null until one is read, or when its environment.xml cannot be
        /// read.
        /// </summary>
        public Environment Environment { get; set; }

        /// <summary>
        /// The user name written into locks and metadata.
        /// </summary>
        internal static string UserName => $"{System.Environment.UserDomainName}\\{System.Environment.UserName}";

        /// <summary>
        /// Loads the environment folder &lt;central&gt;/&lt;environmentId&gt; into
        /// <see cref="Environment"/>. Every file that cannot be read is added to
        /// <see cref="GetCorruptedXmlFileList"/> and left out; the rest loads.
        /// </summary>
        public void ReadEnvironment(Guid environmentId)
        {
            var path = System.IO.Path.Combine(GetCentralPath(), environmentId.ToString());
            if (!System.IO.Directory.Exists(path))
            {
                throw new System.IO.DirectoryNotFoundException($"The environment folder '{path}' does not exist.");
            }

            var environment = LoadEnvironment(environmentId, path);
            lock (_sync)
            {
                Environment = environment;
            }

            if (Current == null)
            {
                Current = this;
            }
        }

        public string GetCentralPath()
        {
            return Registry.GetCentralPath();
        }

        /// <summary>
        /// The files that could not be read by any load of this manager. The same list is
        /// returned each time; the console clears it once shown.
        /// </summary>
        public List<CorruptedXmlFile> GetCorruptedXmlFileList()
        {
            return _corruptedFiles;
        }

        /// <summary>
        /// Removes, from memory and from their files, the overrides of collections, packages and
        /// computers whose variable no longer exists.
        /// </summary>
        public void DeleteObsoleteOverrides()
        {
            lock (_sync)
            {
                var environment = RequireEnvironment();
                foreach (var collection in environment.Collections.Where(c => c.ObsoleteOverriddenVariables.Count > 0))
                {
                    collection.ObsoleteOverriddenVariables = new List<OverriddenVariable>();
                    WriteCollection(collection);
                }

                foreach (var package in environment.Packages.Where(p => p.ObsoleteOverriddenVariables.Count > 0))
                {
                    package.ObsoleteOverriddenVariables = new List<OverriddenVariable>();
                    WritePackage(package);
                }

                foreach (var computer in environment.Computers.Where(c => c.ObsoleteOverriddenVariables.Count > 0))
                {
                    computer.ObsoleteOverriddenVariables = new List<OverriddenVariable>();
                    WriteComputer(computer);
                }
            }
        }

        /// <summary>
        /// Reads the installed licence (license.amlic in the central folder) through the licence
        /// reader, which throws an <see cref="AmLicenseException"/> when it refuses it.
        /// </summary>
        public void TryGetLicense()
        {
            LicenseReader.ReadLicense(GetLicensePath());
        }

        /// <summary>
        /// Throws <see cref="GracePeriodException"/> when the installed licence has expired and is
        /// in its grace period. A licence the reader refuses is left to <see cref="TryGetLicense"/>.
        /// </summary>
        public void CheckLicenseGracePeriod()
        {
            LicenseInfo license;
            try
            {
                license = LicenseReader.ReadLicense(GetLicensePath());
            }
            catch (AmLicenseException)
            {
                return;
            }

            if (license != null && license.Status == LicenseStatus.Expired)
            {
                throw new GracePeriodException($"The license expired on {license.ExpirationDate:d} and is in its grace period. Please apply a new license.");
            }
        }

        /// <summary>
        /// Reads a licence file through the licence reader, without installing it.
        /// </summary>
        public LicenseInfo ReadLicense(string path)
        {
            return LicenseReader.ReadLicense(path);
        }

        /// <summary>
        /// Installs a licence file as license.amlic in the central folder, once the licence reader
        /// has read it; a licence the reader refuses is not installed.
        /// </summary>
        public void ApplyLicense(string path)
        {
            LicenseReader.ReadLicense(path);
            System.IO.File.Copy(path, GetLicensePath(), true);
        }

        private string GetLicensePath()
        {
            return System.IO.Path.Combine(GetCentralPath(), LicenseFileName);
        }

        private Environment RequireEnvironment()
        {
            return Environment ?? throw new InvalidOperationException("No environment is loaded.");
        }

        private void AddCorruptedFile(string path, Exception exception)
        {
            lock (_corruptedFiles)
            {
                _corruptedFiles.Add(new CorruptedXmlFile(path, exception));
            }
        }

        /// <summary>
        /// The root element of an XML file, or null (and the file listed as corrupted) when it
        /// cannot be read.
        /// </summary>
        private XElement TryLoadRoot(string file)
        {
            try
            {
                return XmlFiles.Load(file).Root ?? throw new InvalidOperationException("The file has no root element.");
            }
            catch (Exception exception)
            {
                AddCorruptedFile(file, exception);
                return null;
            }
        }

        /// <summary>
        /// Reads an object from its file, or returns null (and lists the file as corrupted).
        /// </summary>
        private T TryRead<T>(string file, Func<XElement, T> read) where T : class
        {
            var root = TryLoadRoot(file);
            if (root == null)
            {
                return null;
            }

            try
            {
                return read(root);
            }
            catch (Exception exception)
            {
                AddCorruptedFile(file, exception);
                return null;
            }
        }

        private static void StampCreated(Metadata metadata)
        {
            if (metadata == null)
            {
                return;
            }

            metadata.Properties[CreationDateKey] = DateTime.UtcNow.Ticks.ToString(System.Globalization.CultureInfo.InvariantCulture);
            metadata.Properties[AuthorKey] = UserName;
        }

        private static void StampModified(Metadata metadata)
        {
            if (metadata == null)
            {
                return;
            }

            metadata.Properties[LastModifiedKey] = DateTime.UtcNow.Ticks.ToString(System.Globalization.CultureInfo.InvariantCulture);
            metadata.Properties[LastModifiedByKey] = UserName;
        }

        private static AMVersion NextVersion(AMVersion version)
        {
            var current = version ?? new AMVersion(1, 0, 0, 0);
            return new AMVersion(current.Major, current.Minor, current.Build, current.Revision + 1);
        }

        private static List<T> With<T>(List<T> list, T item)
        {
            return new List<T>(list) { item };
        }

        private static List<T> Without<T>(List<T> list, Func<T, bool> remove)
        {
            return list.Where(item => !remove(item)).ToList();
        }

        private static List<T> Replacing<T>(List<T> list, Func<T, bool> match, T item)
        {
            var copy = list.Select(existing => match(existing) ? item : existing).ToList();
            if (!copy.Contains(item))
            {
                copy.Add(item);
            }

            return copy;
        }

        private void WriteCollection(Collection collection)
        {
            XmlFiles.Save(EnvironmentFolders.ObjectFile(Environment.Path, EnvironmentFolders.Collections, collection.Id), ObjectXml.CollectionToElement(collection));
        }

        private void WriteLayer(Layer layer)
        {
            XmlFiles.Save(EnvironmentFolders.ObjectFile(Environment.Path, EnvironmentFolders.Layers, layer.Id), ObjectXml.LayerToElement(layer));
        }

        private void WriteUserTargetedLayer(UserTargetedLayer layer)
        {
            XmlFiles.Save(EnvironmentFolders.ObjectFile(Environment.Path, EnvironmentFolders.UserTargetedLayers, layer.Id), ObjectXml.UserTargetedLayerToElement(layer));
        }

        private void WriteComputer(Computer computer)
        {
            XmlFiles.Save(EnvironmentFolders.ObjectFile(Environment.Path, EnvironmentFolders.Computers, computer.Id), ObjectXml.ComputerToElement(computer));
        }

        private void WriteCategory(PackageCategory category)
        {
            XmlFiles.Save(EnvironmentFolders.ObjectFile(Environment.Path, EnvironmentFolders.Categories, category.Id), ObjectXml.CategoryToElement(category));
        }

        private void WritePackage(Package package)
        {
            XmlFiles.Save(System.IO.Path.Combine(package.Path, EnvironmentFolders.PackageFile), ObjectXml.PackageToElement(package));
        }

        private static void DeleteFile(string path)
        {
            if (System.IO.File.Exists(path))
            {
                System.IO.File.Delete(path);
            }
        }
    }
}
