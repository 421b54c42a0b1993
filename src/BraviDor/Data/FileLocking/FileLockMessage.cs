using System;

namespace BraviDor.Data.FileLocking
{
    /// <summary>
    /// Reply to a lock request: whether the lock was obtained, who holds it, and how long the lock
    /// lasts. The status bar shows <see cref="ToString"/> followed by the minutes left.
    /// </summary>
    public class FileLockMessage
    {
        public FileLockMessage(FileLockMessageEnumeration lockSettings, TimeSpan timeOutDuration, string owner)
        {
            LockSettings = lockSettings;
            TimeOutDuration = timeOutDuration;
            Owner = owner;
        }

        public FileLockMessageEnumeration LockSettings { get; set; }

        /// <summary>
        /// Time left until the lock expires.
        /// </summary>
        public TimeSpan TimeOutDuration { get; set; }

        /// <summary>
        /// Who holds the lock ("user on machine"); empty when unknown.
        /// </summary>
        public string Owner { get; set; }

        /// <summary>
        /// A message about a lock held by someone else (or, with <see cref="FileLockMessageEnumeration.LockReadOk"/>,
        /// by this user).
        /// </summary>
        public static FileLockMessage ForeignLock(TimeSpan timeOutDuration, string owner, FileLockMessageEnumeration lockSettings)
        {
            return new FileLockMessage(lockSettings, timeOutDuration, owner);
        }

        /// <summary>
        /// The text the status bar shows; the caller appends the minutes left.
        /// </summary>
        public override string ToString()
        {
            switch (LockSettings)
            {
                case FileLockMessageEnumeration.LockReadOk:
                case FileLockMessageEnumeration.OwnLock:
                    return "Locked for editing by you. Lock expires in ";
                case FileLockMessageEnumeration.LockRequestTimeout:
                    return "The lock could not be confirmed in time. Lock expires in ";
                default:
                    var owner = string.IsNullOrEmpty(Owner) ? "another user" : Owner;
                    return $"Read only: locked by {owner}. Lock expires in ";
            }
        }
    }
}
