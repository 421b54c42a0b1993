using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.UI.Entities;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Base of the root list views (collections, layers, package categories, packages of a
    /// category, user targeted layers): a caption with an image, an optional buttons panel under
    /// it (hidden unless a view shows it) and a read-only grid filling the rest. The grid builds
    /// its columns from the data source the view binds; Delete on a data row is handed to
    /// <see cref="OnDeleteKeyDown"/>.
    /// </summary>
    public class BaseRootView : UserControl, IDisposable
    {
        #region Fields

        /// <summary>
        /// True between BeginSetup and EndSetup, while a view (re)binds its grid; the Delete key
        /// is ignored then.
        /// </summary>
        private bool _isSetup;

        private bool _disposed;

        private IContainer components;

        private RadPanel panelHeader;
        private RadLabel labelCaption;
        private RadPanel panelButtons;
        private RadPanel panelGridContainer;
        private RadGridView gridControl;

        #endregion

        #region Constructor

        public BaseRootView()
        {
            InitializeComponent();

            gridControl.KeyDown += GridControlKeyDown;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The text of the caption above the grid.
        /// </summary>
        [Browsable(true), Category("Appearance")]
        public string Caption
        {
            get => labelCaption.Text;
            set => labelCaption.Text = value;
        }

        /// <summary>
        /// The image shown before the caption.
        /// </summary>
        [Browsable(true), Category("Appearance")]
        public Image CaptionImage
        {
            get => labelCaption.Image;
            set => labelCaption.Image = value;
        }

        /// <summary>
        /// The grid the view binds its rows to.
        /// </summary>
        [Browsable(false)]
        public RadGridView GridControl => gridControl;

        /// <summary>
        /// The grid's master template, whose columns exist once the data source is bound.
        /// </summary>
        [Browsable(false)]
        public MasterGridViewTemplate MasterTemplate => gridControl.MasterTemplate;

        /// <summary>
        /// A strip between the caption and the grid for a view's own buttons and labels; hidden
        /// until a view makes it visible.
        /// </summary>
        [Browsable(false)]
        public RadPanel ButtonsPanel => panelButtons;

        #endregion

        #region Methods

        /// <summary>
        /// Marks the start of a programmatic (re)load of the grid.
        /// </summary>
        public void BeginSetup()
        {
            _isSetup = true;
        }

        /// <summary>
        /// Marks the end of a programmatic (re)load of the grid.
        /// </summary>
        public void EndSetup()
        {
            _isSetup = false;
        }

        /// <summary>
        /// Called when Delete is pressed on a data row of the grid; the views remove the object
        /// behind the row. The base has nothing to remove.
        /// </summary>
        protected virtual Task OnDeleteKeyDown(GridViewRowInfo rowInfo)
        {
            return Task.FromResult(0);
        }

        private async void GridControlKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete || _isSetup)
            {
                return;
            }

            // Only a bound data row is handed on; the header, an empty grid or no current row
            // gives nothing to delete.
            if (!(gridControl.CurrentRow is GridViewDataRowInfo rowInfo) || rowInfo.DataBoundItem == null)
            {
                return;
            }

            e.Handled = true;
            try
            {
                await OnDeleteKeyDown(rowInfo);
            }
            catch (Exception ex)
            {
                // The handler runs as an event, so a failure is shown instead of being lost.
                AMMessageBox.ShowErrorMessage(ex);
            }
        }

        #endregion

        #region IDisposable

        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    gridControl.KeyDown -= GridControlKeyDown;

                    components?.Dispose();
                }

                base.Dispose(disposing);
            }

            _disposed = true;
        }

        #endregion

        #region Designer

        private void InitializeComponent()
        {
            this.components = new Container();
            this.panelHeader = new RadPanel();
            this.labelCaption = new RadLabel();
            this.panelButtons = new RadPanel();
            this.panelGridContainer = new RadPanel();
            this.gridControl = new RadGridView();
            ((ISupportInitialize)(this.panelHeader)).BeginInit();
            this.panelHeader.SuspendLayout();
            ((ISupportInitialize)(this.labelCaption)).BeginInit();
            ((ISupportInitialize)(this.panelButtons)).BeginInit();
            ((ISupportInitialize)(this.panelGridContainer)).BeginInit();
            this.panelGridContainer.SuspendLayout();
            ((ISupportInitialize)(this.gridControl)).BeginInit();
            ((ISupportInitialize)(this.gridControl.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = Color.White;
            this.panelHeader.Controls.Add(this.labelCaption);
            this.panelHeader.Dock = DockStyle.Top;
            this.panelHeader.Location = new Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Padding = new Padding(10, 5, 10, 5);
            this.panelHeader.Size = new Size(605, 40);
            this.panelHeader.TabIndex = 0;
            (this.panelHeader.GetChildAt(0).GetChildAt(1)).Visibility = ElementVisibility.Collapsed;
            // 
            // labelCaption
            // 
            this.labelCaption.AutoSize = false;
            this.labelCaption.Dock = DockStyle.Fill;
            this.labelCaption.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(186)));
            this.labelCaption.ForeColor = Color.FromArgb(43, 87, 154);
            this.labelCaption.ImageAlignment = ContentAlignment.MiddleLeft;
            this.labelCaption.Location = new Point(10, 5);
            this.labelCaption.Name = "labelCaption";
            this.labelCaption.Size = new Size(585, 30);
            this.labelCaption.TabIndex = 0;
            this.labelCaption.TextAlignment = ContentAlignment.MiddleLeft;
            this.labelCaption.TextImageRelation = TextImageRelation.ImageBeforeText;
            // 
            // panelButtons
            // 
            this.panelButtons.BackColor = Color.White;
            this.panelButtons.Dock = DockStyle.Top;
            this.panelButtons.Location = new Point(0, 40);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Padding = new Padding(10, 0, 10, 0);
            this.panelButtons.Size = new Size(605, 30);
            this.panelButtons.TabIndex = 1;
            this.panelButtons.Visible = false;
            (this.panelButtons.GetChildAt(0).GetChildAt(1)).Visibility = ElementVisibility.Collapsed;
            // 
            // panelGridContainer
            // 
            this.panelGridContainer.Controls.Add(this.gridControl);
            this.panelGridContainer.Dock = DockStyle.Fill;
            this.panelGridContainer.Location = new Point(0, 70);
            this.panelGridContainer.Name = "panelGridContainer";
            this.panelGridContainer.Padding = new Padding(10, 0, 10, 10);
            this.panelGridContainer.Size = new Size(605, 371);
            this.panelGridContainer.TabIndex = 2;
            (this.panelGridContainer.GetChildAt(0).GetChildAt(1)).Visibility = ElementVisibility.Collapsed;
            // 
            // gridControl
            // 
            this.gridControl.Dock = DockStyle.Fill;
            this.gridControl.Location = new Point(10, 0);
            this.gridControl.Margin = new Padding(0);
            this.gridControl.MasterTemplate.AllowAddNewRow = false;
            this.gridControl.MasterTemplate.AllowColumnChooser = false;
            this.gridControl.MasterTemplate.AllowDeleteRow = false;
            this.gridControl.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
            this.gridControl.MasterTemplate.EnableAlternatingRowColor = true;
            this.gridControl.EnableGrouping = false;
            this.gridControl.MasterTemplate.ShowRowHeaderColumn = false;
            this.gridControl.Name = "gridControl";
            this.gridControl.ReadOnly = true;
            this.gridControl.ShowGroupPanel = false;
            this.gridControl.Size = new Size(585, 361);
            this.gridControl.TabIndex = 0;
            // 
            // BaseRootView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.BackColor = Color.White;
            this.Controls.Add(this.panelGridContainer);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.panelHeader);
            this.Name = "BaseRootView";
            this.Size = new Size(605, 441);
            ((ISupportInitialize)(this.panelHeader)).EndInit();
            this.panelHeader.ResumeLayout(false);
            ((ISupportInitialize)(this.labelCaption)).EndInit();
            ((ISupportInitialize)(this.panelButtons)).EndInit();
            ((ISupportInitialize)(this.panelGridContainer)).EndInit();
            this.panelGridContainer.ResumeLayout(false);
            ((ISupportInitialize)(this.gridControl.MasterTemplate)).EndInit();
            ((ISupportInitialize)(this.gridControl)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
