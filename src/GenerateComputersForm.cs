/*
 * Generates a batch of computers named as a prefix followed by a zero-padded sequence number, and
 * passes each one to the caller through AddComputerAction. Every editor change goes through
 * SetExample, which rebuilds the preview label; that label's change event validates the name and
 * enables or disables Generate. Generate starts a background worker that reads the editors on the
 * UI thread, builds each Computer, hands it back on the UI thread, and closes the form when it
 * finishes.
 */
namespace BraviDor.UI.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using BraviDor.Data;
    using Telerik.WinControls.UI;

    public partial class GenerateComputersForm : AMForm
    {
        public delegate void AddComputer(Computer computer);

        public GenerateComputersForm()
        {
            this.InitializeComponent();

            this.SetExample();
        }

        /// <summary>
        /// The caller sets this before Generate is clicked; it is invoked once per generated
        /// computer, always on the UI thread.
        /// </summary>
        public AddComputer AddComputerAction { get; set; }

        private void SpinEditorDigitsValueChanged(object sender, EventArgs e)
        {
            // Caps start and count so the last suffix fits in the chosen width: with 3 digits,
            // start may reach 999, and with start 5 the count may reach 1000 - 5 = 995, whose last
            // suffix is 5 + 994 = 999.
            this.spinEditorStart.Maximum = (decimal)(Math.Pow(10, (double)this.spinEditorDigits.Value) - 1);

            this.spinEditorNumber.Maximum = (decimal)Math.Pow(10, (double)this.spinEditorDigits.Value) - this.spinEditorStart.Value;

            this.SetExample();
        }

        private void SpinEditorStartValueChanged(object sender, EventArgs e)
        {
            this.spinEditorNumber.Maximum = (decimal)Math.Pow(10, (double)this.spinEditorDigits.Value) - this.spinEditorStart.Value;
            
            this.SetExample();
        }

        private bool ValidateComputerName(string computerName)
        {
            // A name passes only when it is non-empty, parses as a DNS host name, and no
            // dot-separated label is longer than 15 characters.
            var tokenLengthValid = computerName.Split('.').Aggregate(true, (current, token) => current && !(token.Length > 15));

            return System.Uri.CheckHostName(computerName) == UriHostNameType.Dns && !string.IsNullOrEmpty(computerName) && tokenLengthValid;
        }

        private void LabelExampleTextChanged(object sender, EventArgs e)
        {
            // The preview is the first name that would be generated, so it alone decides whether
            // Generate is enabled; on failure a warning tooltip stays beside it for up to 60
            // seconds.
            var valid = this.ValidateComputerName(this.labelExample.Text);

            this.buttonGenerate.Enabled = valid;

            if (!valid)
            {
                this.toolTip1.IsBalloon = false;
                this.toolTip1.ToolTipIcon = ToolTipIcon.Warning;
                this.toolTip1.ToolTipTitle = "Warning:";

                this.toolTip1.Show("Computer names may not be longer than 15 characters and cannot include spaces or any of the following characters: {|}~[\\]^':;<=>?@!\"#$%`()+/.,*&", this.labelExample, 50, 20, 60000);
            }
            else
            {
                this.toolTip1.IsBalloon = false;
                this.toolTip1.ToolTipIcon = ToolTipIcon.None;
                this.toolTip1.ToolTipTitle = "";

                this.toolTip1.SetToolTip(this.labelExample, "");
                this.toolTip1.Hide(this.labelExample);
            }

            this.labelExample.ForeColor = valid ? Color.Black : Color.Red;
        }

        private void TextBoxComputerNameTextChanged(object sender, EventArgs e)
        {
            this.SetExample();
        }

        /// <summary>
        /// Pads the start value with zeros to the digit count and appends it to the name, so "PC"
        /// with start 7 and 3 digits gives "PC007"; setting the label text runs
        /// LabelExampleTextChanged.
        /// </summary>
        private void SetExample()
        {
            var computerName = this.textBoxComputerName.Text;

            var num = this.spinEditorStart.Value.ToString();
            
            while ((int)this.spinEditorDigits.Value > num.Length)
            {
                num = "0" + num;
            }

            computerName += num;

            this.labelExample.Text = computerName;
        }

        private void ButtonCancelClick(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ButtonGenerateClick(object sender, EventArgs e)
        {
            var worker = new BackgroundWorker();
            worker.DoWork += this.WorkerDoWork;
            worker.RunWorkerCompleted += this.WorkerRunWorkerCompleted;

            worker.RunWorkerAsync();

            // The worker's Invoke cannot run until this handler returns, so it reads the editor
            // values only after they have been locked here.
            this.waitingBar.Visible = true;
            this.labelWait.Visible = true;

            this.spinEditorDigits.Enabled = false;
            this.spinEditorNumber.Enabled = false;
            this.spinEditorStart.Enabled = false;
            this.textBoxComputerName.Enabled = false;
            this.buttonCancel.Enabled = false;
            this.buttonGenerate.Enabled = false;

            this.waitingBar.StartWaiting();
        }

        private void WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            decimal num2 = 0, start = 0, digits = 0;

            var computerName = string.Empty;

            // Controls must be read on the thread that created them, so their values are copied
            // into locals through Invoke before the loop.
            this.Invoke((MethodInvoker)(() =>
            {
                num2 = this.spinEditorNumber.Value;
                computerName = this.textBoxComputerName.Text;
                start = this.spinEditorStart.Value;
                digits = this.spinEditorDigits.Value;
            }));

            try
            {
                for (var i = 0; i < num2; ++i)
                {
                    // Each suffix is padded like the preview, so start 998 with 3 digits and a
                    // count of 2 yields names ending in 998 and 999.
                    var iName = (start + i).ToString();

                    while ((int)digits > iName.Length)
                    {
                        iName = "0" + iName;
                    }

                    var compName = computerName + iName;

                    var comp = new Computer { CollectionId = Guid.Empty, Id = Guid.NewGuid(), Name = compName };

                    // This callback runs on the UI thread, not the worker thread.
                    this.Invoke((MethodInvoker)(() => this.AddComputerAction(comp)));
                }
            }
            catch (Exception ex)
            {
                AMMessageBox.ShowErrorMessage(ex.Message);
            }
        }

        private void WorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after the loop ends or after an exception has been reported, and closes the
            // form either way.
            this.Close();
        }
    }
}
