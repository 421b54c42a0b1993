namespace BraviDor.UI.Data.Blueprints
{
    /// <summary>
    /// Where the media of a blueprint's package comes from on import: already in the media store,
    /// from the archive, a revision the user assigned, a media the user imported, or nowhere yet
    /// (the import cannot go on).
    /// </summary>
    public enum MediaImportState
    {
        ExistsInEnvironment,
        ExistsInBlueprint,
        MediaAssigned,
        MediaIsNew,
        NotStored
    }
}
