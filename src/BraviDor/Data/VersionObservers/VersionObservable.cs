using System.Collections.Generic;

namespace BraviDor.Data.VersionObservers
{
    /// <summary>
    /// Keeps the views that show an object's version and tells them when a save changed it.
    /// </summary>
    public class VersionObservable
    {
        private readonly List<IVersionObserver> _observers = new List<IVersionObserver>();

        private readonly object _sync = new object();

        public void RegisterObserver(IVersionObserver observer)
        {
            lock (_sync)
            {
                if (observer != null && !_observers.Contains(observer))
                {
                    _observers.Add(observer);
                }
            }
        }

        public void UnregisterObserver(IVersionObserver observer)
        {
            lock (_sync)
            {
                _observers.Remove(observer);
            }
        }

        /// <summary>
        /// Calls <see cref="IVersionObserver.Notify"/> on every registered view; a view may
        /// unregister itself while being notified.
        /// </summary>
        public void NotifyObservers()
        {
            IVersionObserver[] observers;
            lock (_sync)
            {
                observers = _observers.ToArray();
            }

            foreach (var observer in observers)
            {
                observer.Notify();
            }
        }
    }
}
