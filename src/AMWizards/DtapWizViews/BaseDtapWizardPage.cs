/*
 * Wizard page base whose CallBack passes this page to CallBackHandler, which must be set first.
 */
using BraviDor.UI.Controls.AMWizards.DtapWizControllers;

namespace BraviDor.UI.Controls.AMWizards.DtapWizViews
{
    public class BaseDtapWizardPage : BaseWizardPage
	{
		protected IDtapWizardCallBackHandler CallBackHandler { get; set; }

		protected override void CallBack() {
			CallBackHandler.HandleCallback(this);
		}
	}
}
