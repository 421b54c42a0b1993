namespace BraviDor.UI.Entities
{
    /// <summary>
    /// What happened to a collection's override of a setting since it was shown: a collection
    /// view records a pending Add or Delete, which a wizard page reads as New or Deleted (the
    /// same values), and Unknown is what a control that does not track overrides answers.
    /// </summary>
    public enum CollectionOverridenVariableState
    {
        Unknown,
        Unchanged,
        New,
        Add = New,
        Deleted,
        Delete = Deleted
    }
}
