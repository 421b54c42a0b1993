/*
 * Wizard callback that also carries the blueprint, an error message, an error-page display and a
 * close-confirmation flag.
 */
using BraviDor.UI.Data.Blueprints;

namespace BraviDor.UI.Controls.AMWizards.Blueprint.Controllers
{
    public interface IBlueprintCallbackHandler : IWizardCallBackHandler
    {
        AMBlueprint Blueprint { get; set; }
        string ErrorMessage { get; set; }
        void ShowErrorPage(string text);
        bool ShowConfirmationOnClose { get; set; }
    }
}
