/*
 * Resolves a variable's display group: the variable's own VariableDisplayGroup, or else the
 * default name given to the constructor.
 */
using BraviDor.Data;

namespace BraviDor.UI.Controls.Utilities
{
    public class DefaultVariableDisplayGroupResolver : IVariableDisplayGroupResolver
    {
        private readonly string _defaultVariableGroupName;

        /// <summary>
        /// Being private, this constructor means the class can only be built with a default group
        /// name.
        /// </summary>
        private DefaultVariableDisplayGroupResolver()
        {}

        public DefaultVariableDisplayGroupResolver(string defaultVariableGroupName)
        {
            _defaultVariableGroupName = defaultVariableGroupName;
        }

        public string ResolveVariableDisplayGroup(IVariable currentVariable)
        {
            // A null or empty group falls back, so an unset group resolves to the default name.
            if (!string.IsNullOrEmpty(currentVariable.VariableDisplayGroup))
                return currentVariable.VariableDisplayGroup;
            return _defaultVariableGroupName;
        }
    }
}
