namespace BraviDor.UI.Entities
{
    /// <summary>
    /// Column indices of a package category's grid, whose columns are name, open, remove and the
    /// selection check box, in that order.
    /// </summary>
    public enum AMPackageCategoryIndex
    {
        Open = 1,
        Delete = 2,
        Select = 3
    }
}
