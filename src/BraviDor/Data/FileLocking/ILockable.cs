using System;

namespace BraviDor.Data.FileLocking
{
    /// <summary>
    /// An object that is edited under a lock (collections, layers, packages): the lock file is
    /// named after <see cref="Id"/> and messages name the object by <see cref="Name"/>.
    /// </summary>
    public interface ILockable
    {
        Guid Id { get; }

        string Name { get; }
    }
}
