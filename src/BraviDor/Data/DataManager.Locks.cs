using System;
using System.Linq;
using AM.Data.Manager;
using BraviDor.Data.FileLocking;
using BraviDor.Data.Preferences;
using BraviDor.Data.WellKnown;

namespace BraviDor.Data
{
    /// <summary>
    /// Edit locks on collections, layers and packages: a lock file per object names the user and
    /// machine holding it; it holds for <see cref="LockPreferences.Timeout"/> and is refused to anyone else
    /// until then.
    /// </summary>
    public partial class DataManager
    {
        private static string MachineName => System.Environment.MachineName;

        /// <summary>
        /// Takes (or renews) the lock on the object for this user. When another user or machine
        /// holds a lock that has not expired, nothing is taken and the reply says
        /// <see cref="FileLockMessageEnumeration.LockRequestFailed"/>, with the holder and the time
        /// left.
        /// </summary>
        public FileLockMessage RequestLock(ILockable lockable)
        {
            lock (_sync)
            {
                var path = EnvironmentFolders.LockFile(RequireEnvironment().Path, lockable.Id);
                var now = DateTime.UtcNow;
                var existing = FileLockStore.Read(path);
                if (FileLockStore.IsActive(existing, now) && !FileLockStore.IsOwnedBy(existing, UserName, MachineName))
                {
                    return FileLockMessage.ForeignLock(existing.ExpiresUtc - now, FileLockStore.Describe(existing), FileLockMessageEnumeration.LockRequestFailed);
                }

                var fileLock = new FileLock
                {
                    User = UserName,
                    Machine = MachineName,
                    AcquiredUtc = now,
                    ExpiresUtc = now + LockPreferences.Timeout
                };
                try
                {
                    FileLockStore.Write(path, fileLock);
                }
                catch (System.IO.IOException)
                {
                    return new FileLockMessage(FileLockMessageEnumeration.LockRequestTimeout, TimeSpan.Zero, string.Empty);
                }

                return new FileLockMessage(FileLockMessageEnumeration.LockReadOk, LockPreferences.Timeout, FileLockStore.Describe(fileLock));
            }
        }

        /// <summary>
        /// Throws <see cref="FileLockedException"/> when another user or machine holds a lock on
        /// the object that has not expired.
        /// </summary>
        public void TryLockConditions(ILockable lockable)
        {
            var environment = RequireEnvironment();
            var existing = FileLockStore.Read(EnvironmentFolders.LockFile(environment.Path, lockable.Id));
            if (FileLockStore.IsActive(existing, DateTime.UtcNow) && !FileLockStore.IsOwnedBy(existing, UserName, MachineName))
            {
                throw new FileLockedException($"'{lockable.Name}' is locked by {FileLockStore.Describe(existing)} until {existing.ExpiresUtc.ToLocalTime():t}.");
            }
        }

        /// <summary>
        /// Gives up this user's lock on the object.
        /// </summary>
        public void RemoveLock(ILockable lockable)
        {
            lock (_sync)
            {
                var path = EnvironmentFolders.LockFile(RequireEnvironment().Path, lockable.Id);
                var existing = FileLockStore.Read(path);
                if (existing == null || FileLockStore.IsOwnedBy(existing, UserName, MachineName))
                {
                    DeleteFile(path);
                }
            }
        }

        /// <summary>
        /// Gives up every lock of this user on this machine; with <paramref name="removeAll"/>
        /// every lock of the environment, whoever holds it.
        /// </summary>
        public void RemoveLocks(bool removeAll = false)
        {
            lock (_sync)
            {
                var folder = EnvironmentFolders.LocksFolder(RequireEnvironment().Path);
                if (!System.IO.Directory.Exists(folder))
                {
                    return;
                }

                foreach (var file in System.IO.Directory.GetFiles(folder, "*" + EnvironmentFolders.LockExtension))
                {
                    if (removeAll || FileLockStore.IsOwnedBy(FileLockStore.Read(file), UserName, MachineName))
                    {
                        DeleteFile(file);
                    }
                }
            }
        }
    }
}
