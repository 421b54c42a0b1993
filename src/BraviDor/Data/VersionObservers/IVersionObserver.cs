namespace BraviDor.Data.VersionObservers
{
    /// <summary>
    /// A view that shows the version of an object and refreshes it when told the version changed.
    /// </summary>
    public interface IVersionObserver
    {
        void Notify();
    }
}
