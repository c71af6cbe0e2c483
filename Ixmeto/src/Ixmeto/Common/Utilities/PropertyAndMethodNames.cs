using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Ixmeto.Common.Utilities
{
    /// <summary>
    /// This Helperclass represents a list of helpers, which solves the problem of searching property- and method names in the source code.
    /// Using RefactorRename will cause a compiler and runtime error at this place.
    /// By using the helper functions provided here to create a property- or methodnamesstring, RefactorRename will not cause any problems.
    /// </summary>
    public static class PropertyAndMethodNames
    {
        #region Public Methods

        /// <summary>
        /// GetMembersName
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="instance"></param>
        /// <param name="expressions">the list of members</param>
        /// <returns></returns>
        public static List<string> GetMembersName<T>(this T instance,
            params Expression<Func<T, object>>[] expressions)
        {
            // Names come back in the order of the expressions. Example: (x => x.A, x => x.B())
            // gives ["A", "B"].
            var names = new List<string>();
            foreach (var expression in expressions)
            {
                names.Add(GetMemberName(expression.Body));
            }

            return names;
        }

        /// <summary>
        /// GetMemberName
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="instance"></param>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static string GetMemberName<T>(this T instance, Expression<Func<T, object>> expression)
        {
            // instance is never read; it only lets the compiler infer T.
            return GetMemberName<T>(expression);
        }

        /// <summary>
        /// GetMemberName
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static string GetMemberName<T>(Expression<Func<T, object>> expression)
        {
            // The check throws ArgumentException, not ArgumentNullException.
            if (expression == null)
            {
                throw new ArgumentException("The expression cannot be null.");
            }

            return GetMemberName(expression.Body);
        }

        /// <summary>
        /// GetMemberName
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="instance"></param>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static string GetMemberName<T>(this T instance, Expression<Action<T>> expression)
        {
            return GetMemberName<T>(expression);
        }

        /// <summary>
        /// GetMemberName
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static string GetMemberName<T>(Expression<Action<T>> expression)
        {
            if (expression == null)
            {
                throw new ArgumentException("The expression cannot be null.");
            }

            return GetMemberName(expression.Body);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// GetMemberName
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        private static string GetMemberName(Expression expression)
        {
            if (expression == null)
            {
                throw new ArgumentException("The expression cannot be null.");
            }

            // For a chain such as x => x.A.B only the last member, "B", is returned.
            var memberExpression = expression as MemberExpression;
            if (memberExpression != null)
            {
                return memberExpression.Member.Name;
            }

            var methodCallExpression = expression as MethodCallExpression;
            if (methodCallExpression != null)
            {
                // Only the method name is returned; arguments are ignored, so x => x.Foo(1) gives
                // "Foo".
                return methodCallExpression.Method.Name;
            }

            var unaryExpression = expression as UnaryExpression;
            // A value-type member returned as object is wrapped in a Convert node, e.g. x =>
            // x.Count. That node is unwrapped here.
            if (unaryExpression != null)
            {
                return GetMemberName(unaryExpression);
            }

            // Constants, operators and other expression kinds are rejected.
            throw new ArgumentException("Invalid expression");
        }

        /// <summary>
        /// GetMemberName
        /// </summary>
        /// <param name="unaryExpression"></param>
        /// <returns></returns>
        private static string GetMemberName(UnaryExpression unaryExpression)
        {
            var methodExpression = unaryExpression.Operand as MethodCallExpression;
            if (methodExpression != null)
            {
                return methodExpression.Method.Name;
            }

            // An operand that is neither a call nor a member access throws InvalidCastException
            // here.
            return ((MemberExpression) unaryExpression.Operand).Member.Name;
        }

        #endregion
    }
}
