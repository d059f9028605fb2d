/*
 * Extension methods that inspect a LINQ query expression by walking its chain of method calls.
 * ExecuteOver replays the chain's Cast, Where, OrderBy, OrderByDescending and Select steps over a
 * new source, then runs any Count, First or FirstOrDefault found at its end. Every method finds
 * steps through FindMethodCall, so each step name is matched only at its outermost occurrence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace System.Linq {
    public static class Expression_ExternalMethods {

        /// <summary>
        /// OrderBy is tested first, so a chain holding both sort calls reports Ascending.
        /// </summary>
        public static SortOrder GetSortOrder(this Expression expression) {
            if (FindMethodCall(expression, "OrderBy") != null)
                return SortOrder.Ascending;
            else if (FindMethodCall(expression, "OrderByDescending") != null)
                return SortOrder.Descending;
            return SortOrder.Unspecified;
        }

        public static LambdaExpression GetSortByEnqueryMethod(this Expression expression) {
            var method1 = FindMethodCall(expression, "OrderBy");
            var method2 = FindMethodCall(expression, "OrderByDescending");
            // Arguments[1] of a Queryable sort call is the key selector quoted in a
            // UnaryExpression, and its Operand is the lambda itself.
            if (method1 != null)
                return ((method1.Arguments[1] as UnaryExpression).Operand as LambdaExpression);
            else if (method2 != null)
                return ((method2.Arguments[1] as UnaryExpression).Operand as LambdaExpression);
            return null;
        }

        /// <summary>
        /// "Расщепляет" expression по вызываемым методам и вызывает эти же методы (но последний - Select - не вызывает)
        /// на source объекте, являющемся результатом вызова первого метода на newSource.
        /// </summary>
        public static object ExecuteOver(this Expression expression, System.Collections.IEnumerable newSource) {
            return expression.ExecuteOver(newSource.AsQueryable());
        }

        /// <summary>
        /// "Расщепляет" expression по вызываемым методам и вызывает эти же методы (но последний - Select - не вызывает)
        /// на source объекте, являющемся результатом вызова первого метода на newSource.
        /// </summary>
        public static object ExecuteOver<T>(this Expression expression, IEnumerable<T> newSource) {
            // The cast to IQueryable sends the call to the non-generic overload below rather than
            // back into this one.
            return expression.ExecuteOver((IQueryable)newSource.AsQueryable());
        }

        /// <summary>
        /// "Расщепляет" expression по вызываемым методам и вызывает эти же методы (но последний - Select - не вызывает)
        /// на source объекте, являющемся результатом вызова первого метода на newSource.
        /// </summary>
        public static object ExecuteOver(this Expression expression, IQueryable newSource) {
            // Each lookup returns the outermost call of that name, so a chain with two Where calls
            // replays only the later one.
            var cast = expression.FindMethodCall("Cast");
            var where = expression.FindMethodCall("Where");
            var orderBy = expression.FindMethodCall("OrderBy");
            var orderByDesc = expression.FindMethodCall("OrderByDescending");
            var select = expression.FindMethodCall("Select");
            if (select != null) { // если selector последний в цепочке вызывается, то следует вернуть null, class.Default или пустой массив, так, как делает Query<T>()
                var selectorType = select.Method.ReturnType;
                if (selectorType.IsGenericImplementation(typeof(IQueryable<>))) {
                    var type = selectorType.GetGenericArguments()[0];
                    if (type.IsAnonimous()) {
                        // These placeholder results use newSource.ElementType, not the anonymous
                        // projected type.
                        if (expression.FindMethodCall("Count") != null)
                            return 0;
                        if (expression.FindMethodCall("First") != null || expression.FindMethodCall("FirstOrDefault") != null) {
                            if (newSource.ElementType.IsValueType)
                                return Activator.CreateInstance(newSource.ElementType);
                            return null;
                        }
                        return Array.CreateInstance(newSource.ElementType, 0);
                    }
                }
            }

            // Steps are rebuilt in a fixed order (Cast, Where, OrderBy, OrderByDescending, Select)
            // whatever their order in the original chain, and each reuses the original generic
            // MethodInfo and lambda argument over the new query's expression.
            var query = newSource;
            if (cast != null)
                query = query.Provider.CreateQuery(Expression.Call(cast.Method, query.Expression));
            if (where != null)
                query = query.Provider.CreateQuery(Expression.Call(where.Method, query.Expression, where.Arguments[1]));
            if (orderBy != null)
                query = query.Provider.CreateQuery(Expression.Call(orderBy.Method, query.Expression, orderBy.Arguments[1]));
            if (orderByDesc != null)
                query = query.Provider.CreateQuery(Expression.Call(orderByDesc.Method, query.Expression, orderByDesc.Arguments[1]));
            if (select != null)
                query = query.Provider.CreateQuery(Expression.Call(select.Method, query.Expression, select.Arguments[1]));

            var count = expression.FindMethodCall("Count");
            if (count != null) {
                // Count is called with the rebuilt query as its only argument and run at once
                // through the provider, giving a boxed int.
                return query.Provider.Execute(Expression.Call(count.Method, query.Expression));
            }

            var first = expression.FindMethodCall("First");
            if (first != null) {
                // First is swapped for the first member named FirstOrDefault on Queryable, closed
                // over First's element type, so an empty result yields the default instead of
                // throwing.
                var firstOrDefault = (typeof(Queryable).GetMember("FirstOrDefault")[0] as MethodInfo).MakeGenericMethod(first.Method.GetGenericArguments()[0]);
                return query.Provider.Execute(Expression.Call(firstOrDefault, query.Expression));
            }

            var firstOrDefault_ = expression.FindMethodCall("FirstOrDefault");
            if (firstOrDefault_ != null) {
                return query.Provider.Execute(Expression.Call(firstOrDefault_.Method, query.Expression));
            }

            // With no terminal operator, the rebuilt IQueryable itself is returned, still
            // unexecuted.
            return query;
        }

        public static MethodCallExpression FindMethodCall(this Expression expression, string methodName) {
            var call = expression as MethodCallExpression;
            // Follows each call's first argument, its source, down the chain; for
            // src.Where(p).OrderBy(k).Count(), a search for "Where" visits Count, OrderBy, then
            // Where, and it returns null once a non-call node such as the source constant is
            // reached.
            while (call != null && call.Method.Name != methodName)
                call = call.Arguments[0] as MethodCallExpression;
            return call;
        }
    }
}
