namespace BraviDor.UI.Data.Blueprints
{
    /// <summary>
    /// A setting's own display name, group and description, kept while another label is shown in
    /// their place.
    /// </summary>
    public class StoredSettings
    {
        public string Name { get; set; }

        public string Group { get; set; }

        public string Description { get; set; }
    }
}
