/*
 * Where a wizard page sits in the sequence: start, middle or end.
 */
namespace BraviDor.UI.Controls.AMWizards.AMWizardPageTracker
{
    public enum WizardPageLocation
    {
        Start,
        Middle,
        End
    }
}
