// Stand-in for Telerik UI for WinForms: the top level of a grid.
using System.ComponentModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The top template of a grid; the designer batches its settings with BeginInit and EndInit.
    /// </summary>
    public class MasterGridViewTemplate : GridViewTemplate, ISupportInitialize
    {
        /// <summary>Starts a batch of settings.</summary>
        public void BeginInit()
        {
            BeginUpdate();
        }

        /// <summary>Ends a batch of settings and shows the grid.</summary>
        public void EndInit()
        {
            EndUpdate(true);
        }

        /// <summary>
        /// Empties the grid: no data source, columns, rows, child templates, relations, sort or filter keys.
        /// </summary>
        public void Reset()
        {
            ResetAll();
        }
    }
}
