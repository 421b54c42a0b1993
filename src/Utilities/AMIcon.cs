using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;

namespace BraviDor.UI.Controls.Utilities
{
    /// <summary>
    /// Icon retrival with DLLImports
    /// </summary>
    public static partial class AMIcon
    {
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern int ExtractIconEx(string lpszFile, int nIconIndex,
                            IntPtr[] phIconLarge, IntPtr[] phIconSmall, int nIcons);

        [DllImport("User32.dll", SetLastError = true)]
        private static extern int DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Reads icons at index 0, 1, 2… until ExtractIcon returns null, so an empty list means no
        /// icon at index 0. Any failure is wrapped in a single exception.
        /// </summary>
        public static List<Icon> ExtractIcons(string path, bool large)
        {
            try
            {
                List<Icon> result = new List<Icon>();
                Icon icon;
                int i = 0;

                while ((icon = ExtractIcon(path, i, large)) != null)
                {
                    result.Add(icon);
                    i++;
                }

                return result;
            }
            catch (Exception ex)
            {
                throw new Exception("Could not extract icons.", ex);
            }
        }

        /// <summary>
        /// The icon at the index, large or small, through ExtractIconEx; null when the file has no
        /// icon at that index. The native handle is copied into the Icon and then destroyed. An .ico
        /// file holds one icon (index 0), read as ExtractIconEx would, at the large or small size.
        /// </summary>
        private static Icon ExtractIcon(string path, int index, bool large)
        {
            if (path.EndsWith(".ico", StringComparison.OrdinalIgnoreCase))
            {
                return index == 0 ? new Icon(path, large ? 32 : 16, large ? 32 : 16) : null;
            }

            var handles = new IntPtr[1];
            var count = large
                ? ExtractIconEx(path, index, handles, null, 1)
                : ExtractIconEx(path, index, null, handles, 1);
            if (count <= 0 || handles[0] == IntPtr.Zero) return null;

            try
            {
                return (Icon)Icon.FromHandle(handles[0]).Clone();
            }
            finally
            {
                DestroyIcon(handles[0]);
            }
        }
    }
}
