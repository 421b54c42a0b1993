namespace BraviDor.Data.Reportables
{
    /// <summary>
    /// Kinds of object the console shows. Each value equals the content type of its menu entry, and
    /// names the folder of the external actions offered for it.
    /// </summary>
    public static class ReportableTypes
    {
        public const string Collections = "Collections";

        public const string Collection = "Collection";

        public const string Layers = "Layers";

        public const string Layer = "Layer";

        public const string PackageCategory = "PackageCategory";

        public const string Package = "Package";

        public const string Media = "Media";
    }
}
