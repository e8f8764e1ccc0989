/*
 * Finds the member an expression targets by unwrapping lambdas and conversions until it reaches a
 * member access or a method call. Any other node gives null.
 */
using System.Linq.Expressions;
using System.Reflection;

namespace RALVALOR.Core.Util
{
    public static class ExpressionExtensions
    {
        public static MemberInfo GetTargetMemberInfo(this Expression expression)
        {
            switch (expression.NodeType)
            {
                case ExpressionType.Convert:
                    // For x => (object)x.Name, the lambda body is a Convert whose operand is the
                    // Name member access, so Name's MemberInfo is returned.
                    return GetTargetMemberInfo(((UnaryExpression)expression).Operand);
                case ExpressionType.Lambda:
                    return GetTargetMemberInfo(((LambdaExpression)expression).Body);
                case ExpressionType.Call:
                    // Returns the called method itself, not a member that the call reads.
                    return ((MethodCallExpression)expression).Method;
                case ExpressionType.MemberAccess:
                    return ((MemberExpression)expression).Member;
                default:
                    return null;
            }
        }
    }
}
