namespace BraviDor.UI.Controls
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using Telerik.WinControls;
    using Telerik.WinControls.UI;

    partial class PluginPackageSettingsView
    {
        #region Private state

        private IContainer components;

        /// <summary>
        /// A RadPanel that houses other RadPanels
        /// </summary>
        private RadPanel panelContainer;

        /// <summary>
        /// A RadPanel for content located in the panelContainer
        /// </summary>
        private RadPanel panelHeader;

        private RadCheckBox checkBoxUnconfigured;

        /// <summary>
        /// A RadPanel that has AutoScroll set to true
        /// </summary>
        private RadPanel panelContent;

        private ToolTip toolTip1;

        #endregion

        #region Protected methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Private methods

        private void InitializeComponent()
        {
            this.components = new Container();
            this.panelContainer = new RadPanel();
            this.panelContent = new RadPanel();
            this.panelHeader = new RadPanel();
            this.checkBoxUnconfigured = new RadCheckBox();
            this.toolTip1 = new ToolTip(this.components);

            ((System.ComponentModel.ISupportInitialize)(this.panelContainer)).BeginInit();
            this.panelContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelHeader)).BeginInit();
            this.panelHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxUnconfigured)).BeginInit();
            this.SuspendLayout();

            // 
            // panelContainer
            // 
            this.panelContainer.Controls.Add(this.panelContent);
            this.panelContainer.Controls.Add(this.panelHeader);
            this.panelContainer.Dock = DockStyle.Fill;
            this.panelContainer.Location = new System.Drawing.Point(0, 0);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Padding = new Padding(1);

            this.panelContainer.RootElement.Padding = new Padding(1);

            this.panelContainer.Size = new System.Drawing.Size(662, 489);
            this.panelContainer.TabIndex = 0;

            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelContainer.GetChildAt(0).GetChildAt(1))).Width = 0F;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelContainer.GetChildAt(0).GetChildAt(1))).LeftWidth = 0F;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelContainer.GetChildAt(0).GetChildAt(1))).TopWidth = 0F;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelContainer.GetChildAt(0).GetChildAt(1)))
                .RightWidth = 0F;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelContainer.GetChildAt(0).GetChildAt(1)))
                .BottomWidth = 0F;

            // 
            // panelContent
            // 
            this.panelContent.AutoScroll = true;
            this.panelContent.Dock = DockStyle.Fill;
            this.panelContent.Location = new System.Drawing.Point(1, 44);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(660, 444);
            this.panelContent.TabIndex = 5;
            (this.panelContent.GetChildAt(0).GetChildAt(1)).Visibility = ElementVisibility.Collapsed;

            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.checkBoxUnconfigured);
            this.panelHeader.Dock = DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(1, 1);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(660, 43);
            this.panelHeader.TabIndex = 4;
            (this.panelHeader.GetChildAt(0).GetChildAt(1)).Visibility = ElementVisibility.Collapsed;

            // 
            // checkBoxUnconfigured
            // 
            this.checkBoxUnconfigured.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.checkBoxUnconfigured.Location = new System.Drawing.Point(6, 11);
            this.checkBoxUnconfigured.Name = "checkBoxUnconfigured";
            this.checkBoxUnconfigured.Size = new System.Drawing.Size(138, 19);
            this.checkBoxUnconfigured.TabIndex = 2;
            this.checkBoxUnconfigured.Text = "Show default settings";

            this.checkBoxUnconfigured.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            this.checkBoxUnconfigured.ToggleStateChanged += this.CheckBoxUnconfiguredToggleStateChanged;

            // 
            // PluginPackageSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelContainer);
            this.Name = "PluginPackageSettingsView";
            this.Size = new System.Drawing.Size(662, 489);
            ((System.ComponentModel.ISupportInitialize)(this.panelContainer)).EndInit();
            this.panelContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelHeader)).EndInit();
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxUnconfigured)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
