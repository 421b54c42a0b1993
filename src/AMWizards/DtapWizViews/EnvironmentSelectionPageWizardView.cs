/*
 * A wizard page that lets the user choose one environment from a supplied list. LoadData binds the
 * list to a drop-down and selects its first entry. Each change of selection stores the chosen
 * Environment in SelectedEnvironment and calls CallBack.
 */
using BraviDor.Data;
using System.Collections.Generic;
using System.Drawing;
using BraviDor.UI.Controls.AMWizards.DtapWizControllers;
using Environment = BraviDor.Data.Environment;

namespace BraviDor.UI.Controls.AMWizards.DtapWizViews
{
	public class EnvironmentSelectionPageWizardView : BaseDtapWizardPage
	{
    /// <summary>
    /// This stays null when the page is created through the parameterless constructor.
    /// </summary>
    private readonly List<Environment> _environments;
    private System.ComponentModel.IContainer components;
    private Telerik.WinControls.UI.RadLabel labelSelectEnvironment;
    private Telerik.WinControls.UI.RadDropDownList dropDownListEnvironments;

		public Environment SelectedEnvironment { get; private set; }

		public EnvironmentSelectionPageWizardView()
		{
		  InitializeComponent();
		  SetUpVisualElements();
		}

	  /// <summary>
	  /// LoadData later replaces this label text with a formatted message.
	  /// </summary>
	  private void SetUpVisualElements()
	  {
	    labelSelectEnvironment.Text = WizardMessages.DtapViewsEnvironmentSelection_LabelSelectEnvironmentText;
	  }

	  public EnvironmentSelectionPageWizardView(List<Environment> environments, IDtapWizardCallBackHandler callBackHandler) :this()
		{
		  _environments = environments;
		  CallBackHandler = callBackHandler;
		}

		/// <summary>
		/// Selecting index 0 here gives the page a default choice as soon as its data is loaded.
		/// </summary>
		public sealed override void LoadData()
		{
		  PageDescription = string.Format(Properties.Messages.EnvironmentSelectionPageWizardView_SelectEnvironment_Description, CallBackHandler.DtapChainName);
      labelSelectEnvironment.Text = string.Format(Properties.Messages.EnvironmentSelectionPageWizardView_LabelSelectEnvironment_Text, CallBackHandler.DtapChainName, CallBackHandler.ObjectName);
      dropDownListEnvironments.DataSource = _environments;
      dropDownListEnvironments.SelectedIndex = 0;
		}

    /// <summary>
    /// The "as" cast gives null when the selected value is not an Environment, and CallBack still
    /// runs in that case.
    /// </summary>
    private void dropDownListEnvironments_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
    {
      SelectedEnvironment = dropDownListEnvironments.SelectedValue as Environment;
      CallBack();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      labelSelectEnvironment = new Telerik.WinControls.UI.RadLabel();
      dropDownListEnvironments = new Telerik.WinControls.UI.RadDropDownList();
      ((System.ComponentModel.ISupportInitialize)labelSelectEnvironment).BeginInit();
      ((System.ComponentModel.ISupportInitialize)dropDownListEnvironments).BeginInit();
      SuspendLayout();
      // 
      // labelSelectEnvironment
      // 
      labelSelectEnvironment.Location = new Point(3, 3);
      labelSelectEnvironment.Name = "labelSelectEnvironment";
      labelSelectEnvironment.Size = new Size(148, 18);
      labelSelectEnvironment.TabIndex = 0;
      labelSelectEnvironment.Text = "Please select environment....:";
      // 
      // dropDownListEnvironments
      // 
      dropDownListEnvironments.AllowShowFocusCues = false;
      dropDownListEnvironments.AutoCompleteDisplayMember = null;
      dropDownListEnvironments.AutoCompleteValueMember = null;
      dropDownListEnvironments.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
      dropDownListEnvironments.Location = new Point(3, 27);
      dropDownListEnvironments.Name = "dropDownListEnvironments";
      dropDownListEnvironments.Size = new Size(414, 20);
      dropDownListEnvironments.TabIndex = 1;
      dropDownListEnvironments.SelectedIndexChanged += dropDownListEnvironments_SelectedIndexChanged;
      // 
      // EnvironmentSelectionPageWizardView
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      Controls.Add(dropDownListEnvironments);
      Controls.Add(labelSelectEnvironment);
      Name = "EnvironmentSelectionPageWizardView";
      Size = new Size(1247, 699);
      ((System.ComponentModel.ISupportInitialize)labelSelectEnvironment).EndInit();
      ((System.ComponentModel.ISupportInitialize)dropDownListEnvironments).EndInit();
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
