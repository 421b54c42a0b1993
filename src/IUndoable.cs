namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Provides the members that implement undo behavior.
    /// </summary>
    public interface IUndoable
    {
        /// <summary>
        /// Reports whether Undo currently has anything to reverse.
        /// </summary>
        bool CanUndo { get; }

        void Undo();
    }
}
