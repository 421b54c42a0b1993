/*
 * Shows the visible global variables of the active blueprint's packages in a grouped details list
 * and lets the user link them by dragging selected rows onto another row. LoadData rebuilds four
 * columns and fills groups and items from background queries. CellCreating swaps in custom cells:
 * one draws a link icon in column 2, the other shows clickable text in column 3, and each opens a
 * form that edits, removes or converts a link. The mouse and drag handlers share
 * _lastMouseDownLocation and _dragDropCancelled to decide when a drag starts and where it may
 * drop. Rows of one value link share a fore color kept in _colorMap.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.UI.Controls.AMWizards.Blueprint.Controllers;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Data;
using BraviDor.UI.Data.Blueprints;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views
{
    public partial class BpExportVariableValueLinkWizardPage : BaseBlueprintWizardPage
    {
        #region Nested Types

        /// <summary>
        /// Handed to LinkedToCollectionVariableListViewElement so that a click in its cell can stop
        /// the page from starting a drag; the page passes CancelDragAndDrop.
        /// </summary>
        public delegate void CancelDragDrop();

        /// <summary>
        /// Cell for the status column (index 2). Synchronize picks an icon from the row variable's
        /// link state. A click either drops a collection link at once or opens the link properties
        /// form for a value link.
        /// </summary>
        private class LinkedVariableListViewElement : DetailListViewDataCellElement
        {
            #region Fields

            /// <summary>
            /// Blueprint whose link tables are read and changed; it is the page's ActiveBlueprint
            /// at the moment the cell is created.
            /// </summary>
            private readonly AMBlueprint _blueprint;

            /// <summary>
            /// Owning list. Link changes are bracketed by its BeginUpdate/EndUpdate, and it owns
            /// the popup form.
            /// </summary>
            private readonly RadListView _listView;

            #endregion

            #region  Constructors 

            public LinkedVariableListViewElement(DetailListViewVisualItem owner, ListViewDetailColumn column, RadListView listView, AMBlueprint blueprint)
                : base(owner, column)
            {
                _blueprint = blueprint;
                _listView = listView;
            }

            #endregion

            #region  Methods 

            /// <summary>
            /// The collection test comes first, so a variable that has both kinds of link shows the
            /// collection icon.
            /// </summary>
            public override void Synchronize()
            {
                base.Synchronize();
                // With no bound row there is no variable to test.
                if (Row == null)
                {
                    return;
                }
                // Row.Tag holds the UiVariable set in LoadData; the as cast yields null for any
                // other tag.
                var variable = Row.Tag as UiVariable;
                if (_blueprint.CollectionLinks.IsVariableLinkedToCollection(variable))
                {
                    Image = Resources.computers;
                }
                else if (_blueprint.IsVariableLinked(variable))
                {
                    Image = Resources.LinkSetting;
                }
                else
                {
                    // Cleared explicitly so that an icon set by an earlier Synchronize does not
                    // stay after the link is removed.
                    Image = null;
                }
                ImageAlignment = ContentAlignment.MiddleCenter;
            }

            /// <summary>
            /// A collection link is removed without asking. A value link opens a modeless
            /// VariableLinkPropertiesForm below the cell with its remove option shown. A variable
            /// with neither link does nothing.
            /// </summary>
            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);
                if (Row == null)
                {
                    return;
                }
                var variable = Row.Tag as UiVariable;
                if (_blueprint.CollectionLinks.IsVariableLinkedToCollection(variable))
                {
                    _listView.BeginUpdate();
                    // Wrapped in Begin/EndUpdate so the list refreshes once after the blueprint
                    // changes.
                    _blueprint.CollectionLinks.UnlinkVariableFromCollection(variable);
                    _listView.EndUpdate();
                }
                else
                {
                    var linkProperties = _blueprint.GetVariableLink(variable);
                    if ( linkProperties != null )
                    {
                        // Prefills the form with the link's current name, group and description so
                        // that OK can write them back in FormOnClosed.
                        var form = new VariableLinkPropertiesForm { IsRemoveLinkVisible = true, LinkName = linkProperties.Name, LinkGroup = linkProperties.Group, LinkDescription = linkProperties.Description };
                        // The cell position is converted to screen coordinates and moved down by
                        // the cell height, so the form opens just under the clicked cell.
                        var formLocation = PointToScreen(Location);
                        form.Location = new Point(formLocation.X, formLocation.Y + Size.Height);
                        // The variable travels on form.Tag because the close handler only receives
                        // the form as sender.
                        form.Tag = variable;
                        form.Closed += FormOnClosed;
                        // Shown modeless with the list as owner, so the result is handled in
                        // FormOnClosed rather than here.
                        form.Show(_listView);
                    }
                }
            }

            /// <summary>
            /// OK copies the edited name, group and description onto the variable's current link.
            /// Abort unlinks only this variable. Any other result changes nothing.
            /// </summary>
            private void FormOnClosed(object sender, EventArgs eventArgs)
            {
                var form = sender as VariableLinkPropertiesForm;
                if (form != null)
                {
                    var variable = form.Tag as UiVariable;
                    if ( form.DialogResult == DialogResult.OK)
                    {
                        // The link is looked up again when the form closes, so the edit lands on
                        // whatever link holds the variable at that moment.
                        var linkProperties = _blueprint.GetVariableLink(variable);
                        if ( linkProperties != null )
                        {
                            linkProperties.Name = form.LinkName;
                            linkProperties.Group = form.LinkGroup;
                            linkProperties.Description = form.LinkDescription;
                        }
                    }
                    else if ( form.DialogResult == DialogResult.Abort)
                    {
                        _listView.BeginUpdate();
                        _blueprint.UnlinkVariables(new List<UiVariable> { variable});
                        _listView.EndUpdate();
                    }
                }
            }

            #endregion

            #region Abstracts Properties

            /// <summary>
            /// Reports the base cell type so the theme styles this subclass like an ordinary data
            /// cell.
            /// </summary>
            protected override Type ThemeEffectiveType
            {
                get { return typeof(DetailListViewDataCellElement); }
            }

            #endregion
        }

        /// <summary>
        /// Cell for the untitled fourth column (index 3). It shows underlined blue text for string
        /// variables that are not linked to a collection. When clicked with the matching text, it
        /// opens a form that links the variable to one of the blueprint's collections.
        /// </summary>
        private class LinkedToCollectionVariableListViewElement : DetailListViewDataCellElement
        {
            #region Fields

            private readonly AMBlueprint _blueprint;

            private readonly RadListView _listView;

            /// <summary>
            /// Invoked before the popup opens so that mouse moves over the list do not start a
            /// drag.
            /// </summary>
            private readonly CancelDragDrop _cancelDragDropAction;

            #endregion

            #region  Constructors 

            public LinkedToCollectionVariableListViewElement(DetailListViewVisualItem owner, ListViewDetailColumn column,
                                                             RadListView listView, AMBlueprint blueprint, CancelDragDrop cancelDragDropAction)
                : base(owner, column)
            {
                _blueprint = blueprint;
                _listView = listView;
                _cancelDragDropAction = cancelDragDropAction;
            }

            #endregion

            #region  Methods 

            public override void Synchronize()
            {
                base.Synchronize();
                if (Row == null)
                {
                    return;
                }
                var linkedVariable = Row.Tag as UiVariable;
                // Text is set only for string-typed variables that are not already
                // collection-linked; an int variable or a collection-linked string gets an empty
                // cell. Underline and blue are applied on every sync, whatever the text.
                Text = linkedVariable != null && linkedVariable.Variable.Type == typeof(string) && !_blueprint.CollectionLinks.IsVariableLinkedToCollection( linkedVariable)
                           ? WizardMessages.BpExportVariableValueLinkPage_IsVariableLinkedToCollection
                           : "";
                Font = new Font(Font, FontStyle.Underline);
                ForeColor = Color.Blue;

            }

            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);
                if (Row == null)
                {
                    return;
                }
                // The click acts only when the cell text equals the OnClickText resource string;
                // any other text is ignored.
                if (Text == WizardMessages.BpExportVariableValueLinkPage_OnClickText)
                {
                    // Sets the page's _dragDropCancelled, so no drag starts until the next mouse
                    // down on the list.
                    _cancelDragDropAction();
                    // The form offers the blueprint's collections to choose from.
                    var form = new LinkVariableToCollectionForm(_blueprint.Collections);
                    var formLocation = PointToScreen(Location);
                    form.Location = new Point(formLocation.X, formLocation.Y + Size.Height);
                    form.Tag = Row.Tag;
                    form.FormClosed += LinkVariableToCollectionFormOnFormClosed;
                    form.Show(_listView);
                }
            }

            /// <summary>
            /// On OK with a chosen collection, a variable that is in a value link moves its whole
            /// link. For example, if A and B share a value link and A is converted, both A and B
            /// are linked to the collection with the chosen computer, property and separator, and
            /// the value link is removed from VariableLinks. A lone variable is linked by itself.
            /// Whatever the result, the handler is detached and the form is disposed here, because
            /// it was shown modeless.
            /// </summary>
            private void LinkVariableToCollectionFormOnFormClosed(object sender, FormClosedEventArgs formClosedEventArgs)
            {
                var form = sender as LinkVariableToCollectionForm;
                if (form != null)
                {
                    var variable = form.Tag as UiVariable;
                    if (form.DialogResult == DialogResult.OK && form.SelectedCollection != null && variable != null)
                    {
                        _listView.BeginUpdate();
                        var linkProperties = _blueprint.GetVariableLink(variable);
                        if (linkProperties != null)
                        {
                            foreach (var linkedVariable in linkProperties.LinkedVariables)
                            {
                                _blueprint.CollectionLinks.LinkVariableToCollection(linkedVariable, form.SelectedCollection, form.SelectedComputer, form.SelectedProperty, form.Separator);
                            }
                            _blueprint.VariableLinks.Remove(linkProperties);
                        }
                        else
                        {
                            _blueprint.CollectionLinks.LinkVariableToCollection(variable, form.SelectedCollection, form.SelectedComputer, form.SelectedProperty, form.Separator);
                        }
                        _listView.EndUpdate();
                    }
                    form.FormClosed -= LinkVariableToCollectionFormOnFormClosed;
                    form.Dispose();
                }
            }

            #endregion

            #region Abstracts Properties

            /// <summary>
            /// Same theming substitution as the status cell.
            /// </summary>
            protected override Type ThemeEffectiveType
            {
                get { return typeof(DetailListViewDataCellElement); }
            }

            #endregion
        }

        #endregion

        #region Fields

        /// <summary>
        /// Candidate fore colors for linked rows. They are built once in the constructor and handed
        /// out in order by GetLinkColor.
        /// </summary>
        private readonly List<Color> _availableLinkColors;

        /// <summary>
        /// Set in three cases: a press lands on an unselected row with no modifier key, Escape
        /// cancels a drag, or a collection cell opens its form. While it is set, mouse moves never
        /// start a drag. Each mouse down resets it.
        /// </summary>
        private bool _dragDropCancelled;

        /// <summary>
        /// Color assigned to each value link so that all variables of one link share it; cleared on
        /// every LoadData.
        /// </summary>
        private readonly Dictionary<VariableLink, Color> _colorMap;

        /// <summary>
        /// Where the last press hit a data cell, or null if it hit anything else. Mouse move
        /// measures the drag threshold from it, and drag over accepts no target without it.
        /// </summary>
        private Point? _lastMouseDownLocation;

        #endregion

        #region  Constructors 

        /// <summary>
        /// Reachable only through the public constructor, which also sets the callback handler.
        /// </summary>
        private BpExportVariableValueLinkWizardPage()
        {
            InitializeComponent();
            listViewVariables.AllowDrop = true;
            listViewVariables.Capture = true;
            listViewVariables.MouseDown += ListViewVariablesOnMouseDown;
            listViewVariables.MouseMove += ListViewVariablesOnMouseMove;
            listViewVariables.ListViewElement.AllowDrag = true;
            listViewVariables.DragEnter += ListViewVariablesOnDragEnter;
            listViewVariables.DragOver += ListViewVariablesOnDragOver;
            listViewVariables.DragDrop += ListViewVariablesOnDragDrop;
            listViewVariables.QueryContinueDrag += ListViewVariablesOnQueryContinueDrag;
            listViewVariables.ToolTipTextNeeded += ListViewVariablesOnToolTipTextNeeded;
            listViewVariables.CellCreating += ListViewVariablesOnCellCreating;
            listViewVariables.VisualItemFormatting += ListViewVariablesOnVisualItemFormatting;

            // Keeps KnownColor values inside a fixed index range, excluding black and white. Of
            // those, it keeps colors with saturation from 0.5 to 1 and brightness from 0.25 to
            // 0.5. It sorts them from darkest to brightest and drops duplicates by ARGB value,
            // since several known color names share one value.
            _availableLinkColors = Enum.GetValues(typeof(KnownColor)).Cast<KnownColor>()
                .Where(kc => (int)kc > 27 && (int)kc < 168 && kc != KnownColor.Black && kc != KnownColor.White)
                .Select(Color.FromKnownColor).Where(c => c.GetSaturation() <= 1.0f && c.GetSaturation() >= 0.5 && c.GetBrightness() >= 0.25 && c.GetBrightness() <= 0.5)
                .OrderBy(c => c.GetBrightness()).DistinctBy(c => c.ToArgb()).ToList();

            _colorMap = new Dictionary<VariableLink, Color>();
        }

        public BpExportVariableValueLinkWizardPage(IBlueprintCallbackHandler callback)
            : this()
        {
            CallBackHandler = callback;
        }

        #endregion

        #region  Methods 

        /// <summary>
        /// Rebuilds the page from ActiveBlueprint on each call. The color map, items, groups and
        /// columns are cleared synchronously. Three queries then run on the thread pool. After the
        /// awaits resume on the UI thread, the results are added inside one update.
        /// </summary>
        public override async void LoadData()
        {
            base.LoadData();
            PageDescription = WizardMessages.BpExportVariableValueLinkPage_PageDescription;

            _colorMap.Clear();
            this.listViewVariables.Items.Clear();
            this.listViewVariables.Groups.Clear();
            this.listViewVariables.Columns.Clear();

            // Define listview columns
            this.listViewVariables.Columns.Add(WizardMessages.BpExportVariableValueLinkPage_ColumnVariable);
            this.listViewVariables.Columns.Add(WizardMessages.BpExportVariableValueLinkPage_ColumnType);
            this.listViewVariables.Columns.Add(WizardMessages.BpExportVariableValueLinkPage_ColumnStatus);
            // Untitled fourth column for the collection-link cell. CellCreating matches columns 2
            // and 3 to swap in the custom cells.
            this.listViewVariables.Columns.Add("");


            // List all packages that have visible global variables
            var packages = await Task.Run(() => (from collection in ActiveBlueprint.Collections
                                                 from layer in collection.Layers
                                                 from package in layer.Packages
                                                 where package.GlobalVariables.Any() && ActiveBlueprint.VisibleVariableIds.FirstOrDefault(vv => vv.Item2 == package.Id) != null
                                                 select package).DistinctBy(p => p.Id).OrderBy(p => p.Name).ToList());

            // Define Listview data - packages groups
            var groups = await Task.Run(() => packages.Select(p => new ListViewDataItemGroup(p.Name) { Tag = p }).ToArray());

            // Show all visible package's global variables.
            var addedVariablesToList =
                await
                Task.Run(
                    () =>
                    packages.SelectMany(
                        package =>
                        package.GlobalVariables.Where(
                            v =>
                            ActiveBlueprint.VisibleVariableIds.FirstOrDefault(
                                vv => vv.Item1 == v.Variable.Id && vv.Item2 == package.Id) != null)
                            .Select(uiv => new ListViewDataItem(uiv.Variable.FriendlyName)
                            {
                                Tag = uiv,
                                Group =
                                    groups.FirstOrDefault(
                                        g => ((UiPackage)g.Tag).Id == uiv.Variable.ParentId),
                                [0] = uiv.Variable.FriendlyName,
                                [1] = GetShortTypeName(uiv.Variable.Type.ToString()),
                                [2] = "",
                                [3] = ""
                            })).ToArray());

            // One group is added for each distinct package, ordered by name, that has global
            // variables and a VisibleVariableIds entry. One item is added for each global variable
            // whose (variable id, package id) pair is in VisibleVariableIds. Each item's Group is
            // the group whose package id equals the variable's ParentId, so a visible variable of
            // package P lands under P's header.
            listViewVariables.BeginUpdate();
            listViewVariables.Groups.AddRange(groups);
            listViewVariables.Items.AddRange(addedVariablesToList);
            // The type column fits its contents, the icon column is capped at a width of 40, and
            // column 3 fits its text.
            listViewVariables.Columns[1].BestFit();
            this.listViewVariables.Columns[2].MaxWidth = 40;
            listViewVariables.Columns[3].BestFit();
            listViewVariables.EndUpdate();
        }

        /// <summary>
        /// Records the press point when the press hits a data cell. A press on an unselected row
        /// with no modifier key cancels dragging for this press, so a drag only starts from rows
        /// that are already selected or while a modifier key is held. A press outside any cell
        /// clears the point, which also makes drag over refuse every target.
        /// </summary>
        private void ListViewVariablesOnMouseDown(object sender, MouseEventArgs e)
        {
            _dragDropCancelled = false;
            var cell = listViewVariables.ElementTree.GetElementAtPoint(e.Location) as DetailListViewDataCellElement;
            if (cell != null)
            {
                if (!listViewVariables.SelectedItems.Contains(cell.Row) && ModifierKeys == Keys.None)
                {
                    _dragDropCancelled = true;
                }
                _lastMouseDownLocation = new Point(e.X, e.Y);
            }
            else
            {
                _lastMouseDownLocation = null;
            }
        }

        /// <summary>
        /// Starts a drag once the left button moves outside the system drag rectangle centred on
        /// the press point. For example, with a 4x4 drag size and a press at (100,50), the zone
        /// covers x 98 to 101 and y 48 to 51, so a move to (103,50) starts the drag.
        /// </summary>
        private void ListViewVariablesOnMouseMove(object sender, MouseEventArgs e)
        {
            if (_dragDropCancelled)
            {
                return;
            }
            if (e.Button == MouseButtons.Left && _lastMouseDownLocation.HasValue && listViewVariables.SelectedItems.Any())
            {
                var currentLocation = new Point(e.X, e.Y);
                var lastMouseDownLocation = _lastMouseDownLocation.Value;
                var dragZone = new Rectangle(lastMouseDownLocation, SystemInformation.DragSize);
                dragZone.X -= (SystemInformation.DragSize.Width / 2);
                dragZone.Y -= (SystemInformation.DragSize.Height / 2);
                if (!dragZone.Contains(currentLocation))
                {
                    // Mouse capture, turned on in the constructor, is released before the drag
                    // begins.
                    listViewVariables.Capture = false;
                    // The selection is copied to a List<ListViewDataItem>, the exact type DragDrop
                    // asks GetData for.
                    var itemToDrag = listViewVariables.SelectedItems.ToList();
                    listViewVariables.DoDragDrop(itemToDrag, DragDropEffects.Move);
                }
            }
        }

        private void ListViewVariablesOnDragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Scrolls while the pointer drags near the top or bottom edge. A drop is allowed only on a
        /// data cell whose row is not in the dragged selection and passes CanLink; anywhere else
        /// the effect is None.
        /// </summary>
        private void ListViewVariablesOnDragOver(object sender, DragEventArgs e)
        {
            // Reaches the vertical scroll bar through a fixed child path in the list's element
            // tree, so it depends on that element layout.
            var verticalScrollbar = (RadScrollBarElement)listViewVariables.GetChildAt(0).GetChildAt(0).GetChildAt(2);
            // e.X/e.Y are screen coordinates. The page's client point matches the list's because
            // the list fills the page from (0,0). For example, with a 13-pixel font and a 25-pixel
            // header, the list scrolls up at Y ≤ 6 + 25 = 31.
            var location = PointToClient(new Point(e.X, e.Y));
            if (location.Y <= listViewVariables.Font.Height / 2 + listViewVariables.HeaderHeight)
            {
                verticalScrollbar.PerformSmallDecrement(1);
            }
            else if (location.Y >= (listViewVariables.ClientSize.Height - Font.Height / 2))
            {
                verticalScrollbar.PerformSmallIncrement(1);
            }
            if (_lastMouseDownLocation.HasValue)
            {
                // The drop target is hit-tested at the live cursor position.
                var point = listViewVariables.PointToClient(Cursor.Position);
                var cell = listViewVariables.ElementTree.GetElementAtPoint(point) as DetailListViewDataCellElement;
                if (cell != null)
                {
                    var hoveredItem = cell.RowElement.Data;
                    if (hoveredItem != null && listViewVariables.SelectedItems.Contains(hoveredItem) == false && CanLink(hoveredItem))
                    {
                        e.Effect = DragDropEffects.Move;
                        return;
                    }
                }
            }
            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Escape aborts the drag and also blocks new drags until the next mouse down.
        /// </summary>
        private void ListViewVariablesOnQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if (e.EscapePressed)
            {
                e.Action = DragAction.Cancel;
                _dragDropCancelled = true;
            }
        }

        /// <summary>
        /// e.X/e.Y are screen coordinates and are converted with the list element's PointFromScreen
        /// before hit-testing. Data that is not a List&lt;ListViewDataItem&gt; gives null, and the
        /// drop is ignored.
        /// </summary>
        private void ListViewVariablesOnDragDrop(object sender, DragEventArgs e)
        {
            if (e.Data == null)
            {
                return;
            }
            var draggedItems = e.Data.GetData(typeof(List<ListViewDataItem>)) as List<ListViewDataItem>;
            var hoveredCell =
                listViewVariables.ElementTree.GetElementAtPoint(
                    listViewVariables.ListViewElement.PointFromScreen(new Point(e.X, e.Y))) as
                DetailListViewDataCellElement;
            if (hoveredCell != null && draggedItems != null)
            {
                // Items whose Tag is not a UiVariable become null entries in this list.
                var variablesToLink = draggedItems.Select(item => item.Tag as UiVariable).ToList();
                var droppedVariable = hoveredCell.Row.Tag as UiVariable;
                if (ActiveBlueprint.IsVariableLinked(droppedVariable)
                    || ActiveBlueprint.CollectionLinks.IsVariableLinkedToCollection(droppedVariable)
                    || variablesToLink.Any(v => ActiveBlueprint.IsVariableLinked(v))
                    || variablesToLink.Any(v => ActiveBlueprint.CollectionLinks.IsVariableLinkedToCollection(v)))
                {
                    /*
                     *  In case the droppedVariable or the dragged variables has any link property 
                     *  we add the dragged variables to the new link, using the same properties of
                     *  the old link.
                     */ 
                    listViewVariables.BeginUpdate();
                    ActiveBlueprint.LinkVariables(variablesToLink, droppedVariable);
                    listViewVariables.EndUpdate();
                }
                else
                {
                    /*
                     *  Otherwise, we show the LinkProperties form to link the 2 variables.
                     */
                    using (var linkPropertiesForm = new VariableLinkPropertiesForm())
                    {
                        // Modal and owned by the parent form; the using block disposes it
                        // whichever button closes it.
                        if (linkPropertiesForm.ShowDialog(ParentForm) == DialogResult.OK)
                        {
                            listViewVariables.BeginUpdate();
                            ActiveBlueprint.LinkVariables(variablesToLink, droppedVariable, new VariableLinkToValue { Name = linkPropertiesForm.LinkName, Group = linkPropertiesForm.LinkGroup, Description = linkPropertiesForm.LinkDescription });
                            listViewVariables.EndUpdate();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only sets the flag. A drag already running goes on, but no new one starts until the next
        /// mouse down.
        /// </summary>
        public void CancelDragAndDrop()
        {
            _dragDropCancelled = true;
        }

        /// <summary>
        /// Returns the text after the last dot, so "System.String" gives "String". A name with no
        /// dot, or one that ends in a dot, comes back unchanged. Null or empty gives string.Empty.
        /// </summary>
        private string GetShortTypeName(string typeFullName)
        {
            if (!string.IsNullOrEmpty(typeFullName))
            {
                if (typeFullName.Contains("."))
                {
                    int lastPointIndex = typeFullName.LastIndexOf('.');
                    if (lastPointIndex != -1 && lastPointIndex != typeFullName.Length - 1)
                    {
                        return typeFullName.Substring(lastPointIndex + 1);
                    }
                }
                return typeFullName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Over the status cell of a linked variable, the tip shows a short message saying whether
        /// the link is a value link or a collection link. Otherwise the title is the variable name
        /// wrapped in percent signs, and the text gives the short type name. That text is followed
        /// by the sorted package\name list of the other variables in the value link, or by the
        /// collection link's text.
        /// </summary>
        private void ListViewVariablesOnToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
        {
            var element = sender as LinkedVariableListViewElement;
            var cell = sender as DetailListViewDataCellElement;
            if (cell != null && cell.Row != null)
            {
                var variable = cell.Row.Tag as UiVariable;
                if (variable != null)
                {
                    var linkProperties = ActiveBlueprint.GetVariableLink(variable);
                    // The collection link is looked up only when there is no value link, so a
                    // variable with both gets the value-link text.
                    VariableLinkToCollection variableLinkToCollection = null;
                    if (linkProperties == null)
                    {
                        variableLinkToCollection = ActiveBlueprint.CollectionLinks.GetVariableToCollectionLink(variable);
                    }
                    if (element != null && (linkProperties != null || variableLinkToCollection != null))
                    {
                        e.ToolTip.ToolTipTitle = string.Empty;
                        e.ToolTipText = linkProperties != null ? WizardMessages.BpExportVariableValueLinkPage_GetVariableLinkTrue : WizardMessages.BpExportVariableValueLinkPage_GetVariableLinkFalse;
                        return;
                    }
                    e.ToolTip.ToolTipTitle = string.Format("%{0}%", variable.Variable.Name);
                    e.ToolTipText = string.Format("{0} {1}", WizardMessages.BpExportVariableValueLinkPage_GetShortTypeName, GetShortTypeName(variable.Variable.Type.ToString()));
                    if (linkProperties != null)
                    {
                        e.ToolTipText += Environment.NewLine + Environment.NewLine;
                        e.ToolTipText += WizardMessages.BpExportVariableValueLinkPage_ToolTipTextLinkedWith + Environment.NewLine;
                        var linkedVariableNames = new List<string>();
                        foreach (var linkedVariable in linkProperties.LinkedVariables)
                        {
                            // The hovered variable is left out; for A linked with B and C,
                            // hovering A lists only B and C.
                            if (linkedVariable != variable)
                            {
                                var variableName = "";
                                // The package name comes from UIDataController's environment, not
                                // from the blueprint; if no package matches, only the display name
                                // is shown.
                                var package = UIDataController.Controller.Environment.Packages.FirstOrDefault(p => p.Id == linkedVariable.Variable.ParentId);
                                if (package != null)
                                {
                                    variableName += string.Format("{0}\\", package.Name);
                                }
                                variableName += linkedVariable.DisplayName;
                                if (!string.IsNullOrEmpty(variableName))
                                {
                                    linkedVariableNames.Add(variableName);
                                }
                            }
                        }
                        foreach (var name in linkedVariableNames.OrderBy(s => s))
                        {
                            e.ToolTipText += name + Environment.NewLine;
                        }
                    }
                    else if (variableLinkToCollection != null)
                    {
                        e.ToolTipText += Environment.NewLine + Environment.NewLine;
                        e.ToolTipText += WizardMessages.BpExportVariableValueLinkPage_CollectionLink + Environment.NewLine;
                        e.ToolTipText += string.Format(variableLinkToCollection.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether the current selection may be dragged as a group. Every item must be
        /// neither value-linked nor collection-linked and must hold a value of the same runtime
        /// type as the first item's value. A single selection skips the link checks and only
        /// compares value types. An empty selection returns false.
        /// </summary>
        private bool CanLink()
        {
            if (listViewVariables.SelectedItems.Any())
            {
                var selectedVariable = listViewVariables.SelectedItems[0].Tag as UiVariable;
                if (selectedVariable != null)
                {
                    Type dataType = selectedVariable.Value.GetType();
                    if (listViewVariables.SelectedItems.Count == 1)
                    {
                        return dataType == ((UiVariable)listViewVariables.SelectedItem.Tag).Value.GetType();
                    }
                    return listViewVariables.SelectedItems.All(
                        item =>
                            !ActiveBlueprint.IsVariableLinked((UiVariable)item.Tag)
                            && !ActiveBlueprint.CollectionLinks.IsVariableLinkedToCollection((UiVariable)item.Tag)
                            && dataType == ((UiVariable)item.Tag).Value.GetType());
                }
            }
            return false;
        }

        /// <summary>
        /// Drop test for one target row. The selection must first pass CanLink(). With one dragged
        /// item, the drop is refused when source and target are both value-linked or both
        /// collection-linked. The final answer comes from VariableLinkToValue.CanLinkVariables for
        /// the first selected variable and the target.
        /// </summary>
        private bool CanLink(ListViewDataItem hoveredItem)
        {
            if (hoveredItem != null && CanLink())
            {
                var sourceVariable = listViewVariables.SelectedItems[0].Tag as UiVariable;
                var targetVariable = hoveredItem.Tag as UiVariable;
                if (listViewVariables.SelectedItems.Count == 1)
                {
                    if ((ActiveBlueprint.IsVariableLinked(targetVariable) && ActiveBlueprint.IsVariableLinked(sourceVariable))
                        || (ActiveBlueprint.CollectionLinks.IsVariableLinkedToCollection(targetVariable) && ActiveBlueprint.CollectionLinks.IsVariableLinkedToCollection(sourceVariable)))
                    {
                        return false;
                    }
                }
                return VariableLinkToValue.CanLinkVariables(sourceVariable, targetVariable);
            }
            return false;
        }

        /// <summary>
        /// Replaces the data cells of columns 2 and 3 with the custom elements and leaves header
        /// cells alone. The visual item is read by reflection from the base class's non-public row
        /// field. If that field is not found, the default cell stays.
        /// </summary>
        private void ListViewVariablesOnCellCreating(object sender, ListViewCellElementCreatingEventArgs e)
        {
            if (listViewVariables.Columns.Count > 2 && e.CellElement.Data == listViewVariables.Columns[2] && ! (e.CellElement is DetailListViewHeaderCellElement))
            {
                FieldInfo rowField = typeof (DetailListViewDataCellElement).GetField("row", BindingFlags.Instance | BindingFlags.NonPublic);
                if (rowField != null)
                {
                    var visualItem = (DetailListViewVisualItem)rowField.GetValue(e.CellElement);
                    // The cell keeps whatever ActiveBlueprint is at creation time.
                    e.CellElement = new LinkedVariableListViewElement(visualItem, e.CellElement.Data, listViewVariables, ActiveBlueprint);
                }
            }
            else if (listViewVariables.Columns.Count > 3 && e.CellElement.Data == listViewVariables.Columns[3] && !(e.CellElement is DetailListViewHeaderCellElement))
            {
                FieldInfo rowField = typeof(DetailListViewDataCellElement).GetField("row", BindingFlags.Instance | BindingFlags.NonPublic);
                if (rowField != null)
                {
                    var visualItem = (DetailListViewVisualItem)rowField.GetValue(e.CellElement);
                    e.CellElement = new LinkedToCollectionVariableListViewElement(visualItem, e.CellElement.Data, listViewVariables, ActiveBlueprint, CancelDragAndDrop);
                }
            }
        }

        /// <summary>
        /// Colors each row by its link whenever the list formats a visual item, so a link change
        /// shows on the next refresh.
        /// </summary>
        private void ListViewVariablesOnVisualItemFormatting(object sender, ListViewVisualItemEventArgs e)
        {
            if (e.VisualItem.Data == null)
            {
                return;
            }
            var variable = e.VisualItem.Data.Tag as UiVariable;
            if (variable != null)
            {
                e.VisualItem.ForeColor = GetLinkColor(variable);
            }
        }

        /// <summary>
        /// Returns the color already stored for the variable's value link. Otherwise it assigns and
        /// stores the first candidate not used by another link, so the first link seen gets
        /// _availableLinkColors[0] and the second gets [1]. Variables without a value link,
        /// including those that only have a collection link, are black.
        /// </summary>
        private Color GetLinkColor(UiVariable variable)
        {
            var linkProperties = ActiveBlueprint.GetVariableLink(variable);
            if (linkProperties != null)
            {
                if (_colorMap.ContainsKey(linkProperties))
                {
                    return _colorMap[linkProperties];
                }
                var color = _availableLinkColors.FirstOrDefault(c => !_colorMap.ContainsValue(c));
                if ( color == Color.White )
                {
                    color = Color.Black;
                }
                _colorMap.Add(linkProperties, color);
                return color;
            }
            return Color.Black;
        }

        #endregion
    }
}
