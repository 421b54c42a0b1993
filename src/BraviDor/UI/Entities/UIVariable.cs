using System;
using BraviDor.Data;
using BraviDor.UI.Data;

namespace BraviDor.UI.Entities
{
    /// <summary>
    /// Stores or removes a setting shown by an editor. An override (its entity is an
    /// <see cref="OverriddenVariable"/>) is stored with the collection, package or computer it
    /// belongs to; any other setting is stored as a global or private variable of its package or
    /// plugin.
    /// </summary>
    public class UIVariable
    {
        private readonly IVariable _variable;

        public UIVariable(IVariable variable)
        {
            _variable = variable ?? throw new ArgumentNullException(nameof(variable));
        }

        private static DataManager Manager => UIDataController.Controller.Manager;

        public void Save()
        {
            switch (_variable.Entity ?? _variable)
            {
                case OverriddenVariable overridden:
                    Manager.SaveOverride(overridden);
                    break;
                case Variable variable:
                    Manager.SaveVariable(variable);
                    break;
                default:
                    throw new InvalidOperationException($"The setting '{_variable.Name}' cannot be stored: it is neither a variable nor an override.");
            }
        }

        public void Delete()
        {
            switch (_variable.Entity ?? _variable)
            {
                case OverriddenVariable overridden:
                    Manager.DeleteOverride(overridden);
                    break;
                case Variable variable:
                    Manager.DeleteVariable(variable);
                    break;
                default:
                    throw new InvalidOperationException($"The setting '{_variable.Name}' cannot be removed: it is neither a variable nor an override.");
            }
        }
    }
}
