namespace BraviDor.UI.Controls.AMControllers.AMControllerInterfaces
{
    /// <summary>
    /// Identifies controls that should remove all its locks on dispose
    /// </summary>
    public interface ILockableView
    {
        /// <summary>
        /// Called so that the view drops its locks when it is disposed.
        /// </summary>
        void ReleaseLockOnDispose();
    }
}
