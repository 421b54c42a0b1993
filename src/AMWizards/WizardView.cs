/*
 * Provides a Telerik RadForm wizard window that only shows state and passes user actions on.
 * Clicking Cancel, Finish, Next or Previous, or closing the form, calls the matching method on the
 * IWizardController passed to the constructor. The controller drives the window back through
 * write-only properties that set texts, visibility and enabled state, and it adds step pages
 * through WizardPageControlCollection. The handlers dereference _wizardController, so a usable
 * view needs the constructor that takes the controller. The loading overlays call
 * Application.DoEvents so their visibility changes paint before the caller's long work continues.
 */
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.AMWizards
{
    public class WizardView : RadForm, IWizardView
    {
        /// <summary>
        /// Assigned only by the controller overload of the constructor; the parameterless path
        /// leaves it null, and every action handler calls into it.
        /// </summary>
        private readonly IWizardController _wizardController;
        private System.ComponentModel.IContainer components = null;
        private RadButton buttonCancel;
        private RadButton buttonNext;
        private RadButton buttonPrevious;
        private RadButton buttonFinish;
        private RadListView listViewSteps;
        private RadLabel labelTitle;
        private System.Windows.Forms.PictureBox pictureBoxWhiteIcon;
        private System.Windows.Forms.Panel panelTopBlue;
        private System.Windows.Forms.Panel panelBottomBlue;
        private System.Windows.Forms.Panel panelMiddleWhite;
        private System.Windows.Forms.PictureBox picBoxTopDecor;
        private System.Windows.Forms.PictureBox picBoxBottomDecor;
        private System.Windows.Forms.PictureBox picBoxLoading;
        private RadLabel labelLoadingInfo;
        private System.Windows.Forms.SplitContainer splitContainerMain;
        private System.Windows.Forms.Panel contentsPanel;
        private System.Windows.Forms.Panel panelHide;
        private System.Windows.Forms.Panel panelLoading;
        private RadLabel labelLoading;

        /// <summary>
        /// Hands out contentsPanel's live child collection, so the controller adds and removes step
        /// pages directly in the fill area to the right of the step list.
        /// </summary>
        public System.Windows.Forms.Control.ControlCollection WizardPageControlCollection
        {
            get { return contentsPanel.Controls; }
        }

        public RadListView WizardListView
        {
            get { return listViewSteps; }
        }

        public string LoadingLabelText
        {
            set { labelLoadingInfo.Text = value; }
        }

        public string TitleLabelText
        {
            set { labelTitle.Text = value; }
        }
        private RadLabel descriptionLabel;

        public string DescriptionText
        {
            set { descriptionLabel.Text = value; }
        }

        public WizardView()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the resource texts replace the designer's literal
            // defaults such as "Next >" and "Loading...".
            SetUpVisualElements();
        }

        private void SetUpVisualElements()
        {
            buttonCancel.Text = WizardMessages.Wizard_ButtonCancelText;
            buttonNext.Text = WizardMessages.Wizard_ButtonNextText;
            buttonPrevious.Text = WizardMessages.Wizard_ButtonPreviousText;
            buttonFinish.Text = WizardMessages.Wizard_ButtonFinishText;
            labelTitle.Text = WizardMessages.Wizard_LabelTitleText;
            labelLoadingInfo.Text = WizardMessages.Wizard_LabelLoadingInfoText;
            labelLoading.Text = Properties.Messages.LabelLoadingText;
            this.Text = WizardMessages.Wizard_WizardView;
            this.Icon = Properties.Resources.WizardIcon;
        }

        public WizardView(IWizardController wizardController)
            : this()
        {
            // Clears any controls already in the contents area so that only pages added through
            // WizardPageControlCollection appear.
            this.contentsPanel.Controls.Clear();
            this._wizardController = wizardController;
            // Hooking Closing lets the controller veto a close by setting Cancel on the event
            // arguments.
            this.Closing += OnClosing;
            // Shows the description pane at start; Finish stays disabled until the controller
            // enables it.
            BottomDescriptionVisible = true;
            buttonFinish.Enabled = false;
            this.DoubleBuffered = true;
            // panelLoading fills the same area as contentsPanel and was added before it, so it
            // sits in front. It must start hidden or it covers the pages.
            panelLoading.Visible = false;
        }

        public void EnableNavigation(bool enable)
        {
            this.buttonPrevious.Enabled = enable;
            this.buttonNext.Enabled = enable;
        }

        /// <summary>
        /// Write-only; true swaps the bottom decor image for the spinner and loading text, false
        /// does the reverse.
        /// </summary>
        public bool IsLoading
        {
            set
            {
                picBoxBottomDecor.Visible = !value;
                picBoxLoading.Visible = value;
                labelLoadingInfo.Visible = value;
            }
        }

        public bool IsLoadingLabelVisible
        {
            get { return panelLoading.Visible; }
            set
            {
                // SuspendLayout calls nest, so each true should be matched by exactly one later
                // false or contentsPanel's layout stays suspended.
                panelLoading.Visible = value;
                if (value)
                    contentsPanel.SuspendLayout();
                else
                    contentsPanel.ResumeLayout();
                // Pumps queued window messages so the overlay paints now, even though the caller
                // keeps the UI thread busy; queued clicks can also run re-entrantly here.
                System.Windows.Forms.Application.DoEvents();
            }
        }

        public bool BottomDescriptionVisible
        {
            set
            {
                // False collapses Panel2, which hides descriptionLabel and gives its height to the
                // step list and pages.
                this.splitContainerMain.Panel2Collapsed = !value;
            }
        }

        public bool ShowPreviousButton
        {
            set { this.buttonPrevious.Visible = value; }
        }
        public bool ShowFinishButton
        {
            set { this.buttonFinish.Visible = value; }
        }
        public bool ShowNextButton
        {
            set { this.buttonNext.Visible = value; }
        }
        public bool ShowCancelButton
        {
            set { this.buttonCancel.Visible = value; }
        }
        public bool PreviousButtonEnabled
        {
            set { this.buttonPrevious.Enabled = value; }
        }
        public bool NextButtoEnabled
        {
            set { this.buttonNext.Enabled = value; }
        }
        public bool FinishButtonEnabled
        {
            set { this.buttonFinish.Enabled = value; }
        }

        /// <summary>
        /// Toggles the same overlay as IsLoadingLabelVisible, but leaves contentsPanel's layout
        /// untouched.
        /// </summary>
        public bool LoadingPanelVisible
        {
            get { return panelLoading.Visible; }
            set
            {
                panelLoading.Visible = value;
                System.Windows.Forms.Application.DoEvents();
            }
        }

        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            _wizardController.OnClosing(e);
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            _wizardController.OnCancel();
        }

        private void buttonFinish_Click(object sender, System.EventArgs e)
        {
            _wizardController.OnFinish();
        }

        private void buttonNext_Click(object sender, System.EventArgs e)
        {
            try
            {
                _wizardController.OnMoveNext();
            }
            finally
            {

                // Running in finally hides the overlay even when OnMoveNext throws, so a failed
                // step change never leaves the pages covered.
                LoadingPanelVisible = false;
            }
        }

        private void buttonPrevious_Click(object sender, System.EventArgs e)
        {
            _wizardController.OnMoveBack();
        }

        private void listViewSteps_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Arrow keys return early; only other keys are forwarded to the form's own OnKeyDown.
            if (e.KeyData == System.Windows.Forms.Keys.Left || e.KeyData == System.Windows.Forms.Keys.Right || e.KeyData == System.Windows.Forms.Keys.Up || e.KeyData == System.Windows.Forms.Keys.Down)
            {
                return;
            }
            base.OnKeyDown(e);
        }

        public string CancelButtonText
        {
            set { this.buttonCancel.Text = value; }
        }

        public string FinishButtonText
        {
            set { this.buttonFinish.Text = value; }
        }

        public bool CancelButtonEnabled
        {
            set { this.buttonCancel.Enabled = value; }
        }

        protected override void Dispose(bool disposing)
        {
            // components exists only when the designer created container-owned components, so the
            // null check is required.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.WinControls.UI.ListViewDataItem listViewDataItem1 = new Telerik.WinControls.UI.ListViewDataItem("Before You Start");
            Telerik.WinControls.UI.ListViewDataItem listViewDataItem2 = new Telerik.WinControls.UI.ListViewDataItem("Collections & layers");
            Telerik.WinControls.UI.ListViewDataItem listViewDataItem3 = new Telerik.WinControls.UI.ListViewDataItem("Package settings");
            Telerik.WinControls.UI.ListViewDataItem listViewDataItem4 = new Telerik.WinControls.UI.ListViewDataItem("Review");
            this.buttonCancel = new Telerik.WinControls.UI.RadButton();
            this.buttonNext = new Telerik.WinControls.UI.RadButton();
            this.buttonPrevious = new Telerik.WinControls.UI.RadButton();
            this.buttonFinish = new Telerik.WinControls.UI.RadButton();
            this.listViewSteps = new Telerik.WinControls.UI.RadListView();
            this.panelHide = new System.Windows.Forms.Panel();
            this.labelTitle = new Telerik.WinControls.UI.RadLabel();
            this.pictureBoxWhiteIcon = new System.Windows.Forms.PictureBox();
            this.panelTopBlue = new System.Windows.Forms.Panel();
            this.picBoxTopDecor = new System.Windows.Forms.PictureBox();
            this.panelBottomBlue = new System.Windows.Forms.Panel();
            this.picBoxLoading = new System.Windows.Forms.PictureBox();
            this.labelLoadingInfo = new Telerik.WinControls.UI.RadLabel();
            this.picBoxBottomDecor = new System.Windows.Forms.PictureBox();
            this.panelMiddleWhite = new System.Windows.Forms.Panel();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.panelLoading = new System.Windows.Forms.Panel();
            this.labelLoading = new Telerik.WinControls.UI.RadLabel();
            this.contentsPanel = new System.Windows.Forms.Panel();
            this.descriptionLabel = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonNext)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonPrevious)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonFinish)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listViewSteps)).BeginInit();
            this.listViewSteps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWhiteIcon)).BeginInit();
            this.panelTopBlue.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxTopDecor)).BeginInit();
            this.panelBottomBlue.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxLoading)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelLoadingInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxBottomDecor)).BeginInit();
            this.panelMiddleWhite.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).BeginInit();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.panelLoading.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelLoading)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(710, 14);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(110, 24);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNext.Location = new System.Drawing.Point(478, 14);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(110, 24);
            this.buttonNext.TabIndex = 1;
            this.buttonNext.Text = "Next >";
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonPrevious
            // 
            this.buttonPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPrevious.Location = new System.Drawing.Point(362, 14);
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.Size = new System.Drawing.Size(110, 24);
            this.buttonPrevious.TabIndex = 2;
            this.buttonPrevious.Text = "<Previous";
            this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
            // 
            // buttonFinish
            // 
            this.buttonFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFinish.Location = new System.Drawing.Point(594, 14);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Size = new System.Drawing.Size(110, 24);
            this.buttonFinish.TabIndex = 2;
            this.buttonFinish.Text = "Finish";
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            // 
            // listViewSteps
            // 
            this.listViewSteps.AllowColumnReorder = false;
            this.listViewSteps.AllowColumnResize = false;
            this.listViewSteps.AllowEdit = false;
            this.listViewSteps.AllowRemove = false;
            this.listViewSteps.AllowShowFocusCues = true;
            this.listViewSteps.Controls.Add(this.panelHide);
            this.listViewSteps.Dock = System.Windows.Forms.DockStyle.Left;
            this.listViewSteps.EnableGestures = false;
            this.listViewSteps.FullRowSelect = false;
            this.listViewSteps.HorizontalScrollState = Telerik.WinControls.UI.ScrollState.AlwaysHide;
            listViewDataItem1.Text = "Before You Start";
            listViewDataItem2.Text = "Collections & layers";
            listViewDataItem3.Text = "Package settings";
            listViewDataItem4.Text = "Review";
            this.listViewSteps.Items.AddRange(new Telerik.WinControls.UI.ListViewDataItem[] {
            listViewDataItem1,
            listViewDataItem2,
            listViewDataItem3,
            listViewDataItem4});
            this.listViewSteps.Location = new System.Drawing.Point(5, 5);
            this.listViewSteps.Name = "listViewSteps";
            this.listViewSteps.Padding = new System.Windows.Forms.Padding(5);
            this.listViewSteps.Size = new System.Drawing.Size(118, 300);
            this.listViewSteps.TabIndex = 3;
            this.listViewSteps.TabStop = false;
            this.listViewSteps.Text = "radListView1";
            this.listViewSteps.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewSteps_KeyDown);
            // 
            // panelHide
            // 
            this.panelHide.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panelHide.BackColor = System.Drawing.Color.Transparent;
            this.panelHide.Location = new System.Drawing.Point(0, 1);
            this.panelHide.Name = "panelHide";
            this.panelHide.Size = new System.Drawing.Size(118, 299);
            this.panelHide.TabIndex = 0;
            // 
            // labelTitle
            // 
            this.labelTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelTitle.Font = new System.Drawing.Font("Segoe UI", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelTitle.ForeColor = System.Drawing.Color.White;
            this.labelTitle.Location = new System.Drawing.Point(32, 11);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(211, 41);
            this.labelTitle.TabIndex = 5;
            this.labelTitle.Text = "Before You Start";
            this.labelTitle.UseMnemonic = false;
            // 
            // pictureBoxWhiteIcon
            // 
            this.pictureBoxWhiteIcon.Image = global::BraviDor.UI.Controls.Properties.Resources.amwizard_white;
            this.pictureBoxWhiteIcon.Location = new System.Drawing.Point(8, 20);
            this.pictureBoxWhiteIcon.Name = "pictureBoxWhiteIcon";
            this.pictureBoxWhiteIcon.Size = new System.Drawing.Size(27, 28);
            this.pictureBoxWhiteIcon.TabIndex = 8;
            this.pictureBoxWhiteIcon.TabStop = false;
            // 
            // panelTopBlue
            // 
            this.panelTopBlue.Controls.Add(this.picBoxTopDecor);
            this.panelTopBlue.Controls.Add(this.pictureBoxWhiteIcon);
            this.panelTopBlue.Controls.Add(this.labelTitle);
            this.panelTopBlue.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTopBlue.Location = new System.Drawing.Point(0, 0);
            this.panelTopBlue.Name = "panelTopBlue";
            this.panelTopBlue.Size = new System.Drawing.Size(832, 64);
            this.panelTopBlue.TabIndex = 12;
            // 
            // picBoxTopDecor
            // 
            this.picBoxTopDecor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picBoxTopDecor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picBoxTopDecor.Image = global::BraviDor.UI.Controls.Properties.Resources.wizard_img1;
            this.picBoxTopDecor.Location = new System.Drawing.Point(585, 0);
            this.picBoxTopDecor.Name = "picBoxTopDecor";
            this.picBoxTopDecor.Size = new System.Drawing.Size(249, 64);
            this.picBoxTopDecor.TabIndex = 9;
            this.picBoxTopDecor.TabStop = false;
            // 
            // panelBottomBlue
            // 
            this.panelBottomBlue.Controls.Add(this.picBoxLoading);
            this.panelBottomBlue.Controls.Add(this.labelLoadingInfo);
            this.panelBottomBlue.Controls.Add(this.picBoxBottomDecor);
            this.panelBottomBlue.Controls.Add(this.buttonCancel);
            this.panelBottomBlue.Controls.Add(this.buttonPrevious);
            this.panelBottomBlue.Controls.Add(this.buttonNext);
            this.panelBottomBlue.Controls.Add(this.buttonFinish);
            this.panelBottomBlue.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottomBlue.Location = new System.Drawing.Point(0, 423);
            this.panelBottomBlue.Name = "panelBottomBlue";
            this.panelBottomBlue.Size = new System.Drawing.Size(832, 47);
            this.panelBottomBlue.TabIndex = 13;
            // 
            // picBoxLoading
            // 
            this.picBoxLoading.Image = global::BraviDor.UI.Controls.Properties.Resources.wizard_loading;
            this.picBoxLoading.Location = new System.Drawing.Point(17, 8);
            this.picBoxLoading.Name = "picBoxLoading";
            this.picBoxLoading.Size = new System.Drawing.Size(40, 40);
            this.picBoxLoading.TabIndex = 5;
            this.picBoxLoading.TabStop = false;
            // 
            // labelLoadingInfo
            // 
            this.labelLoadingInfo.BackColor = System.Drawing.Color.Transparent;
            this.labelLoadingInfo.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelLoadingInfo.ForeColor = System.Drawing.Color.White;
            this.labelLoadingInfo.Location = new System.Drawing.Point(66, 16);
            this.labelLoadingInfo.Name = "labelLoadingInfo";
            this.labelLoadingInfo.Size = new System.Drawing.Size(206, 21);
            this.labelLoadingInfo.TabIndex = 4;
            this.labelLoadingInfo.Text = "Loading data from environments..";
            // 
            // picBoxBottomDecor
            // 
            this.picBoxBottomDecor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.picBoxBottomDecor.Image = global::BraviDor.UI.Controls.Properties.Resources.wizzard_img2;
            this.picBoxBottomDecor.Location = new System.Drawing.Point(-3, -1);
            this.picBoxBottomDecor.Name = "picBoxBottomDecor";
            this.picBoxBottomDecor.Size = new System.Drawing.Size(227, 50);
            this.picBoxBottomDecor.TabIndex = 3;
            this.picBoxBottomDecor.TabStop = false;
            this.picBoxBottomDecor.Visible = false;
            // 
            // panelMiddleWhite
            // 
            this.panelMiddleWhite.BackColor = System.Drawing.Color.White;
            this.panelMiddleWhite.Controls.Add(this.splitContainerMain);
            this.panelMiddleWhite.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMiddleWhite.Location = new System.Drawing.Point(0, 64);
            this.panelMiddleWhite.Name = "panelMiddleWhite";
            this.panelMiddleWhite.Size = new System.Drawing.Size(832, 359);
            this.panelMiddleWhite.TabIndex = 14;
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.Location = new System.Drawing.Point(0, 0);
            this.splitContainerMain.Name = "splitContainerMain";
            this.splitContainerMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.Controls.Add(this.panelLoading);
            this.splitContainerMain.Panel1.Controls.Add(this.contentsPanel);
            this.splitContainerMain.Panel1.Controls.Add(this.listViewSteps);
            this.splitContainerMain.Panel1.Padding = new System.Windows.Forms.Padding(5);
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add(this.descriptionLabel);
            this.splitContainerMain.Size = new System.Drawing.Size(832, 359);
            this.splitContainerMain.SplitterDistance = 310;
            this.splitContainerMain.TabIndex = 8;
            // 
            // panelLoading
            // 
            this.panelLoading.Controls.Add(this.labelLoading);
            this.panelLoading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLoading.Location = new System.Drawing.Point(123, 5);
            this.panelLoading.Name = "panelLoading";
            this.panelLoading.Size = new System.Drawing.Size(704, 300);
            this.panelLoading.TabIndex = 4;
            // 
            // labelLoading
            // 
            this.labelLoading.Location = new System.Drawing.Point(6, 3);
            this.labelLoading.Name = "labelLoading";
            this.labelLoading.Padding = new System.Windows.Forms.Padding(5);
            this.labelLoading.Size = new System.Drawing.Size(64, 28);
            this.labelLoading.TabIndex = 0;
            this.labelLoading.Text = "Loading...";
            // 
            // contentsPanel
            // 
            this.contentsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentsPanel.Location = new System.Drawing.Point(123, 5);
            this.contentsPanel.Name = "contentsPanel";
            this.contentsPanel.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.contentsPanel.Size = new System.Drawing.Size(704, 300);
            this.contentsPanel.TabIndex = 0;
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.AutoSize = false;
            this.descriptionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.descriptionLabel.Location = new System.Drawing.Point(0, 0);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.descriptionLabel.Size = new System.Drawing.Size(832, 45);
            this.descriptionLabel.TabIndex = 0;
            // 
            // WizardView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.ClientSize = new System.Drawing.Size(832, 470);
            this.Controls.Add(this.panelMiddleWhite);
            this.Controls.Add(this.panelBottomBlue);
            this.Controls.Add(this.panelTopBlue);
            this.MinimumSize = new System.Drawing.Size(780, 500);
            this.Name = "WizardView";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wizard";
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonNext)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonPrevious)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonFinish)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listViewSteps)).EndInit();
            this.listViewSteps.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.labelTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWhiteIcon)).EndInit();
            this.panelTopBlue.ResumeLayout(false);
            this.panelTopBlue.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxTopDecor)).EndInit();
            this.panelBottomBlue.ResumeLayout(false);
            this.panelBottomBlue.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxLoading)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelLoadingInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxBottomDecor)).EndInit();
            this.panelMiddleWhite.ResumeLayout(false);
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).EndInit();
            this.splitContainerMain.ResumeLayout(false);
            this.panelLoading.ResumeLayout(false);
            this.panelLoading.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelLoading)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// These explicit implementations forward to the form's own ShowDialog, Parent, Icon,
        /// StartPosition and Close, so code that holds only IWizardView can reach them.
        /// </summary>
        System.Windows.Forms.DialogResult IWizardView.ShowDialog()
        {
            return this.ShowDialog();
        }

        System.Windows.Forms.DialogResult IWizardView.ShowDialog(System.Windows.Forms.IWin32Window parent)
        {
            return this.ShowDialog(parent);
        }

        /// <summary>
        /// Reads and writes base.Parent directly, without any added logic.
        /// </summary>
        System.Windows.Forms.Control IWizardView.Parent
        {
            get
            {
                return base.Parent;
            }
            set
            {
                base.Parent = value;
            }
        }

        System.Drawing.Icon IWizardView.Icon
        {
            set { base.Icon = value; }
        }

        System.Windows.Forms.FormStartPosition IWizardView.StartPosition
        {
            set { base.StartPosition = value; }
        }

        void IWizardView.Close()
        {
            base.Close();
        }

    }

}
