/*
 * Wizard callback for Dtap steps, exposing the DtapController and the object, chain, current
 * environment and next environment names.
 */
using BraviDor.UI.Data.Dtap;

namespace BraviDor.UI.Controls.AMWizards.DtapWizControllers
{
    public interface IDtapWizardCallBackHandler : IWizardCallBackHandler
    {
        DtapController DtapController { get; }
        string ObjectName { get; }
        string CurrentEnvironmentName { get; }
        string NextEnvironmentName { get; }
        string DtapChainName { get; }
    }
}
