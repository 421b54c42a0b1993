/*
 * Checks that an environment with a malformed layer file still loads its valid layer and lists the
 * malformed file, by its full path, as the only corrupted one.
 */
using System.IO;
using BraviDor.Data;
using Xunit;

namespace BraviDor.UI.Controls.Tests.Data
{
    public class LoadingTests : IDisposable
    {
        private readonly TestEnvironment _env = new TestEnvironment();

        public void Dispose() => _env.Dispose();

        [Fact]
        public void UnreadableFileIsListedAsCorruptedWhileTheRestLoads()
        {
            var layer = new Layer { Name = "Base" };
            _env.Read().AddLayer(layer);
            var broken = Path.Combine(_env.ShippedPath, "config", "layers", Guid.NewGuid() + ".xml");
            // Truncated XML is written under a new random name beside the stored layer's file, so
            // there are two layer files and one cannot be parsed.
            System.IO.File.WriteAllText(broken, "<Layer Id=");

            var manager = _env.Read();

            Assert.Equal(broken, Assert.Single(manager.GetCorruptedXmlFileList()).Path);
            Assert.Equal(layer.Id, Assert.Single(manager.Environment.Layers).Id);
        }
    }
}
