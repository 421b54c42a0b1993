using System;

namespace BraviDor.Annotations
{
    /// <summary>
    /// Marks a member, parameter or return value that may be null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property |
                    AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event |
                    AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.GenericParameter)]
    public sealed class CanBeNullAttribute : Attribute
    {
    }
}
