namespace BraviDor.UI.Data.Blueprints
{
    /// <summary>
    /// How the computers of one collection are deployed: one after the other, the first one alone
    /// and then the rest together, or all together. First, Last and Any only place an item in a
    /// list; they deploy nothing.
    /// </summary>
    public enum ComputerDeploymentOrder
    {
        AllSequental,
        FirstSequentiallyRestParallel,
        AllParallel,
        First,
        Last,
        Any
    }
}
