using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace BraviDor.Data
{
    /// <summary>
    /// One step of an action set, made from an <see cref="ActionItemTemplate"/>; its parameters
    /// are <see cref="Variables"/>. <see cref="IsOriginal"/> marks a copy kept to undo edits.
    /// </summary>
    [Serializable]
    public class ActionItem : IAction, ICloneable
    {
        public Guid Id { get; set; }

        public string Name { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;

        public Guid ActionSetId { get; set; }

        public bool Enabled { get; set; }

        public bool IsOriginal { get; set; }

        public int OrderNumber { get; set; }

        public ActionItemTemplate ActionItemTemplate { get; set; }

        public List<Variable> Variables { get; set; } = new List<Variable>();

        /// <summary>
        /// A deep copy with the same id.
        /// </summary>
        public ActionItem Clone()
        {
            return Clone(false);
        }

        /// <summary>
        /// A deep copy (the template is shared); with <paramref name="newId"/> it gets a new id.
        /// </summary>
        public ActionItem Clone(bool newId)
        {
            var copy = (ActionItem)MemberwiseClone();
            if (newId)
            {
                copy.Id = Guid.NewGuid();
            }

            copy.Variables = Variables.Select(variable => (Variable)variable.Clone()).ToList();
            return copy;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Takes all values of another item (a copy kept to undo edits); this item stays the live
        /// one, so <see cref="IsOriginal"/> is kept.
        /// </summary>
        public void Set(ActionItem other)
        {
            Name = other.Name;
            Description = other.Description;
            ActionSetId = other.ActionSetId;
            Enabled = other.Enabled;
            OrderNumber = other.OrderNumber;
            if (ActionItemTemplate == null || other.ActionItemTemplate == null || ActionItemTemplate.Id != other.ActionItemTemplate.Id)
            {
                ActionItemTemplate = other.ActionItemTemplate;
            }

            Variables = other.Variables.Select(variable => (Variable)variable.Clone()).ToList();
        }

        /// <summary>
        /// The icon of the item's template, or null when it has none.
        /// </summary>
        public Image GetIcon()
        {
            return ActionItemTemplate?.GetIcon();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
