using System.Linq;
using System.Windows.Forms;

namespace BraviDor.UI.Entities
{
    /// <summary>
    /// Disposal helpers for control trees.
    /// </summary>
    public static class DisposeMethodsClass
    {
        /// <summary>
        /// Removes every control from the collection and disposes it. A snapshot is taken first,
        /// because disposing a control also removes it from its parent's collection.
        /// </summary>
        public static void DisposeCollectionOfControls(this Control.ControlCollection controls)
        {
            if (controls == null)
            {
                return;
            }

            var snapshot = controls.Cast<Control>().ToList();
            controls.Clear();
            foreach (var control in snapshot)
            {
                control.Dispose();
            }
        }
    }
}
