using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BraviDor.Data.Types;
using BraviDor.Data.Utilities;

namespace BraviDor.Data
{
    /// <summary>
    /// What packages and plugins have in common: a folder of their own (<see cref="Path"/>),
    /// private settings and action sets, both read on demand by the manager
    /// (<see cref="DataManager.ReadPrivateVariables"/>, <see cref="DataManager.ReadActionItems"/>),
    /// and an optional icon.png in the folder.
    /// </summary>
    public abstract class Component : IAMObject, IIconContainer
    {
        internal const string IconFileName = "icon.png";

        protected Component(ComponentType componentType)
        {
            ComponentType = componentType;
        }

        public Guid Id { get; set; }

        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// The component's folder in the environment.
        /// </summary>
        public string Path { get; set; }

        public ComponentType ComponentType { get; set; }

        public List<ActionSet> ActionSets { get; set; } = new List<ActionSet>();

        public List<Variable> PrivateVariables { get; set; } = new List<Variable>();

        /// <summary>
        /// True once the private variables were read from the component's folder (or the
        /// component is new), so they may be written back.
        /// </summary>
        internal bool PrivateVariablesLoaded { get; set; }

        /// <summary>
        /// True once the action sets were read from the component's folder (or the component is
        /// new), so they may be written back.
        /// </summary>
        internal bool ActionSetsLoaded { get; set; }

        public ActionSet GetActionSet(Guid id)
        {
            return ActionSets.FirstOrDefault(set => set.Id == id);
        }

        /// <summary>
        /// The icon.png of the component's folder, or null when there is none.
        /// </summary>
        public Image GetIcon()
        {
            return string.IsNullOrEmpty(Path) ? null : ImageFiles.Load(System.IO.Path.Combine(Path, IconFileName));
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
