using System;
using System.Collections.Generic;
using System.Linq;

namespace BraviDor.Data
{
    /// <summary>
    /// An ordered group of action items of a package, run by one plugin (<see cref="PluginId"/>).
    /// Sets nest through <see cref="ParentId"/> (Guid.Empty at the top) and run only where
    /// <see cref="FilterExpression"/> matches, when one is set.
    /// </summary>
    [Serializable]
    public class ActionSet : IAction, ICloneable
    {
        public Guid Id { get; set; }

        public string Name { get; set; } = string.Empty;

        public Guid ParentId { get; set; }

        public Guid PluginId { get; set; }

        public bool Enabled { get; set; }

        public string FilterExpression { get; set; } = string.Empty;

        public int OrderNumber { get; set; }

        public List<ActionItem> ActionItems { get; set; } = new List<ActionItem>();

        /// <summary>
        /// A deep copy with the same ids.
        /// </summary>
        public ActionSet Clone()
        {
            return Clone(false);
        }

        /// <summary>
        /// A deep copy; with <paramref name="newIds"/> the set and its items get new ids.
        /// </summary>
        public ActionSet Clone(bool newIds)
        {
            var copy = (ActionSet)MemberwiseClone();
            if (newIds)
            {
                copy.Id = Guid.NewGuid();
            }

            copy.ActionItems = ActionItems.Select(item =>
            {
                var itemCopy = item.Clone(newIds);
                itemCopy.ActionSetId = copy.Id;
                return itemCopy;
            }).ToList();
            return copy;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Takes the set's own values (not its items) from another set.
        /// </summary>
        public void Set(ActionSet other)
        {
            Name = other.Name;
            ParentId = other.ParentId;
            PluginId = other.PluginId;
            Enabled = other.Enabled;
            FilterExpression = other.FilterExpression;
            OrderNumber = other.OrderNumber;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
