// Stand-in for Telerik UI for WinForms: the DataGridView a grid is built on.
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The DataGridView hosted by <see cref="RadGridView"/>: unbound rows whose cells the grid paints itself,
    /// with the grid's handling of mouse presses (disabled mouse, row behaviour), Enter in the new row and the
    /// empty-grid message.
    /// </summary>
    internal sealed class GridViewNativeGrid : DataGridView
    {
        private readonly GridViewPresenter _presenter;

        /// <summary>
        /// Creates the hosted grid of a presenter.
        /// </summary>
        public GridViewNativeGrid(GridViewPresenter presenter)
        {
            _presenter = presenter;
            DoubleBuffered = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            AllowUserToOrderColumns = false;
            AutoGenerateColumns = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            BackgroundColor = Color.White;
            BorderStyle = BorderStyle.None;
            CellBorderStyle = DataGridViewCellBorderStyle.None;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            ColumnHeadersHeight = 26;
            RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            RowHeadersWidth = 22;
            EnableHeadersVisualStyles = false;
            RowHeadersDefaultCellStyle.BackColor = GridViewCellPainter.HeaderBackColor;
            RowHeadersDefaultCellStyle.SelectionBackColor = GridViewCellPainter.HeaderBackColor;
            RowHeadersDefaultCellStyle.ForeColor = Color.FromArgb(70, 76, 86);
            RowHeadersDefaultCellStyle.SelectionForeColor = Color.FromArgb(70, 76, 86);
            ShowCellToolTips = false;
            ShowCellErrors = false;
            ShowRowErrors = false;
            VerticalScrollBar.VisibleChanged += (sender, e) => _presenter.InvalidateLayout();
        }

        /// <summary>Counts the paints, so rows are formatted once per paint.</summary>
        public int PaintPass { get; private set; }

        /// <summary>The width the vertical scroll bar takes, or 0.</summary>
        public int VerticalScrollBarWidth => VerticalScrollBar.Visible ? VerticalScrollBar.Width : 0;

        /// <inheritdoc />
        protected override void OnPaint(PaintEventArgs e)
        {
            PaintPass++;
            base.OnPaint(e);
            _presenter.PaintOverlay(e.Graphics);
        }

        /// <inheritdoc />
        protected override void OnHandleCreated(EventArgs e)
        {
            _presenter.RunWithoutSync(() => base.OnHandleCreated(e));
        }

        /// <inheritdoc />
        protected override void OnBindingContextChanged(EventArgs e)
        {
            _presenter.RunWithoutSync(() => base.OnBindingContextChanged(e));
        }

        /// <inheritdoc />
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (_presenter.MouseDisabled || _presenter.OnPreviewMouseDown(e))
            {
                return;
            }

            if (!ContainsFocus && CanFocus)
            {
                Focus();
            }

            base.OnMouseDown(e);
        }

        /// <inheritdoc />
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (_presenter.MouseDisabled)
            {
                return;
            }

            base.OnMouseUp(e);
        }

        /// <inheritdoc />
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (_presenter.MouseDisabled)
            {
                return;
            }

            base.OnMouseClick(e);
        }

        /// <inheritdoc />
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            if (_presenter.MouseDisabled)
            {
                return;
            }

            base.OnMouseDoubleClick(e);
        }

        /// <summary>
        /// Runs key handling that may close the editor and gives the focus back to the grid when it did, so the
        /// next keys reach the grid rather than the hidden editor.
        /// </summary>
        private bool KeepFocusAfterEdit(Func<bool> process)
        {
            var wasEditing = IsCurrentCellInEditMode;
            var result = process();
            if (wasEditing && !IsCurrentCellInEditMode && CanFocus && !Focused)
            {
                Focus();
            }

            return result;
        }

        /// <inheritdoc />
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if ((keyData & Keys.KeyCode) == Keys.Enter && (keyData & Keys.Modifiers) == Keys.None && _presenter.OnEnterKey())
            {
                return true;
            }

            if (keyData == Keys.Escape && _presenter.OnEscapeKey())
            {
                return true;
            }

            return KeepFocusAfterEdit(() => base.ProcessDialogKey(keyData));
        }

        /// <inheritdoc />
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && e.Modifiers == Keys.None && _presenter.OnEnterKey())
            {
                return true;
            }

            return KeepFocusAfterEdit(() => base.ProcessDataGridViewKey(e));
        }
    }
}
