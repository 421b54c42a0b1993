/*
 * Builds the paths of an environment's folders and files from an environment folder path and fixed
 * names. The helpers build on one another: ObjectFile is ObjectFolder plus the id and ".xml", and
 * ActionItemFile is ActionSetFolder plus the item id and ".xml". Ids are written with
 * Guid.ToString(), which gives lowercase hex with hyphens. These methods only combine strings and
 * never touch the disk.
 */
using System;

namespace BraviDor.Data.WellKnown
{
    /// <summary>
    /// The names of the folders and files of an environment (under the central folder):
    /// <code>
    /// &lt;env&gt;/environment.xml
    /// &lt;env&gt;/config/collections|layers|utls|computers|categories/&lt;id&gt;.xml
    /// &lt;env&gt;/config/packages/&lt;id&gt;/package.xml, variables.xml, private.xml, icon.png, Files/,
    ///                               actions/&lt;setId&gt;/set.xml and &lt;itemId&gt;.xml
    /// &lt;env&gt;/config/plugins/&lt;id&gt;/plugin.xml, variables.xml, private.xml, icon.png
    /// &lt;env&gt;/config/eventmaps/&lt;id&gt;.xml (+ &lt;id&gt;.png), filters.xml,
    ///               actiontemplates/&lt;id&gt;/template.xml (+ icon.png)
    /// &lt;env&gt;/locks/&lt;objectId&gt;.lock
    /// </code>
    /// </summary>
    internal static class EnvironmentFolders
    {
        public const string EnvironmentFile = "environment.xml";
        public const string Config = "config";
        public const string Collections = "collections";
        public const string Layers = "layers";
        /// <summary>
        /// User-targeted layers are kept under the short folder name "utls", next to "layers".
        /// </summary>
        public const string UserTargetedLayers = "utls";
        public const string Computers = "computers";
        public const string Categories = "categories";
        public const string Packages = "packages";
        public const string Plugins = "plugins";
        public const string EventMaps = "eventmaps";
        public const string ActionTemplates = "actiontemplates";
        public const string FiltersFile = "filters.xml";
        public const string PackageFile = "package.xml";
        public const string PluginFile = "plugin.xml";
        public const string VariablesFile = "variables.xml";
        public const string PrivateVariablesFile = "private.xml";
        public const string Actions = "actions";
        public const string ActionSetFile = "set.xml";
        public const string TemplateFile = "template.xml";
        /// <summary>
        /// This name is capitalized, unlike the other folder names, and is used exactly as written.
        /// </summary>
        public const string Files = "Files";
        public const string Locks = "locks";
        public const string LockExtension = ".lock";
        public const string XmlExtension = ".xml";

        public static string ConfigFolder(string environmentPath)
        {
            return System.IO.Path.Combine(environmentPath, Config);
        }

        public static string ObjectFolder(string environmentPath, string kind)
        {
            // kind is meant to be one of the folder constants above. A rooted kind would make
            // Path.Combine drop the environment path.
            return System.IO.Path.Combine(environmentPath, Config, kind);
        }

        /// <summary>
        /// The file of a collection, layer, user-targeted layer, computer, category or event map.
        /// </summary>
        public static string ObjectFile(string environmentPath, string kind, Guid id)
        {
            // For example, ObjectFile(env, Layers, id) gives env/config/layers/<id>.xml, where
            // <id> has 36 characters with hyphens.
            return System.IO.Path.Combine(ObjectFolder(environmentPath, kind), id.ToString() + XmlExtension);
        }

        public static string PackageFolder(string environmentPath, Guid packageId)
        {
            // The package id becomes the folder name, so package.xml, the variable files and
            // actions/ all sit under config/packages/<id>.
            return System.IO.Path.Combine(environmentPath, Config, Packages, packageId.ToString());
        }

        public static string ActionSetFolder(string componentFolder, Guid actionSetId)
        {
            // The component folder is passed in, such as the result of PackageFolder, so action
            // sets always live inside their component's folder.
            return System.IO.Path.Combine(componentFolder, Actions, actionSetId.ToString());
        }

        public static string ActionItemFile(string componentFolder, Guid actionSetId, Guid actionItemId)
        {
            return System.IO.Path.Combine(ActionSetFolder(componentFolder, actionSetId), actionItemId.ToString() + XmlExtension);
        }

        public static string LocksFolder(string environmentPath)
        {
            return System.IO.Path.Combine(environmentPath, Locks);
        }

        public static string LockFile(string environmentPath, Guid objectId)
        {
            // Lock files sit outside config, in one flat folder, with one file per object id and
            // the .lock extension.
            return System.IO.Path.Combine(LocksFolder(environmentPath), objectId.ToString() + LockExtension);
        }
    }
}
