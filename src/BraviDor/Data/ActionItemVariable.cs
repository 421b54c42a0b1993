using System;
using System.Runtime.Serialization;

namespace BraviDor.Data
{
    /// <summary>
    /// A parameter of an action item; it is stored with the item, not with the package's
    /// settings.
    /// </summary>
    [Serializable]
    public class ActionItemVariable : Variable
    {
        public ActionItemVariable()
        {
        }

        public ActionItemVariable(Guid parentId)
            : base(parentId)
        {
        }

        protected ActionItemVariable(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
