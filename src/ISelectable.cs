namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Methods and properties required of a control that is selectable.
    /// </summary>
    public interface ISelectable
    {
        /// <summary>
        /// Whether the control is currently selected.
        /// </summary>
        bool Selected { get; set; }
    }
}
