/*
 * A user control that lays a "Loading..." caption panel over a contents panel, both filling the
 * control, and lets callers show or hide that caption and change its text.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls{
[System.ComponentModel.Designer(typeof(AMControlDesigner))]
public partial class LoadingPanel : UserControl
{
	#region Properties
	/// <summary>
	/// Content serialization lets the designer save whatever is placed inside the contents panel
	/// along with this control.
	/// </summary>
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	public RadPanel ContentsPanel {
		get { return this.panelContents; }
	}
	public bool IsLoadingPanelVisible {
		get { return this.panelLoading.Visible; }
		// Showing raises the loading panel above the contents panel and hiding sends it behind.
		// DoEvents then handles pending messages so the change is drawn before the caller goes on.
		set {
			try {
				this.panelLoading.Visible = value;
				if (value){
					this.panelLoading.BringToFront();
					this.panelLoading.BringToFront(); 
				}
				else{
					this.panelLoading.SendToBack(); }
				System.Windows.Forms.Application.DoEvents();
			}
			catch (System.Exception){
			}
		}
	}
	public string LoadingText { 
		get { return this.panelLoading.Text; }
		set { this.panelLoading.Text = value; }
	}
	#endregion
	#region Constructors
	// MY CONSTRUCTORS
	public LoadingPanel()
	{
		//This call is required by the Windows Form Designer.
		InitializeComponent();
	}
	#endregion
}
}
