namespace BraviDor.UI.Controls {
    public partial class AuditingView {
        /// <summary>
        /// Row shape bound to the auditing grid; property names become the column headers.
        /// </summary>
        private class AuditingListViewItem {
            public System.DateTime Time { get; set; }
            public string Author { get; set; }
            public string Change { get; set; }
        }
    }
}
