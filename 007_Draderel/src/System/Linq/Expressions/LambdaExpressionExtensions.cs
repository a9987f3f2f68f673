/*
 * Gets the property a member-access lambda body refers to; a field gives null, and any other body
 * throws.
 */
using System.Linq.Expressions;
using System.Reflection;

namespace System.Linq.Expressions
{
	public static class LambdaExpressionExtensions
	{
		public static PropertyInfo ToPropertyInfo(this LambdaExpression expression)
		{
			return (((MemberExpression)expression.Body).Member as PropertyInfo);
		}
	}
}
