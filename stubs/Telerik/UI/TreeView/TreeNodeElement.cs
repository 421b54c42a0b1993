// Stand-in for Telerik UI for WinForms: the element that stands for a tree node on screen.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Stands for one node of a tree: hit tests over the node return it, and a node drag carries it as the
    /// dragged instance and the drop target. Its bounds are the node's row, in the control's coordinates.
    /// </summary>
    public class TreeNodeElement : LightVisualElement
    {
        /// <summary>
        /// Creates the element of the given node.
        /// </summary>
        public TreeNodeElement(RadTreeNode node)
        {
            Data = node;
        }

        /// <summary>The node the element stands for.</summary>
        public RadTreeNode Data { get; }

        /// <inheritdoc />
        public override string Text
        {
            get => Data?.Text ?? string.Empty;
            set
            {
                if (Data != null)
                {
                    Data.Text = value;
                }
            }
        }
    }
}
