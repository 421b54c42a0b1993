namespace BraviDor.Data.FileLocking
{
    /// <summary>
    /// Outcome of a lock request. The console disables editing on
    /// <see cref="LockRequestFailed"/> only.
    /// </summary>
    public enum FileLockMessageEnumeration
    {
        /// <summary>The lock was taken.</summary>
        LockReadOk,

        /// <summary>Another user or machine holds a lock that has not expired.</summary>
        LockRequestFailed,

        /// <summary>The lock file could not be read or written in time.</summary>
        LockRequestTimeout,

        /// <summary>The lock belongs to someone else.</summary>
        ForeignLock,

        /// <summary>The lock already belonged to this user on this machine.</summary>
        OwnLock
    }
}
