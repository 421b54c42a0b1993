/*
 * Shows a titled, single-column list of IAMObject items bound by their Name. It can optionally
 * show each item's icon and shows the item text as a tooltip. Selection changes are forwarded as
 * SelectedItemChanged, but not while a new list is being bound. Instead, one event is raised after
 * binding if the list has any items.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using BraviDor.Data;
using BraviDor.Data.Types;
using BraviDor.UI.Controls.Properties;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls
{
    public class AMObjectListViewControl : UserControl
    {
        /// <summary>
        /// True only while ObjectList is binding, so the list view's own selection changes then
        /// don't reach subscribers.
        /// </summary>
        private bool _isDataLoading;
        private bool _showTitle;

        private IContainer components;
        private RadListView listViewObjects;
        private RadLabel labelTitle;

        /// <summary>
        /// The getter returns null when the data source is not a List&lt;IAMObject&gt;.
        /// </summary>
        public List<IAMObject> ObjectList 
        {
            get 
            {
                return listViewObjects.DataSource as List<IAMObject>;
            }
            set
            {
                // Binding raises SelectedItemChanged at most once, after the flag is cleared. The
                // finally block clears the flag even when binding throws.
                try
                {
                    _isDataLoading = true;

                    listViewObjects.DataSource = value;
                    // Items display their Name property.
                    listViewObjects.DisplayMember = "Name";

                    _isDataLoading = false;

                    if (SelectedItemChanged != null && listViewObjects.Items.Any())
                    {
                        SelectedItemChanged.Invoke(this, new EventArgs());
                    }
                }
                finally
                {
                    _isDataLoading = false;
                }
            }
        }

        /// <summary>
        /// Null when nothing is selected or the bound item is not an IAMObject.
        /// </summary>
        public IAMObject SelectedObject
        {
            get 
            {
                if (listViewObjects.SelectedItem != null)
                {
                    return listViewObjects.SelectedItem.DataBoundItem as IAMObject;
                }

                return null;
            }
        }

        [Browsable(true)]
        public string Title
        {
            get
            {
                return labelTitle.Text;
            }
            set
            {
                labelTitle.Text = value;
            }
        }

        [Browsable(true)]
        public bool ShowTitle
        {
            get
            {
                return _showTitle;
            }
            set
            {
                _showTitle = value;

                // Hiding sets both Visible and the element visibility to Collapsed, so the label
                // gives up its space. The checks skip setting values that are already in place.
                if (_showTitle)
                {
                    if (!labelTitle.Visible)
                    {
                        labelTitle.Visible = true;
                        labelTitle.LabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                    }
                }
                else
                {
                    if (labelTitle.LabelElement.Visibility != Telerik.WinControls.ElementVisibility.Collapsed)
                    {
                        labelTitle.Visible = false;
                        labelTitle.LabelElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                    }
                }
            }
        }

        [Browsable(true)]
        public Font TitleFont
        {
            get
            {
                return labelTitle.Font;
            }
            set
            {
                labelTitle.Font = value;
            }
        }

		/// <summary>
		/// Read only while items are data-bound, so changing it affects the next ObjectList
		/// assignment and not the items already shown.
		/// </summary>
		public bool ShowIcons { get; set; }
	    
        [Category("Action")]
        [Browsable(true)]
        public event EventHandler SelectedItemChanged;

        
        public AMObjectListViewControl()
        {
            InitializeComponent();

            // Matches the label, which starts out visible.
            _showTitle = true;
        }

        #region Events

        /// <summary>
        /// Items that are not IIconContainer get no image. A Package whose GetIcon returns null
        /// falls back to the bundled package icon, and any other null icon leaves the item without
        /// an image.
        /// </summary>
        private void listViewObjects_ItemDataBound(object sender, ListViewItemEventArgs e)
        {
			if (!ShowIcons)
			{
				return;
			}

            var data = e.Item.DataBoundItem as IIconContainer;

            if (data != null)
            {
                var image = data.GetIcon();
                if (image == null && e.Item.DataBoundItem is Package)
                {
                    image = Resources.package_16x16;
                }

                e.Item.Image = image;
            }
        }

        /// <summary>
        /// The tooltip repeats the visual item's text, so a name cut off by the column width can
        /// still be read.
        /// </summary>
        private void listViewObjects_ToolTipTextNeeded(object sender, Telerik.WinControls.ToolTipTextNeededEventArgs e)
        {
            var item = sender as SimpleListViewVisualItem;
            if (item != null)
            {
                e.ToolTipText = item.Text;
            }
        }

        /// <summary>
        /// Forwards selection changes to subscribers unless a bind is in progress.
        /// </summary>
        private void listViewObjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_isDataLoading && SelectedItemChanged != null)
            {
                SelectedItemChanged.Invoke(this, e);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the list view filling the control under a top-docked title label and wires the
        /// three list-view handlers.
        /// </summary>
        private void InitializeComponent()
        {
            listViewObjects = new RadListView();
            labelTitle = new RadLabel();
            ((ISupportInitialize)listViewObjects).BeginInit();
            ((ISupportInitialize)labelTitle).BeginInit();
            SuspendLayout();
            // 
            // listViewObjects
            // 
            listViewObjects.AllowColumnReorder = false;
            listViewObjects.AllowColumnResize = false;
            listViewObjects.AllowEdit = false;
            listViewObjects.AllowRemove = false;
            listViewObjects.Dock = DockStyle.Fill;
            listViewObjects.Location = new Point(0, 21);
            listViewObjects.Name = "listViewObjects";
            listViewObjects.Size = new Size(150, 129);
            listViewObjects.TabIndex = 0;
            listViewObjects.Text = "listView";
            listViewObjects.SelectedIndexChanged += listViewObjects_SelectedIndexChanged;
            listViewObjects.ItemDataBound += listViewObjects_ItemDataBound;
            listViewObjects.ToolTipTextNeeded += listViewObjects_ToolTipTextNeeded;
            // 
            // labelTitle
            // 
            labelTitle.AutoSize = false;
            labelTitle.Dock = DockStyle.Top;
            labelTitle.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 186);
            labelTitle.Location = new Point(0, 0);
            labelTitle.Name = "labelTitle";
            labelTitle.Size = new Size(150, 21);
            labelTitle.TabIndex = 1;
            labelTitle.Text = "Select object:";
            // 
            // AMObjectListViewControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            Controls.Add(listViewObjects);
            Controls.Add(labelTitle);
            Name = "AMObjectListViewControl";
            ((ISupportInitialize)listViewObjects).EndInit();
            ((ISupportInitialize)labelTitle).EndInit();
            ResumeLayout(false);
        }
    }
}
