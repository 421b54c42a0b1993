/*
 * Shows the filter expression builder control as a modal dialog. Callers set Subtitle and
 * Expression before showing it, then read Expression back after an OK result. The dialog only
 * returns OK when the embedded control reports its expression as validated.
 */
namespace BraviDor.UI.Controls
{
    using System.Windows.Forms;
    using Telerik.WinControls.UI;

    public partial class FilterExpressionBuilderDialog : AMForm
    {
        private string subtitle;

        public FilterExpressionBuilderDialog()
        {
            this.InitializeComponent();
        }

        public string Subtitle
        {
            get { return this.subtitle;}
            set
            {
                this.subtitle = value;
                this.Text = "Filters: " + this.subtitle;
            }
        }

        public string Expression
        {
            get { return this.filterExpressionBuilderControl.Expression; }
            set { this.filterExpressionBuilderControl.Expression = value; }
        }

        /// <summary>
        /// An invalid expression keeps the dialog open with a warning so the user can fix it.
        /// Cancel needs no handler, because its DialogResult closes the form.
        /// </summary>
        private void AMFormButtonOkClick(object sender, System.EventArgs e)
        {
            if (this.filterExpressionBuilderControl.ExpressionValidated)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                AMMessageBox.ShowWarningMessage("Please recheck your filter expression for errors.");
            }
        }
    }
}
