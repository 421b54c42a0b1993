namespace BraviDor.Data
{
    /// <summary>
    /// An entry of a package's action tree: an action set or an action item, ordered among its
    /// siblings by <see cref="OrderNumber"/>.
    /// </summary>
    public interface IAction
    {
        string Name { get; }

        int OrderNumber { get; set; }
    }
}
