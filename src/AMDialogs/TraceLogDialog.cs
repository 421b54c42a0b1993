/*
 * Shows trace messages in a list; AddListItem can be called from any thread and appends one
 * message per call, in call order.
 */
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMDialogs
{
    /// <summary>
    /// Shows trace log informations.
    /// </summary>
    public partial class TraceLogDialog : RadForm
    {
        public void AddListItem(string message)
        {
            if (this.InvokeRequired)
            {
                AddListItemCallBack d = AddListItem;
                // Blocks the caller until the UI thread has added the item.
                Invoke(d, new object[] { message });
            }
            else
            {
                this.radListView1.Items.Add(new ListViewDataItem(message));
            }
        }

        private delegate void AddListItemCallBack(string text);

        public TraceLogDialog()
        {
            InitializeComponent();
        }


    }
}
