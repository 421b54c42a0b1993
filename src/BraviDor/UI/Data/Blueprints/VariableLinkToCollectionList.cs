using System.Collections.Generic;
using System.Linq;

namespace BraviDor.UI.Data.Blueprints
{
    /// <summary>
    /// The collection links of a blueprint; a setting has at most one.
    /// </summary>
    public class VariableLinkToCollectionList : List<VariableLinkToCollection>
    {
        public bool IsVariableLinkedToCollection(UiVariable variable)
        {
            return GetVariableToCollectionLink(variable) != null;
        }

        public VariableLinkToCollection GetVariableToCollectionLink(UiVariable variable)
        {
            return variable == null ? null : this.FirstOrDefault(link => ReferenceEquals(link.LinkedVariable, variable));
        }

        public void UnlinkVariableFromCollection(UiVariable variable)
        {
            RemoveAll(link => ReferenceEquals(link.LinkedVariable, variable));
        }

        /// <summary>
        /// Links the setting to a property of the collection, replacing any collection link it
        /// had.
        /// </summary>
        public void LinkVariableToCollection(UiVariable variable, UiCollection collection, UiComputer computer, CollectionLinkProperty property, string separator)
        {
            UnlinkVariableFromCollection(variable);
            Add(new VariableLinkToCollection
            {
                LinkedVariable = variable,
                Collection = collection,
                Computer = computer,
                Property = property,
                Separator = separator,
                Name = variable.DisplayName,
                Group = variable.Variable.VariableDisplayGroup,
                Description = variable.Variable.Description
            });
        }
    }
}
