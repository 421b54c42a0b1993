using System;
using System.Collections.Generic;

namespace BraviDor.UI.Entities
{
    /// <summary>
    /// What the plugin and package views leave out.
    /// </summary>
    public static class ExclusionSettings
    {
        static ExclusionSettings()
        {
            VariableExclusionList = new List<ExclusionEntry>();

            // Plugins that provision computers for a collection (hypervisor, imaging, SCCM) have
            // nothing to set per package, so a package view shows no tab for them.
            PluginsExcludedFromPackageView = new List<Guid>
            {
                AM.Data.WellKnown.WellKnown.Plugins.Hypervisor.Id,
                AM.Data.WellKnown.WellKnown.Plugins.Imaging.Id,
                AM.Data.WellKnown.WellKnown.Plugins.SccmConnector.Id
            };
        }

        /// <summary>
        /// Plugin settings that plugin views do not list, matched on both Id and ParentId.
        /// </summary>
        public static List<ExclusionEntry> VariableExclusionList { get; set; }

        /// <summary>
        /// Ids of plugins that get no tab in a package view.
        /// </summary>
        public static List<Guid> PluginsExcludedFromPackageView { get; set; }
    }
}
