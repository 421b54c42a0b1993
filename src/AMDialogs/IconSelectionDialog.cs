using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMDialogs
{
    /// <summary>
    /// Lets the user pick one of several icons, for example those a program file holds. OK (or a
    /// double-click on an icon) closes with the pick in SelectedIcon.
    /// </summary>
    public class IconSelectionDialog : AMDialog
    {
        private List<Icon> _icons = new List<Icon>();
        private RadListControl listIcons;
        private RadLabel labelIcons;

        public IconSelectionDialog()
        {
            InitializeComponent();
            ButtonOkEnabled = false;
            ButtonOkClick += ButtonOkClickHandler;
        }

        /// <summary>
        /// The icons offered, in their order in the file. The dialog shows them but does not own
        /// them; the caller disposes them.
        /// </summary>
        public List<Icon> Icons
        {
            get { return _icons; }
            set
            {
                _icons = value ?? new List<Icon>();
                FillList();
            }
        }

        /// <summary>
        /// The icon the user picked, or null while none is selected.
        /// </summary>
        public Icon SelectedIcon
        {
            get { return listIcons.SelectedItem?.Value as Icon; }
        }

        private void FillList()
        {
            listIcons.BeginUpdate();
            listIcons.Items.Clear();
            for (var i = 0; i < _icons.Count; i++)
            {
                var icon = _icons[i];
                // Each entry shows the icon at its own size next to its number and dimensions.
                listIcons.Items.Add(new RadListDataItem(string.Format("Icon {0} ({1} x {2})", i + 1, icon.Width, icon.Height), icon)
                {
                    Image = icon.ToBitmap()
                });
            }
            listIcons.EndUpdate();
            if (listIcons.Items.Count > 0)
            {
                listIcons.SelectedIndex = 0;
            }
        }

        private void ListIconsSelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            ButtonOkEnabled = SelectedIcon != null;
        }

        private void ListIconsDoubleClick(object sender, EventArgs e)
        {
            if (SelectedIcon != null)
            {
                ButtonOkClickHandler(sender, e);
            }
        }

        private void ButtonOkClickHandler(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the bitmaps made for the list are released; the icons belong to the caller.
                foreach (var item in listIcons.Items)
                {
                    item.Image?.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            listIcons = new RadListControl();
            labelIcons = new RadLabel();
            ((System.ComponentModel.ISupportInitialize)panelContent).BeginInit();
            panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)listIcons).BeginInit();
            ((System.ComponentModel.ISupportInitialize)labelIcons).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // panelContent
            // 
            // Sized to its final size before the anchored list is added, so the anchors keep the
            // list's own size.
            panelContent.Size = new Size(300, 276);
            panelContent.Controls.Add(listIcons);
            panelContent.Controls.Add(labelIcons);
            // 
            // labelIcons
            // 
            labelIcons.Location = new Point(12, 10);
            labelIcons.Name = "labelIcons";
            labelIcons.Size = new Size(200, 18);
            labelIcons.TabIndex = 0;
            labelIcons.Text = "The file holds several icons. Select one:";
            // 
            // listIcons
            // 
            listIcons.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listIcons.ItemHeight = 40;
            listIcons.Location = new Point(12, 34);
            listIcons.Name = "listIcons";
            listIcons.SelectionMode = SelectionMode.One;
            listIcons.Size = new Size(276, 230);
            listIcons.TabIndex = 1;
            listIcons.SelectedIndexChanged += ListIconsSelectedIndexChanged;
            listIcons.DoubleClick += ListIconsDoubleClick;
            // 
            // IconSelectionDialog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            ClientSize = new Size(300, 308);
            Name = "IconSelectionDialog";
            RootElement.ApplyShapeToControl = true;
            Text = "Select icon";
            ((System.ComponentModel.ISupportInitialize)panelContent).EndInit();
            panelContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)listIcons).EndInit();
            ((System.ComponentModel.ISupportInitialize)labelIcons).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}
