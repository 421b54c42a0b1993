using System.Drawing;

namespace BraviDor.Data.Utilities
{
    /// <summary>
    /// Reads icon files without keeping them open, so they can be replaced while shown.
    /// </summary>
    internal static class ImageFiles
    {
        /// <summary>
        /// The image in the file, or null when there is no such file or it is not an image.
        /// </summary>
        public static Image Load(string path)
        {
            if (string.IsNullOrEmpty(path) || !System.IO.File.Exists(path))
            {
                return null;
            }

            try
            {
                using (var stream = new System.IO.MemoryStream(System.IO.File.ReadAllBytes(path)))
                using (var image = Image.FromStream(stream))
                {
                    return new Bitmap(image);
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }
    }
}
