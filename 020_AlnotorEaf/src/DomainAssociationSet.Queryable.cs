/*
 * Exposes the associations that point at one anchor object as a queryable collection of their
 * other ends, with Add, Remove, Contains and Clear to maintain those links. The generic class
 * keeps association objects whose referencingMember equals the anchor's Uid and projects
 * resultMember, turning Guid values into entity objects when TOtherEnd is an entity type. The
 * non-generic class builds the Where and Select expression trees both rely on. Every enumeration,
 * count and provider call rebuilds the query through Select(), so results reflect the current
 * object set rather than a snapshot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Alnotor.Eaf
{
    using Model;

    /// <summary>
    /// TAnchor supplies the Uid that associations must carry in referencingMember; TOtherEnd is the
    /// projected value of resultMember, either an entity or a plain value.
    /// </summary>
    public class DomainAssociationSet<TAnchor, TAssociation, TOtherEnd>: IQueryable<TOtherEnd>, IQueryProvider
        where TAnchor: DomainObjectWithUid
        where TAssociation: DomainObject
    {
        TAnchor anchor;
        /// <summary>
        /// Computed once per set; decides whether other ends are identified by their Uid or by
        /// their own value in Add and Remove.
        /// </summary>
        bool otherEndIsEntity;
        string referencingMember;
        string resultMember;

        internal DomainAssociationSet(TAnchor anchor, string referencingMember, string resultMember)
        {
            this.anchor = anchor;
            this.referencingMember = referencingMember;
            this.resultMember = resultMember;
            otherEndIsEntity = typeof(EntityObject).IsAssignableFrom(typeof(TOtherEnd));
        }

        public TAnchor Anchor { get { return anchor; } }

        public TAssociation Add(TOtherEnd otherEnd)
        {
            // First searches the associations already linked to the anchor, comparing each one's
            // resultMember value with otherEnd, so adding an existing link returns it instead of
            // creating a second one.
            var association = SelectAssociations().ToList().Cast<TAssociation>().Where(ass => object.Equals(Type_ExtesionMethods.GetPath(typeof(TAssociation), resultMember, ass), otherEnd)).FirstOrDefault();
            if (association == null)
                association = ServerData.GetFromGlobalCache(new ComposedKey(anchor.Uid, otherEndIsEntity ? (object)(otherEnd as EntityObject).SafeGetUid() : otherEnd)) as TAssociation;
            if (association == null)
                association = ServerData.ServerScope.GetFromPurgatory(new ComposedKey(anchor.Uid, otherEndIsEntity ? (object)(otherEnd as EntityObject).SafeGetUid() : otherEnd)) as TAssociation;
            if (association != null)
            {
                // Resurrect clears the delete mark so a removed link becomes live again; an
                // association of any other type is returned as found.
                if (association is DomainAssociationObject)
                    (association as DomainAssociationObject).Resurrect();
                return association;
            }

            ConstructorInfo constructor;
            if (otherEndIsEntity)
            {
                // Non-public constructors are accepted too; for a DomainAssociationObject the
                // argument order (anchor Uid, other end Uid) is also the order its primary-key
                // properties are filled in.
                constructor = typeof(TAssociation).GetConstructor(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Guid), typeof(Guid) }, null);
                if (constructor == null)
                    throw new MissingMemberException("{" + typeof(TAssociation).FullName + "} association type should implement public or private constructor " + typeof(TAssociation).Name + "(Guid " + referencingMember + ", Guid " + resultMember + ") in order to Add assotiotions.");
                // For example, anchor Uid A and an entity with Uid B invoke the constructor as
                // TAssociation(A, B).
                return constructor.Invoke(new object[] { anchor.Uid, (otherEnd as EntityObject).SafeGetUid() }) as TAssociation;
            }
            else
            {
                // For non-entity ends the second parameter must be exactly TOtherEnd, and otherEnd
                // is passed through unchanged.
                constructor = typeof(TAssociation).GetConstructor(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Guid), typeof(TOtherEnd) }, null);
                if (constructor == null)
                    throw new MissingMemberException();
                return constructor.Invoke(new object[] { anchor.Uid, otherEnd }) as TAssociation;
            }
        }

        public bool Contains(TOtherEnd otherEnd)
        {
            // Enumerates the projected other ends and stops at the first equal one, so the result
            // depends on TOtherEnd's Equals.
            foreach (var oe in Select().Cast<TOtherEnd>().Where(oe => oe.Equals(otherEnd)))
                return true;

            return false;
        }

        public void Remove(TOtherEnd otherEnd)
        {
            if (otherEndIsEntity)
            {
                var oe = (otherEnd as EntityObject).Uid;

                // ToArray takes the matches before any Delete runs, so deleting never happens
                // during enumeration of the query; every association holding the entity's Uid is
                // deleted, duplicates included.
                foreach (var item in DomainAssociationSet.Select<TAssociation>(anchor, referencingMember).ToArray())
                    if (object.Equals(item.GetValue(resultMember), oe))
                        item.Delete();
            }
            else
            {
                // Same as above, comparing the stored value with otherEnd directly through
                // object.Equals.
                foreach (var item in DomainAssociationSet.Select<TAssociation>(anchor, referencingMember).ToArray())
                    if (object.Equals(item.GetValue(resultMember), otherEnd))
                        item.Delete();
            }
        }

        public void Clear()
        {
            // Deletes each association whose referencingMember equals the anchor Uid, whatever its
            // other end.
            foreach (var item in DomainAssociationSet.Select<TAssociation>(anchor, referencingMember))
                item.Delete();
        }

        public IQueryable<TOtherEnd> Select()
        {
            // The member is looked up by name in the domain type metadata; an unknown resultMember
            // throws MissingMemberException here rather than later in GetValue.
            DomainTypeInfo typeInfo = ServerData.GetTypeInfo(typeof(TAssociation));
            DomainPropertyInfo propertyInfo = typeInfo.Properties[resultMember];
            if (propertyInfo == null)
                throw new MissingMemberException(resultMember, typeof(TAssociation).FullName);

            // Entity ends are stored as Guids; each one is turned into an object through
            // ServerData.RequestDomainObject(Type, Guid), found by reflection once per Select
            // call.
            if (propertyInfo.PropertyType == typeof(Guid) && typeof(EntityObject).IsAssignableFrom(typeof(TOtherEnd)))
            {
                var requestDomainObject = typeof(ServerData).GetMethod("RequestDomainObject", new Type[] { typeof(Type), typeof(Guid) });
                // Filtering and projection run in memory after AsEnumerable; deleted or
                // delete-marked associations are skipped, and AsQueryable wraps the result so
                // further LINQ operators also run in memory.
                return DomainAssociationSet.Select<TAssociation>(anchor, referencingMember).AsEnumerable().Where(u => (!(u.IsDeleted || u.DeleteMark))).Select(u => Cast(requestDomainObject, (Guid)u.GetValue(resultMember))).AsQueryable();
            }
            else
                return DomainAssociationSet.Select<TAssociation>(anchor, referencingMember).AsEnumerable().Where(u => (!(u.IsDeleted))).Where(u => (!(u.DeleteMark))).Select(u => (TOtherEnd)u.GetValue(resultMember)).AsQueryable();
        }

        public IQueryable<TAssociation> SelectAssociations()
        {
            return DomainAssociationSet.Select<TAssociation>(anchor, referencingMember);
        }

        private TOtherEnd Cast(MethodInfo specificMethod, Guid uid)
        {
            return (TOtherEnd)specificMethod.Invoke(null, new object[] { typeof(TOtherEnd), uid });
        }

        /// <summary>
        /// Runs the whole query and materializes every other end each time it is read.
        /// </summary>
        public int Count { get { return Select().Count(); } }

        public IEnumerator<TOtherEnd> GetEnumerator()
        {
            return Select().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Select().GetEnumerator();
        }

        public Type ElementType { get { return typeof(TOtherEnd); } }

        /// <summary>
        /// Expression, CreateQuery and Execute forward to a fresh Select() result, so the set
        /// serves as its own provider while that in-memory query does the work.
        /// </summary>
        public Expression Expression { get { return Select().Expression; } }

        public IQueryProvider Provider { get { return this; } }

        public IQueryable<TElement> CreateQuery<TElement>(Expression expression)
        {
            return Select().Provider.CreateQuery<TElement>(expression);
        }

        public IQueryable CreateQuery(Expression expression)
        {
            return Select().Provider.CreateQuery(expression);
        }

        public TResult Execute<TResult>(Expression expression)
        {
            return Select().Provider.Execute<TResult>(expression);
        }

        public object Execute(Expression expression)
        {
            return Select().Provider.Execute(expression);
        }
    }

    /// <summary>
    /// Static helpers shared by the generic set; the protected constructor keeps it usable only as
    /// a base.
    /// </summary>
    public abstract class DomainAssociationSet
    {
        protected DomainAssociationSet()
        {
        }

        public static IQueryable<TAssociation> Select<TAssociation>(DomainObject anchor, string referencingMember)
            where TAssociation : DomainObject
        {
            // Wraps the filter expression in a DomainObjectSet query over the same object set, so
            // it runs through that set's provider.
            var objectSet = ServerData.ObjectSet<TAssociation>();
            return new DomainObjectSet<TAssociation>.Query<TAssociation>(objectSet,
                GetSelectExpression<TAssociation>(anchor, objectSet, referencingMember));
        }

        public static IQueryable<TResult> Select<TAssociation, TResult>(DomainObject anchor, string referencingMember, string resultMember)
           where TAssociation : DomainObject
        {
            var objectSet = ServerData.ObjectSet<TAssociation>();

            DomainTypeInfo typeInfo = ServerData.GetTypeInfo(typeof(TAssociation));
            DomainPropertyInfo propertyInfo = typeInfo.Properties[resultMember];
            if (propertyInfo == null)
                throw new MissingMemberException(resultMember, typeof(TAssociation).FullName);

            // When resultMember holds Guids and TResult is an entity, the Guids are queried first
            // and a GuidToEntityObjectReader<TResult>, made by reflection, turns them into
            // entities; otherwise the projected values are cast to TResult.
            if (propertyInfo.PropertyType == typeof(Guid) && typeof(EntityObject).IsAssignableFrom(typeof(TResult)))
            {
                var reader = typeof (DomainObjectSet.GuidToEntityObjectReader<>).MakeGenericType(typeof (TResult));
                var entityObjects = objectSet.Provider.CreateQuery<Guid>(
                                        GetSelectExpression<TAssociation, Guid>(anchor, objectSet, referencingMember, resultMember));
                object result = Activator.CreateInstance(reader, new object[] { entityObjects });
                return (result as IEnumerable<TResult>).AsQueryable();
            }
            else
                return new DomainObjectSet<TAssociation>.Query<TAssociation>(objectSet,
                                    DomainAssociationSet.GetSelectExpression<TAssociation, TResult>(anchor, objectSet, referencingMember, resultMember)).Cast<TResult>();
        }

        internal static Expression GetSelectExpression<TAssociation>(DomainObject anchor, IQueryable query, string referencingMember)
            where TAssociation : DomainObject
        {
            var parameter = Expression.Parameter(typeof(TAssociation), "p");
            return GetWhereExpression<TAssociation>(anchor, query, referencingMember, parameter);
        }

        internal static Expression GetSelectExpression<TAssociation, TResult>(DomainObject anchor, IQueryable query, string referencingMember, string resultMember)
            where TAssociation : DomainObject
        {
            // Builds source.Where(...).Select(p => p.resultMember); the lambda body has the
            // member's own type.
            var selectMethodInfo = typeof(Queryable).GetMember("Select")[0] as MethodInfo;
            var selectMethod = selectMethodInfo.MakeGenericMethod(typeof(TAssociation), typeof(TResult));

            var parameter = Expression.Parameter(typeof(TAssociation), "p");
            var parameterPropertyOrField = Expression.PropertyOrField(parameter, resultMember);

            return Expression.Call(selectMethod, GetWhereExpression<TAssociation>(anchor, query, referencingMember, parameter),
                                        Expression.Quote(Expression.Lambda(parameterPropertyOrField, parameter)));
        }

        private static Expression GetWhereExpression<TAssociation>(DomainObject anchor, IQueryable query, string referencingMember, ParameterExpression parameter)
            where TAssociation : DomainObject
        {
            var whereMethodInfo = typeof(Queryable).GetMember("Where")[0] as MethodInfo;
            var whereMethod = whereMethodInfo.MakeGenericMethod(typeof(TAssociation));
            var castMethodGeneric = typeof(Queryable).GetMethod("Cast");
            var castMethodInfo = castMethodGeneric.MakeGenericMethod(typeof(TAssociation));
            var parameterPropertyOrField = Expression.PropertyOrField(parameter, referencingMember);
            // The anchor is embedded as a constant and its Uid read through a member access, so
            // the Uid is taken when the query is evaluated, not when it is built.
            var constProperty = Expression.PropertyOrField(Expression.Constant(anchor), "Uid");
            // Produces Queryable.Where(Queryable.Cast<TAssociation>(source), p =>
            // p.referencingMember == anchor.Uid); the Cast lets any IQueryable source be used, and
            // Expression.Equal throws if the member's type cannot be compared with the Uid's type.
            return Expression.Call(whereMethod, Expression.Call(castMethodInfo, query.Expression),
                                                        Expression.Quote(Expression.Lambda(Expression.Equal(parameterPropertyOrField, constProperty), parameter)));
        }
    }
}
