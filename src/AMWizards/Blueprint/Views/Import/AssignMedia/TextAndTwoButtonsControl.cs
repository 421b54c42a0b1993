/*
 * User control that shows a name label alongside either two buttons or an image panel, one hidden
 * whenever the other is shown. It re-raises the buttons' clicks as its own LeftButtonClick and
 * RightButtonClick events. Most appearance properties are write-only setters that forward straight
 * to the inner controls. The constructor records the buttons' starting images for the Reset
 * methods to restore. CleanUp detaches the inner click handlers that the constructor attached.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraviDor.UI.Controls.Properties;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views.Import.AssignMedia
{
    public partial class TextAndTwoButtonsControl : UserControl
    {
        /// <summary>
        /// Captured in the constructor from the images the designer assigned, so the Reset methods
        /// can undo any later image change.
        /// </summary>
        private readonly Image _originalLeftButtonImage;
        private readonly Image _originalRightButtonImage;

        #region Outer visual elements

        public string LeftButtonText
        {
            set { leftButton.Text = value; }
        }

        public string RightButtonText
        {
            set { rightButton.Text = value; }
        }

        public Image LeftButtonImage
        {
            set { leftButton.Image = value; }
        }

        public Image RightButtonImage
        {
            set { rightButton.Image = value; }
        }

        public Image ImagePanelImage
        {
            set { imageLabel.Image = value; }
        }

        public string ImagePanelText
        {
            set
            {
                imageLabel.Text = value;
                if (!String.IsNullOrEmpty(value))
                {
                    // Only non-empty text shifts the label, to 45 pixels left of the panel's
                    // centre; a 288-pixel panel puts it at x = 99. Null or empty text keeps the
                    // current position.
                    imageLabel.Location = new Point((imagePanel.Width/2) - 45, imageLabel.Location.Y);
                }
            }
        }

        public string DisplayName
        {
            get { return nameLabel.Text; }
            set { nameLabel.Text = value; }
        }

        public void ResetLeftButtonImage()
        {
            LeftButtonImage = _originalLeftButtonImage;
        }

        public void ResetRightButtonImage()
        {
            RightButtonImage = _originalRightButtonImage;
        }

        public bool ImagePanelVisible
        {
            set
            {
                // The panels are always toggled oppositely, so true hides the buttons and false
                // hides the image.
                buttonsPanel.Visible = !value;
                imagePanel.Visible = value;
            }
        }

        #endregion

        #region Constructors

        public TextAndTwoButtonsControl()
        {
            InitializeComponent();
            SetUpVisualElements();
            Padding = new Padding(2);
            // Every instance starts in button mode with the image panel hidden.
            ImagePanelVisible = false;
            // Read after SetUpVisualElements, which changes only the texts, so these are the
            // designer images.
            _originalLeftButtonImage = leftButton.Image;
            _originalRightButtonImage = rightButton.Image;
            leftButton.Click += LeftButtonOnClick;
            rightButton.Click += RightButtonOnClick;
        }

        private void SetUpVisualElements()
        {
            rightButton.Text = WizardMessages.BpViewsImportAssignMediaTextAndTwoButtonsControl_RightButtonText;
            leftButton.Text = WizardMessages.BpViewsImportAssignMediaTextAndTwoButtonsControl_LeftButtonText;
        }

        public TextAndTwoButtonsControl(object tag)
            : this()
        {
            Tag = tag;
        }

        public TextAndTwoButtonsControl(object tag, string displayName)
            : this(tag)
        {
            DisplayName = displayName;
        }

        public TextAndTwoButtonsControl(string name)
            : this()
        {
            DisplayName = name;
            // The single name serves as both the displayed text and the Tag.
            Tag = name;
        }

        #endregion

        #region Events

        [Browsable(true)]
        [Category("Action")]
        public event EventHandler LeftButtonClick;

        public void OnLeftButtonClick(EventArgs e)
        {
            // Raises the event only when a handler is attached; with none the click has no effect.
            if (LeftButtonClick != null)
            {
                LeftButtonClick(this, e);
            }
        }

        [Browsable(true)]
        [Category("Action")]
        public event EventHandler RightButtonClick;

        public void OnRightButtonClick(EventArgs e)
        {
            if (RightButtonClick != null)
            {
                RightButtonClick(this, e);
            }
        }

        /// <summary>
        /// Both inner handlers pass the original EventArgs on but raise the event with this control
        /// as sender.
        /// </summary>
        private void RightButtonOnClick(object sender, EventArgs e)
        {
            OnRightButtonClick(e);
        }

        private void LeftButtonOnClick(object sender, EventArgs e)
        {
            OnLeftButtonClick(e);
        }

        #endregion

        public void CleanUp()
        {
            // Only the inner button subscriptions are removed; handlers attached to this control's
            // own click events stay registered.
            leftButton.Click -= LeftButtonOnClick;
            rightButton.Click -= RightButtonOnClick;
        }
    }
}
