/*
 * Runs the blueprint export as soon as the page loads and shows its progress. DoSave prepares the
 * active blueprint, gets its zipper, and runs SaveToZip on a thread-pool task, passing a progress
 * reporter tied to the progress control and a token from the shared CancellationTokenSource. The
 * zipper's TaskChanged events can arrive off the UI thread, so they are marshalled back through
 * Invoke before the stage and details labels change. IsBusy is true while the save runs and is
 * cleared on success, cancel and error. Leaving or closing the page while busy asks the user and,
 * on Yes, cancels that shared token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AM.Services.Synchronization;
using BraviDor.Data.Threading;
using BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;
using BraviDor.UI.Data.Blueprints;
using Telerik.WinControls;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views
{
    public partial class BpExportProgressWizardPage : BaseBlueprintWizardPage
    {
        /// <summary>
        /// Created anew at the start of each DoSave and read by ResolvePageBusiness; it is null
        /// until the first save starts, hence the null check before Cancel.
        /// </summary>
        protected CancellationTokenSource CancellationTokenSource;

        public BpExportProgressWizardPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the labels; their designer
            // placeholder texts are replaced with the localized messages.
            SetUpVisualElements();
        }

        private void SetUpVisualElements()
        {
            detailsLabel.Text = WizardMessages.BpExportProgressPage_DetailsLabel;
            statusConstantLabel.Text = WizardMessages.BpExportProgressPage_StatusConstantLabel;
            statusUpdateStageLabel.Text = WizardMessages.BpExportProgressPage_StatusUpdateStageLabel;
        }

        /// <summary>
        /// Chains to the parameterless constructor so the labels are set up before the handler is
        /// stored.
        /// </summary>
        public BpExportProgressWizardPage(IBlueprintCallbackHandler callbackHandler) : this()
        {
            CallBackHandler = callbackHandler;
        }

        public override void LoadData()
        {
            PageDescription = "";
            // DoSave is async void, so LoadData returns as soon as the zip work is handed to the
            // thread pool.
            DoSave();
        }

        public override void OnPageLeaving()
        {
            ResolvePageBusiness();
        }

        public override void OnPageClosing()
        {
            ResolvePageBusiness();
        }

        /// <summary>
        /// Acts only while an export runs. Yes clears IsBusy and signals the token, which ends the
        /// save through the OperationCanceledException branch of DoSave if SaveToZip observes it;
        /// No leaves IsBusy true.
        /// </summary>
        private void ResolvePageBusiness()
        {
            if (IsBusy)
            {
                if (AMMessageBox.ShowConfirmationMessage(WizardMessages.BpExportProgressPage_ResolvePageBusiness,
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    IsBusy = false;
                    if (CancellationTokenSource != null)
                        CancellationTokenSource.Cancel();
                }
                else
                {
                    IsBusy = true;
                }
            }
        }

        /// <summary>
        /// Being async void, nothing above can catch its exceptions, so every failure has to be
        /// handled in the catch blocks here.
        /// </summary>
        private async void DoSave()
        {
            ActiveBlueprint.MemorizePackageMedias();
            ActiveBlueprint.ClearCollectionPackageOverrides();
            var zipper = ActiveBlueprint.GetBluePrintZipper();
            CancellationTokenSource = new CancellationTokenSource();
            var progress = new AMProgress(amProgressControl1.ReportProgress);
            zipper.TaskChanged += ZipperOnTaskChanged;
            // IsBusy is set before CallBack so the callback sees the running state.
            IsBusy = true;
            CallBack();
            try
            {
                // Task.Run keeps the UI thread responsive; the awaited continuation resumes on the
                // UI thread through the WinForms synchronization context.
                await Task.Run(() => { zipper.SaveToZip(progress, CancellationTokenSource.Token); });

                IsBusy = false;
                CallBack();
            }
            catch (OperationCanceledException)
            {
                progress.CurrentCount = 0;
                progress.Report("Canceled", true);
                // Deletes the partial output only when it exists and is not the source file, so
                // exporting over the blueprint's own source path never removes it.
                if (System.IO.File.Exists(ActiveBlueprint.Location) && ActiveBlueprint.Location != ActiveBlueprint.SourcePath)
                {
                    System.IO.File.Delete(ActiveBlueprint.Location);
                }

                IsBusy = false;
            }
            catch (Exception ex)
            {
                progress.Report("Error", true);
                IsBusy = false;
                CallBack();
                // The busy state is cleared and reported before the error page is shown with the
                // exception message.
                CallBackHandler.ShowErrorPage(ex.Message);
            }
        }

        private void ZipperOnTaskChanged(object sender, EventArgs e)
        {
            // Other event argument types are ignored. With DetailedAction "Compressing" and
            // ActionItem "a.png" the details read "Compressing: a.png"; an empty DetailedAction
            // blanks the label.
            if (e is TaskChangedEventArgs args)
            {
                UpdateStatusStageLabel(args.TaskStage);
                if (!string.IsNullOrEmpty(args.DetailedAction))
                    UpdateDetailsLabel($"{args.DetailedAction}: {args.ActionItem}");
                else
                    UpdateDetailsLabel("");
            }
        }

        /// <summary>
        /// ThreadSafe
        /// </summary>
        /// <param name="text"></param>
        private void UpdateStatusStageLabel(string text)
        {
            // Invoke is synchronous, so the worker thread waits until the UI thread re-enters this
            // method and takes the else branch; a hidden label is left unchanged.
            if (InvokeRequired)
            {
                var report = new ReportStatus(UpdateStatusStageLabel);

                Invoke(report, new object[] { text });
            }
            else if (statusUpdateStageLabel.Visible)
            {
                statusUpdateStageLabel.Text = text;
            }
        }

        /// <summary>
        /// ThreadSafe
        /// </summary>
        /// <param name="text"></param>
        private void UpdateDetailsLabel(string text)
        {
            // Same marshalling pattern as UpdateStatusStageLabel, applied to the details label.
            if (InvokeRequired)
            {
                var report = new ReportStatus(UpdateDetailsLabel);

                Invoke(report, new object[] { text });
            }
            else if (detailsLabel.Visible)
            {
                detailsLabel.Text = text;
            }
        }

        /// <summary>
        /// Matches both label updaters so each can wrap itself for Invoke.
        /// </summary>
        private delegate void ReportStatus(string message);

    }
}
