/*
 * Contract that maps a variable to the name of its display group.
 */
using BraviDor.Data;

namespace BraviDor.UI.Controls.Utilities
{
    public interface IVariableDisplayGroupResolver
    {
        string ResolveVariableDisplayGroup(IVariable currentVariable);
    }
}
