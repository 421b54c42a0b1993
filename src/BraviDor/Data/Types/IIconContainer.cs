using System.Drawing;

namespace BraviDor.Data.Types
{
    /// <summary>
    /// An object that has an icon of its own, shown beside it in object lists.
    /// </summary>
    public interface IIconContainer
    {
        Image GetIcon();
    }
}
