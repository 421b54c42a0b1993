using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.Data.Variables;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.Properties;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Edits the filtered values of a setting: an ordered list of filter expressions, each with the
    /// value the setting takes where it matches, above the default value that applies everywhere
    /// else. The first row has the highest priority. The setting is changed only on OK.
    /// Creating the dialog checks the licence and throws an AmLicenseException when there is none.
    /// </summary>
    public class FilterBuilderDialog : AMDialog
    {
        private const int RowWidth = 700;

        private readonly List<SettingFilterExpressionRow> _filterRows = new List<SettingFilterExpressionRow>();
        private SettingFilterExpressionRow _defaultRow;
        private IVariable _setting;
        private string _settingName;
        private RadPanel panelToolbar;
        private RadButton buttonAddFilter;
        private RadButton buttonRemoveFilters;
        private Panel panelRows;
        private ToolTip toolTip;

        /// <param name="lightWeight">
        /// True when the calling control draws without special theming; the dialog then uses the
        /// default theme as well.
        /// </param>
        public FilterBuilderDialog(bool lightWeight)
        {
            AMSaveUtility.Utility.CheckLicense();
            InitializeComponent();
            if (lightWeight)
            {
                ThemeName = "ControlDefault";
            }
            ButtonOkClick += ButtonOkClickHandler;
        }

        /// <summary>
        /// The setting whose filters and default value are edited.
        /// </summary>
        public IVariable Setting
        {
            get { return _setting; }
            set
            {
                _setting = value;
                _settingName = string.IsNullOrEmpty(value.FriendlyName) ? value.Name : value.FriendlyName;
                Text = "Filters: " + _settingName;
                LoadRows();
            }
        }

        /// <summary>
        /// One row per filter, highest priority first, then the default row. Every row edits a copy
        /// of its value.
        /// </summary>
        private void LoadRows()
        {
            ClearRows();
            var filters = (_setting.VariableFilters ?? new List<VariableFilter>()).OrderByDescending(f => f.Priority);
            foreach (var filter in filters)
            {
                _filterRows.Add(CreateRow(filter.FilterExpression, filter.Value ?? _setting.Value, false));
            }
            _defaultRow = CreateRow("Default value (where no filter matches)", _setting.Value, true);
            ArrangeRows();
        }

        private void ClearRows()
        {
            foreach (var row in _filterRows)
            {
                row.Dispose();
            }
            _filterRows.Clear();
            _defaultRow?.Dispose();
            _defaultRow = null;
        }

        private SettingFilterExpressionRow CreateRow(string expression, object value, bool isDefault)
        {
            var row = new SettingFilterExpressionRow
            {
                Width = RowWidth,
                Expression = expression,
                Default = isDefault,
                // The copy is kept so a value without an editor goes back unchanged.
                Tag = VariableValues.Clone(value)
            };
            var valueControl = AMControlsFactory.CreateSettingsValueControl(row.Tag);
            valueControl.Dock = DockStyle.Top;
            // Multi-line editors (lists, tables) make the row taller.
            row.ValuePanel.Height = Math.Max(row.ValuePanel.Height, valueControl.Height + row.ValuePanel.Padding.Vertical);
            row.Height = Math.Max(row.Height, row.ValuePanel.Height);
            row.ValuePanel.Controls.Add(valueControl);
            if (!isDefault)
            {
                row.ButtonUpPressed += RowButtonUpPressed;
                row.ButtonDownPressed += RowButtonDownPressed;
                row.ButtonEditPressed += RowButtonEditPressed;
                row.SelectionStateChanged += RowSelectionStateChanged;
            }
            return row;
        }

        /// <summary>
        /// Stacks the filter rows in priority order with the default row last, and numbers them.
        /// </summary>
        private void ArrangeRows()
        {
            panelRows.SuspendLayout();
            panelRows.Controls.Clear();
            var top = 0;
            var place = 1;
            foreach (var row in _filterRows.Concat(new[] { _defaultRow }))
            {
                row.PlaceNumber = place++;
                row.Location = new Point(0, top + panelRows.AutoScrollPosition.Y);
                top += row.Height;
                panelRows.Controls.Add(row);
            }
            panelRows.ResumeLayout(true);
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            buttonRemoveFilters.Enabled = _filterRows.Any(r => r.Selected);
        }

        private void RowButtonUpPressed(object sender, EventArgs e)
        {
            MoveRow((SettingFilterExpressionRow)sender, -1);
        }

        private void RowButtonDownPressed(object sender, EventArgs e)
        {
            MoveRow((SettingFilterExpressionRow)sender, 1);
        }

        /// <summary>
        /// Moves a filter one place up or down; the default row always stays last.
        /// </summary>
        private void MoveRow(SettingFilterExpressionRow row, int offset)
        {
            var index = _filterRows.IndexOf(row);
            var newIndex = index + offset;
            if (index < 0 || newIndex < 0 || newIndex >= _filterRows.Count)
            {
                return;
            }
            _filterRows.RemoveAt(index);
            _filterRows.Insert(newIndex, row);
            ArrangeRows();
        }

        private void RowButtonEditPressed(object sender, EventArgs e)
        {
            var row = (SettingFilterExpressionRow)sender;
            var expression = EditExpression(row.Expression);
            if (expression != null)
            {
                row.Expression = expression;
            }
        }

        private void RowSelectionStateChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Opens the expression builder on the given expression. Returns the trimmed new
        /// expression, or null when the builder was cancelled or left empty.
        /// </summary>
        private string EditExpression(string expression)
        {
            using (var expressionBuilder = new FilterExpressionBuilderDialog { Subtitle = _settingName, Expression = expression })
            {
                if (expressionBuilder.ShowDialog(this) != DialogResult.OK)
                {
                    return null;
                }
                var newExpression = (expressionBuilder.Expression ?? string.Empty).Trim();
                return newExpression.Length == 0 ? null : newExpression;
            }
        }

        /// <summary>
        /// A new filter goes above the default row, with the default row's current value to
        /// start from.
        /// </summary>
        private void ButtonAddFilterClick(object sender, EventArgs e)
        {
            var expression = EditExpression(string.Empty);
            if (expression == null)
            {
                return;
            }
            _filterRows.Add(CreateRow(expression, GetRowValue(_defaultRow), false));
            ArrangeRows();
            panelRows.ScrollControlIntoView(_defaultRow);
        }

        private void ButtonRemoveFiltersClick(object sender, EventArgs e)
        {
            // Nothing is stored before OK, so Cancel brings removed filters back.
            foreach (var row in _filterRows.Where(r => r.Selected).ToList())
            {
                _filterRows.Remove(row);
                row.Dispose();
            }
            ArrangeRows();
        }

        private static object GetRowValue(SettingFilterExpressionRow row)
        {
            return row.Value != null ? row.Value.Value : row.Tag;
        }

        /// <summary>
        /// Writes the rows back: the filters in their order with descending priorities (the first
        /// row gets the highest) and the default row's value as the setting's value.
        /// </summary>
        private void ButtonOkClickHandler(object sender, EventArgs e)
        {
            var filters = new List<VariableFilter>();
            for (var i = 0; i < _filterRows.Count; i++)
            {
                var row = _filterRows[i];
                filters.Add(new VariableFilter(_setting, row.Expression, GetRowValue(row), _filterRows.Count - i));
            }
            _setting.VariableFilters = filters;
            _setting.Value = GetRowValue(_defaultRow);
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClearRows();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            panelToolbar = new RadPanel();
            buttonAddFilter = new RadButton();
            buttonRemoveFilters = new RadButton();
            panelRows = new Panel();
            toolTip = new ToolTip();
            ((System.ComponentModel.ISupportInitialize)panelContent).BeginInit();
            panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelToolbar).BeginInit();
            panelToolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)buttonAddFilter).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonRemoveFilters).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // panelContent
            // 
            panelContent.Controls.Add(panelRows);
            panelContent.Controls.Add(panelToolbar);
            panelContent.Padding = new Padding(5);
            // 
            // panelToolbar
            // 
            panelToolbar.Controls.Add(buttonRemoveFilters);
            panelToolbar.Controls.Add(buttonAddFilter);
            panelToolbar.Dock = DockStyle.Top;
            panelToolbar.Name = "panelToolbar";
            panelToolbar.Size = new Size(RowWidth, 32);
            panelToolbar.TabIndex = 0;
            ((Telerik.WinControls.Primitives.BorderPrimitive)panelToolbar.GetChildAt(0).GetChildAt(1)).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // buttonAddFilter
            // 
            buttonAddFilter.Image = Resources.add;
            buttonAddFilter.Location = new Point(3, 4);
            buttonAddFilter.Name = "buttonAddFilter";
            buttonAddFilter.Size = new Size(95, 24);
            buttonAddFilter.TabIndex = 0;
            buttonAddFilter.Text = "Add filter";
            buttonAddFilter.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonAddFilter.Click += ButtonAddFilterClick;
            toolTip.SetToolTip(buttonAddFilter, "Add a filter with its own value");
            // 
            // buttonRemoveFilters
            // 
            buttonRemoveFilters.Enabled = false;
            buttonRemoveFilters.Image = Resources.remove;
            buttonRemoveFilters.Location = new Point(104, 4);
            buttonRemoveFilters.Name = "buttonRemoveFilters";
            buttonRemoveFilters.Size = new Size(130, 24);
            buttonRemoveFilters.TabIndex = 1;
            buttonRemoveFilters.Text = "Remove selected";
            buttonRemoveFilters.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonRemoveFilters.Click += ButtonRemoveFiltersClick;
            toolTip.SetToolTip(buttonRemoveFilters, "Remove the ticked filters");
            // 
            // panelRows
            // 
            panelRows.AutoScroll = true;
            panelRows.BackColor = Color.White;
            panelRows.Dock = DockStyle.Fill;
            panelRows.Name = "panelRows";
            panelRows.TabIndex = 1;
            // 
            // FilterBuilderDialog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            ClientSize = new Size(RowWidth + 30, 360);
            FormBorderStyle = FormBorderStyle.Sizable;
            MaximizeBox = true;
            MinimumSize = new Size(RowWidth + 30, 240);
            Name = "FilterBuilderDialog";
            RootElement.ApplyShapeToControl = true;
            Text = "Filters: ";
            ((System.ComponentModel.ISupportInitialize)panelContent).EndInit();
            panelContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)panelToolbar).EndInit();
            panelToolbar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)buttonAddFilter).EndInit();
            ((System.ComponentModel.ISupportInitialize)buttonRemoveFilters).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}
