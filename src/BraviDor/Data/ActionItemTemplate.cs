using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BraviDor.Data.Utilities;

namespace BraviDor.Data
{
    /// <summary>
    /// A kind of action item the environment offers: its name, the plugins that can run it (all
    /// when the list is empty), its parameters, and the template file (an icon.png beside it is
    /// the items' icon).
    /// </summary>
    [Serializable]
    public class ActionItemTemplate
    {
        public string TemplatePath { get; set; }

        public Guid Id { get; set; }

        public string Name { get; set; } = string.Empty;

        public List<Guid> UsablePlugins { get; set; } = new List<Guid>();

        /// <summary>
        /// The parameters every item of this kind has, with their default values.
        /// </summary>
        internal List<Variable> Variables { get; set; } = new List<Variable>();

        /// <summary>
        /// A new enabled item of this kind whose parameters are copies of the template's, owned by
        /// the given package (or plugin).
        /// </summary>
        public ActionItem CreateInstance(Guid parentId)
        {
            return new ActionItem
            {
                Id = Guid.NewGuid(),
                Name = Name,
                Enabled = true,
                ActionItemTemplate = this,
                Variables = Variables.Select(variable =>
                {
                    var parameter = new ActionItemVariable(parentId);
                    CopyDefinition(variable, parameter);
                    return (Variable)parameter;
                }).ToList()
            };
        }

        /// <summary>
        /// The icon.png beside the template file, or null when there is none.
        /// </summary>
        internal Image GetIcon()
        {
            var folder = string.IsNullOrEmpty(TemplatePath) ? null : System.IO.Path.GetDirectoryName(TemplatePath);
            return string.IsNullOrEmpty(folder) ? null : ImageFiles.Load(System.IO.Path.Combine(folder, Component.IconFileName));
        }

        public override string ToString()
        {
            return Name;
        }

        private static void CopyDefinition(Variable source, Variable target)
        {
            var copy = (Variable)source.Clone();
            target.Id = copy.Id;
            target.Name = copy.Name;
            target.FriendlyName = copy.FriendlyName;
            target.Description = copy.Description;
            target.Type = copy.Type;
            target.Value = copy.Value;
            target.VariableDisplayGroup = copy.VariableDisplayGroup;
            target.DisplayOrderNumber = copy.DisplayOrderNumber;
            target.ConfigurationCategory = copy.ConfigurationCategory;
            target.VariableFilters = copy.VariableFilters;
            target.OverrideRules = copy.OverrideRules;
            target.VariableScope = VariableScope.Private;
        }
    }
}
