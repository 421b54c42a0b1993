using System;
using System.Configuration;
using System.IO;
using System.Linq;
using BraviDor.Data;

namespace BraviDor.UI.Data
{
    /// <summary>
    /// The console's access to its data: the environment it shows and the manager that reads and
    /// stores it. The environment is the one the application setting "Environment" names (by
    /// name or id) among those under the central folder, or the first one found there when the
    /// setting is empty.
    /// </summary>
    public class UIDataController
    {
        private const string EnvironmentSettingName = "Environment";

        private static readonly object InstanceLock = new object();
        private static UIDataController _controller;

        private Guid _environmentId;

        private UIDataController()
        {
            Manager = new DataManager();
            // Package categories of a blueprint store themselves through the current manager.
            DataManager.Current = Manager;
            LoadEnvironment(SelectEnvironmentId());
        }

        /// <summary>
        /// The one controller, created (and its environment read) on first use.
        /// </summary>
        public static UIDataController Controller
        {
            get
            {
                lock (InstanceLock)
                {
                    return _controller ?? (_controller = new UIDataController());
                }
            }
        }

        /// <summary>
        /// The environment shown; null when it could not be read (the reason is then in
        /// <see cref="DataManager.GetCorruptedXmlFileList"/>).
        /// </summary>
        public BraviDor.Data.Environment Environment { get; private set; }

        public DataManager Manager { get; private set; }

        /// <summary>
        /// Reads the environment again from its folder; objects taken from the previous
        /// <see cref="Environment"/> are stale afterwards. When that environment is gone, the
        /// environment is chosen again.
        /// </summary>
        public void RefreshEnvironments()
        {
            var environments = new EnvironmentDataManager().Environments;
            var id = environments.Any(e => e.Id == _environmentId) ? _environmentId : SelectEnvironmentId();
            LoadEnvironment(id);
        }

        private void LoadEnvironment(Guid environmentId)
        {
            _environmentId = environmentId;
            if (environmentId == Guid.Empty)
            {
                Manager.GetCorruptedXmlFileList().Add(new CorruptedXmlFile(Registry.GetCentralPath(),
                    new DirectoryNotFoundException(DescribeMissingEnvironment())));
                Environment = null;
                return;
            }

            try
            {
                Manager.ReadEnvironment(environmentId);
                Environment = Manager.Environment;
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
            {
                Manager.GetCorruptedXmlFileList().Add(new CorruptedXmlFile(Path.Combine(Registry.GetCentralPath() ?? string.Empty, environmentId.ToString()), exception));
                Environment = null;
            }
        }

        /// <summary>
        /// The id of the environment named by the setting, or of the first environment when the
        /// setting is empty; Guid.Empty when there is none.
        /// </summary>
        private static Guid SelectEnvironmentId()
        {
            var environments = new EnvironmentDataManager().Environments;
            var setting = ConfigurationManager.AppSettings[EnvironmentSettingName]?.Trim();
            if (string.IsNullOrEmpty(setting))
            {
                return environments.FirstOrDefault()?.Id ?? Guid.Empty;
            }

            if (Guid.TryParse(setting, out var id))
            {
                return environments.Any(e => e.Id == id) ? id : Guid.Empty;
            }

            return environments.FirstOrDefault(e => string.Equals(e.Name, setting, StringComparison.OrdinalIgnoreCase))?.Id ?? Guid.Empty;
        }

        private static string DescribeMissingEnvironment()
        {
            var setting = ConfigurationManager.AppSettings[EnvironmentSettingName]?.Trim();
            return string.IsNullOrEmpty(setting)
                ? $"No environment was found in the central folder '{Registry.GetCentralPath()}'."
                : $"The environment '{setting}' was not found in the central folder '{Registry.GetCentralPath()}'.";
        }
    }
}
