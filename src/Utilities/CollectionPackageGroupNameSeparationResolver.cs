/*
 * Builds a variable's display group name from the default resolver's name, adding " - Package" or
 * " - Collection" when exactly one of those two override scopes appears in the variable's override
 * rules.
 */
using System;
using System.Linq;
using BraviDor.Data;
using BraviDor.Data.WellKnown;

namespace BraviDor.UI.Controls.Utilities
{
    public class CollectionPackageGroupNameSeparationResolver : IVariableDisplayGroupResolver
    {
        private readonly IVariableDisplayGroupResolver _defaultResolver;

        private CollectionPackageGroupNameSeparationResolver()
        {
        }

        public CollectionPackageGroupNameSeparationResolver(string defaultVariableGroupName)
        {
            _defaultResolver = new DefaultVariableDisplayGroupResolver(defaultVariableGroupName);
        }

        public string ResolveVariableDisplayGroup(IVariable currentVariable)
        {
            var result = _defaultResolver.ResolveVariableDisplayGroup(currentVariable);

            // The cast requires the variable to be a Variable; any other IVariable throws
            // InvalidCastException here.
            var variableOverride = ((Variable) currentVariable).OverrideRules;
            bool collectionOverride = variableOverride.Contains(Scope.CollectionOverriden);
            bool packageOverride = variableOverride.Contains(Scope.PackageOverriden);

            // A suffix is added only when exactly one flag is set; with both or neither, the
            // default name stays as it is. Example: group "General" with only PackageOverriden
            // gives "General - Package".
            if (!collectionOverride || !packageOverride)
            {
                result += packageOverride ? " - Package" : collectionOverride ? " - Collection" : "";
            }

            return result;
        }
    }
}
