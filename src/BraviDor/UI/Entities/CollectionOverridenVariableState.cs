namespace BraviDor.UI.Entities
{
    /// <summary>
    /// What happened to a collection's override of a setting since it was shown: Add and Delete
    /// are pending toggles of a collection view, New and Deleted what a wizard page reports, and
    /// Unknown what a control that does not track overrides answers.
    /// </summary>
    public enum CollectionOverridenVariableState
    {
        Unknown,
        Unchanged,
        New,
        Add,
        Delete,
        Deleted
    }
}
