using System.ComponentModel;
using System.Windows.Forms;

namespace BraviDor.UI.Controls
{
    /// <summary>
    /// Provides a control that can display a name and value in two rows underneath each other. This control provides support for copying the value by using a context menu.
    /// </summary>
    public partial class NameValueLabel : UserControl
    {
        #region Properties
        /// <summary>
        /// Gets or sets the display name of this control.
        /// </summary>
        [Category("Behavior")]
        public string Label
        {
            get
            {
                // Label and Value read and write the inner labels directly. There is no separate
                // backing field.
                return labelName.Text;
            }

            set
            {
                labelName.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the displayed value of this control.
        /// </summary>
        [Category("Behavior")]
        public string Value
        {
            get
            {
                return labelValue.Text;
            }

            set
            {
                labelValue.Text = value;
            }
        }

        private bool _allowCopyValue;
        /// <summary>
        /// Gets or sets whether copying the value is allowed.
        /// </summary>
        [Category("Behavior")]
        public bool AllowCopyValue
        {
            get
            {
                return _allowCopyValue;
            }
            set
            {
                _allowCopyValue = value;
                // Passing null detaches the menu, so right-clicking the value shows nothing. The
                // menu is only attached once this setter runs with true, since the field starts
                // false.
                radContextMenuManager.SetRadContextMenu(labelValue, _allowCopyValue ? contextMenu : null);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Constructs a new instance of the <see cref="NameValueLabel"/> class.
        /// </summary>
        public NameValueLabel()
        {
            InitializeComponent();

            menuItemCopyValue.Click += MenuItemCopyValueOnClick;
        }

        private void MenuItemCopyValueOnClick(object sender, System.EventArgs eventArgs)
        {
            // Clipboard.SetText throws on a null or empty string, so an empty value copies
            // nothing.
            if (!string.IsNullOrEmpty(Value))
            {
                Clipboard.SetText(Value);
            }
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
