/*
 * Contract for a source of Dtap variable changes: bind, expose the variable Value, and report the
 * exact overridden state.
 */
using BraviDor.Data;
using BraviDor.UI.Entities;

namespace BraviDor.UI.Controls.AMWizards.DtapWizControllers
{
    public interface IDtapChangeProvider
    {
        void DoBinding();
        IVariable Value { get; }
        CollectionOverridenVariableState ExactChanges();
    }
}
