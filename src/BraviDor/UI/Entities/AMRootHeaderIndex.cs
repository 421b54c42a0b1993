namespace BraviDor.UI.Entities
{
    /// <summary>
    /// Column indices of the root package categories grid: name, number of sub categories, number
    /// of packages, open and remove.
    /// </summary>
    public enum AMRootHeaderIndex
    {
        RowHeaderText = 0,
        Categories = 1,
        Packages = 2,
        Open = 3,
        Delete = 4
    }
}
