namespace BraviDor.UI.Controls.SettingValueControls
{
	using Telerik.WinControls;
	using Telerik.WinControls.UI;
	using Telerik.WinControls.UI.Listview;
	using Telerik.WinControls.Data;
	using Telerik.WinControls.Themes;
	using Telerik.WinControls.Enumerations;
	using Telerik.WinControls.Layouts;
	using Telerik.WinControls.UI.Commands;
	using Telerik.WinControls.UI.Primitives;

    partial class ImportFileSettingValueControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

		[System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
	}
}
