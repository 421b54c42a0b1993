using System.IO;
using BraviDor.Data;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.Tests
{
    /// <summary>
    /// A fresh copy of the shipped central folder (app/central) in a temporary folder, set as the
    /// central path for the time of one test and removed afterwards.
    /// </summary>
    internal sealed class TestEnvironment : IDisposable
    {
        /// <summary>
        /// The environment that ships in app/central.
        /// </summary>
        public static readonly Guid ShippedId = new Guid("e273d3fc-d7fe-4274-8a10-ae70b169ec53");

        public TestEnvironment()
        {
            CentralPath = Path.Combine(Path.GetTempPath(), "central-" + Guid.NewGuid().ToString("N"));
            CopyFolder(FindShippedCentral(), CentralPath);
            Registry.CentralPath = CentralPath;
        }

        public string CentralPath { get; }

        public string ShippedPath => Path.Combine(CentralPath, ShippedId.ToString());

        /// <summary>
        /// A new manager that has read the environment <paramref name="id"/> (the shipped one by
        /// default) from disk.
        /// </summary>
        public DataManager Read(Guid id = default)
        {
            var manager = new DataManager();
            manager.ReadEnvironment(id == Guid.Empty ? ShippedId : id);
            return manager;
        }

        /// <summary>
        /// The console's controller, its environment read again from this central folder (the
        /// controller is one per process and keeps the id of the environment it chose).
        /// </summary>
        public UIDataController Controller()
        {
            var controller = UIDataController.Controller;
            controller.RefreshEnvironments();
            return controller;
        }

        /// <summary>
        /// Adds an empty environment to the central folder.
        /// </summary>
        public Guid AddEnvironment(string name)
        {
            var id = Guid.NewGuid();
            Directory.CreateDirectory(Path.Combine(CentralPath, id.ToString()));
            System.IO.File.WriteAllText(Path.Combine(CentralPath, id.ToString(), "environment.xml"),
                $"<Environment Id=\"{id}\" Name=\"{name}\" Version=\"1.0.0.0\" />");
            return id;
        }

        public void Dispose()
        {
            Registry.CentralPath = null;
            if (Directory.Exists(CentralPath))
            {
                Directory.Delete(CentralPath, true);
            }
        }

        private static string FindShippedCentral()
        {
            for (var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); folder != null; folder = folder.Parent)
            {
                var central = Path.Combine(folder.FullName, "app", "central");
                if (Directory.Exists(central))
                {
                    return central;
                }
            }

            throw new DirectoryNotFoundException("app/central was not found above " + AppDomain.CurrentDomain.BaseDirectory);
        }

        private static void CopyFolder(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (var file in Directory.GetFiles(source))
            {
                System.IO.File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
            }

            foreach (var folder in Directory.GetDirectories(source))
            {
                CopyFolder(folder, Path.Combine(target, Path.GetFileName(folder)));
            }
        }
    }
}
