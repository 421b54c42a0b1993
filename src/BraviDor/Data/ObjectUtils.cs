using System;
using System.Linq.Expressions;

namespace BraviDor.Data
{
    /// <summary>
    /// Reflection helpers.
    /// </summary>
    public static class ObjectUtils
    {
        /// <summary>
        /// The name of the property the expression reads: <c>() =&gt; blueprint.Name</c> gives "Name".
        /// </summary>
        public static string GetPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            var body = propertyExpression.Body;
            if (body is UnaryExpression unary && unary.NodeType == ExpressionType.Convert)
            {
                body = unary.Operand;
            }

            if (body is MemberExpression member)
            {
                return member.Member.Name;
            }

            throw new ArgumentException("The expression does not read a property.", nameof(propertyExpression));
        }
    }
}
