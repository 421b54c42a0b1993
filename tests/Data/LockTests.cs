/*
 * Tests edit locks taken through the manager, each a lock file per object under locks in the
 * shipped path holding a serialized FileLock. The first test takes and releases an own lock, then
 * meets another user's unexpired lock that refuses both the request and editing, and then an
 * expired one, which the manager takes over. The second test shows that RemoveLocks deletes only
 * this user's lock files unless it is asked for all of them.
 */
using System.IO;
using System.Xml.Serialization;
using BraviDor.Data;
using BraviDor.Data.FileLocking;
using Xunit;

namespace BraviDor.UI.Controls.Tests.Data
{
    /// <summary>
    /// Edit locks: one lock file per object under &lt;environment&gt;/locks naming the user and
    /// machine holding it.
    /// </summary>
    public class LockTests : IDisposable
    {
        private readonly TestEnvironment _env = new TestEnvironment();

        public void Dispose() => _env.Dispose();

        [Fact]
        public void LockHeldByAnotherUserIsRefusedUntilReleased()
        {
            var manager = _env.Read();
            var layer = new Layer { Name = "Base" };
            manager.AddLayer(layer);

            Assert.Equal(FileLockMessageEnumeration.LockReadOk, manager.RequestLock(layer).LockSettings);
            Assert.True(System.IO.File.Exists(LockFile(layer)));
            manager.RemoveLock(layer);
            Assert.False(System.IO.File.Exists(LockFile(layer)));

            WriteForeignLock(layer, TimeSpan.FromMinutes(10));
            var refused = manager.RequestLock(layer);
            Assert.Equal(FileLockMessageEnumeration.LockRequestFailed, refused.LockSettings);
            // Owner is the lock's User and Machine joined by " on ".
            Assert.Equal(@"OTHER\someone on OTHER-PC", refused.Owner);
            Assert.Throws<FileLockedException>(() => manager.EditLayer(layer));
            manager.RemoveLock(layer);
            // RemoveLock leaves another user's unexpired lock file in place.
            Assert.True(System.IO.File.Exists(LockFile(layer)));

            // Released by its holder (its lock has expired): the lock is this user's again.
            WriteForeignLock(layer, TimeSpan.FromMinutes(-1));
            Assert.Equal(FileLockMessageEnumeration.LockReadOk, manager.RequestLock(layer).LockSettings);
            Assert.True(manager.EditLayer(layer));
        }

        [Fact]
        public void RemoveLocksRemovesOnlyThisUsersLocksUnlessAllAreAsked()
        {
            var manager = _env.Read();
            var own = new Layer { Name = "Own" };
            var foreign = new Layer { Name = "Foreign" };
            manager.AddLayer(own);
            manager.AddLayer(foreign);
            manager.RequestLock(own);
            // The own lock is requested through the manager, while the foreign one is written
            // straight to disk.
            WriteForeignLock(foreign, TimeSpan.FromMinutes(10));

            manager.RemoveLocks();
            Assert.False(System.IO.File.Exists(LockFile(own)));
            Assert.True(System.IO.File.Exists(LockFile(foreign)));

            // With true, every lock file goes, the foreign one included.
            manager.RemoveLocks(true);
            Assert.False(System.IO.File.Exists(LockFile(foreign)));
        }

        /// <summary>
        /// The existence checks after RequestLock show that this is the path where the manager
        /// writes an object's lock.
        /// </summary>
        private string LockFile(Layer layer) => Path.Combine(_env.ShippedPath, "locks", layer.Id + ".lock");

        /// <summary>
        /// Writes the lock file another user on another machine would have written.
        /// </summary>
        private void WriteForeignLock(Layer layer, TimeSpan left)
        {
            // CreateDirectory does nothing when the folder already exists, so it can be called
            // whether or not a lock has been requested before.
            Directory.CreateDirectory(Path.GetDirectoryName(LockFile(layer)));
            using (var stream = System.IO.File.Create(LockFile(layer)))
            {
                // A positive left gives a live lock, and a negative one gives a lock that has
                // already expired; for example, minus one minute means it expired a minute ago.
                new XmlSerializer(typeof(FileLock)).Serialize(stream, new FileLock
                {
                    User = @"OTHER\someone",
                    Machine = "OTHER-PC",
                    AcquiredUtc = DateTime.UtcNow,
                    ExpiresUtc = DateTime.UtcNow + left
                });
            }
        }
    }
}
