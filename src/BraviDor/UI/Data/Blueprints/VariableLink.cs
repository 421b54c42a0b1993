using System.Collections.Generic;

namespace BraviDor.UI.Data.Blueprints
{
    /// <summary>
    /// Settings of a blueprint that get their value from one source on import, shown together
    /// under the link's name, group and description.
    /// </summary>
    public abstract class VariableLink
    {
        protected VariableLink()
        {
            LinkedVariables = new List<UiVariable>();
        }

        public string Name { get; set; }

        public string Group { get; set; }

        public string Description { get; set; }

        public List<UiVariable> LinkedVariables { get; set; }
    }
}
