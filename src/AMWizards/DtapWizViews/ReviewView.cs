/*
 * Read-only review page that lists, as rich text, every selected object in the tracked tree that
 * will be sent to the next environment. LoadData clears the text, loads the next environment on a
 * worker thread, writes a bold header, and then walks the tree depth-first through AddRows. Each
 * selected node gets an indent, its icon, its name in bold and one lighter line per recorded
 * change. An unselected node hides its whole subtree.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.UI.Entities;
using BraviDor.UI.Data;
using BraviDor.Utilities.Extensions;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Controls.AMWizards.DtapWizControllers;
#pragma warning disable VSTHRD100

namespace BraviDor.UI.Controls.AMWizards.DtapWizViews
{
    public partial class ReviewView : BaseDtapWizardPage
    {
        #region constants

        /// <summary>
        /// Twelve spaces, the base indent unit. Packages under a layer use twice this width, and
        /// change lines add one more unit to their owner's indent.
        /// </summary>
        private const string SpacingPermanent = "            ";

        #endregion constants

        #region fields

        private readonly UiDtapTrackObject _trackObject;
        private string _spacing = SpacingPermanent;
        /// <summary>
        /// Number of packages still to be drawn with the deeper indent, set from a layer's child
        /// count.
        /// </summary>
        private int _layerPackagesCount;

        #endregion fields

        public ReviewView()
        {
            InitializeComponent();
        }

        public ReviewView(UiDtapTrackObject trackObject, IDtapWizardCallBackHandler callBackHandler)
            : this()
        {
            CallBackHandler = callBackHandler;
            _trackObject = trackObject;
        }

        #region methods

        public override async void LoadData()
        {
            PageDescription = string.Format(Messages.ReviewView_LoadData_Please_review_this_list_of_items_that_will_be_copied_from__0__to__1__,
                CallBackHandler.CurrentEnvironmentName, CallBackHandler.NextEnvironmentName);

            richTextBoxContents.Text = string.Empty;

            // Writing starts only after this read completes.
            await Task.Run(() =>
            {
                CallBackHandler.DtapController.ReadNextEnvironment();
            });

            richTextBoxContents.SelectionColor = AMColors.FontColor();
            richTextBoxContents.SelectionFont = new Font("Segoe UI", 9, FontStyle.Bold);
            richTextBoxContents.AppendText($"{WizardMessages.DtapViewsReview_TopText} {CallBackHandler.NextEnvironmentName}:");
            richTextBoxContents.AppendTextAsRtf("\n");
            richTextBoxContents.AppendTextAsRtf("\n");

            AddRows(_trackObject);
        }

        /// <summary>
        /// Change lines are indented by the current row's indent plus one more unit and written in
        /// the regular light font.
        /// </summary>
        public void AddChangesToCell(string change)
        {
            richTextBoxContents.SelectionFont = new Font("Segoe UI", 9, FontStyle.Regular);
            richTextBoxContents.SelectionColor = AMColors.FontColorLight();

            richTextBoxContents.AppendText($"{_spacing}{SpacingPermanent}{change}");
            richTextBoxContents.AppendTextAsRtf("\n");
        }

        public void AddRows(UiDtapTrackObject uiTrackObject)
        {
            // An unselected node returns before anything is written, so none of its children or
            // changes appear either.
            if (!uiTrackObject.Selected) return;

            // Entering a selected layer resets the counter to that layer's child count. Any other
            // node leaves the counter as it is.
            _layerPackagesCount = uiTrackObject is UiDtapLayerTrackObject && uiTrackObject.Selected ? uiTrackObject.ChildItems.Count : _layerPackagesCount;

            try
            {
                if (uiTrackObject is UiDtapCollectionTrackObject)
                {
                    _spacing = "";
                }
                else if (uiTrackObject is UiDtapLayerTrackObject)
                {
                    _spacing = SpacingPermanent;
                }
                else if (uiTrackObject is UiDtapPackageTrackObject)
                {
                    // Worked example: a layer with two selected packages sets the counter to 2.
                    // Each package then gets 24 spaces and lowers the counter, to 1 and then 0, so
                    // a package that follows directly under a collection gets the 12-space indent.
                    if (_layerPackagesCount != 0)
                    {
                        _spacing = "                        ";
                        _layerPackagesCount--;
                    }
                    else
                    {
                        _spacing = SpacingPermanent;
                    }
                }
                else
                {
                    _spacing = SpacingPermanent;
                }

                richTextBoxContents.AppendText(_spacing);
                richTextBoxContents.InsertImage(uiTrackObject.Icon);
            }
            catch (Exception ex)
            {
                // Any failure while writing the indent or inserting the icon is rethrown with its
                // details in the message.
                throw new Exception($"Rtf Image Insert Error\n\n{ex}");
            }

            richTextBoxContents.SelectionFont = new Font("Segoe UI", 9, FontStyle.Bold);
            richTextBoxContents.SelectionColor = AMColors.FontColor();

            richTextBoxContents.AppendText($"{uiTrackObject.Name}");
            // Collections that the controller flags get a red note saying they will be exported as
            // root.
            if (uiTrackObject is UiDtapCollectionTrackObject trackObject && CallBackHandler.DtapController.ShouldChildCollectionBeExportedAsRoot(trackObject.AmObject))
            {
                richTextBoxContents.AppendTextAsRtf($" ({WizardMessages.DtapViewsReview_CollectionWillBeExportedAsRoot})", RtfColor.Red);
            }

            richTextBoxContents.AppendTextAsRtf("\n");
            foreach (UiDtapTrackObjectChange change in uiTrackObject.Changes)
            {
                AddChangesToCell(change.ToString());
            }

            // Children are written after this node's change lines, so each node's changes sit
            // directly under its name.
            foreach (UiDtapTrackObject item in uiTrackObject.ChildItems)
            {
                AddRows(item);
            }
        }

        #endregion methods
    }
}
