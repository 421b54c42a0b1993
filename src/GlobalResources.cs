using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Strings shared by the whole console (title, documentation link, fixed captions), read from
    /// GlobalResources.resx next to this file.
    /// </summary>
    internal static class GlobalResources
    {
        private static ResourceManager _resourceManager;

        /// <summary>
        /// The resource manager of GlobalResources.resx, created on first use.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                {
                    _resourceManager = new ResourceManager("BraviDor.UI.Controls.GlobalResources", typeof(GlobalResources).Assembly);
                }

                return _resourceManager;
            }
        }

        /// <summary>
        /// Culture used for the lookups; null means the current UI culture.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// The product title shown in the main window's caption after the environment name.
        /// </summary>
        internal static string ProductTitle => ResourceManager.GetString("ProductTitle", Culture);

        /// <summary>
        /// The address the help menu's "Get help online" opens.
        /// </summary>
        internal static string AMDocumentationLink => ResourceManager.GetString("AMDocumentationLink", Culture);

        /// <summary>
        /// The breadcrumb shown while the plugin settings view is open; the menu controller also
        /// recognises that view by this text when the environment is refreshed.
        /// </summary>
        internal static string AMMenuController_DestinationText_For_Plugin_Settings_View =>
            ResourceManager.GetString("AMMenuController_DestinationText_For_Plugin_Settings_View", Culture);

        /// <summary>
        /// Caption of the package settings box of the DTAP overrides page while no package is
        /// selected.
        /// </summary>
        internal static string CollectionPackageOverridesWizardView_CreateAdditionalInfoLabel_Please_select_a_package_to_view_its_overrides_ =>
            ResourceManager.GetString("CollectionPackageOverridesWizardView_CreateAdditionalInfoLabel_Please_select_a_package_to_view_its_overrides_", Culture);
    }
}
