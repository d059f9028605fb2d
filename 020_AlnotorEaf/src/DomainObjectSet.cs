/*
 * Exposes the domain objects of one type as a LINQ queryable. Each query runs against the database
 * through the DataContext's SQL command and in memory over the unsaved inserts, changes and
 * deletes held by ServerData.ServerScope. DomainObjectSet<T> is its own query provider and wraps
 * expressions in Query objects. A Query's enumerator reads rows through one of three readers and,
 * when local work is pending, merges them with the in-memory result in
 * TwoSourcesOrderedEnumerator. Scalar queries go through Query.Execute, which corrects COUNT
 * results for pending work. DomainObjectReader turns rows into cached domain objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Linq.Extensions;
using System.Linq.Indexing;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;

using Alnotor.Collections;
using Alnotor.Eaf.Model;

namespace Alnotor.Eaf
{
	public abstract class DomainObjectSet
    {
        public abstract Type DomainType { get; }

        protected DomainObjectSet()
        { }

        /// <summary>
        /// Resolved from ServerData on each read, using the concrete DomainType.
        /// </summary>
        public DomainTypeInfo DomainTypeInfo
        {
            get 
            {
                return ServerData.GetTypeInfo(DomainType);
            }
        }

		/// <summary>
		/// Lazily maps a list of entity ids to entity objects, requesting each one from ServerData
		/// only when the enumerator reaches it.
		/// </summary>
		internal class GuidToEntityObjectReader<TEntityObject> : IEnumerable<TEntityObject> where TEntityObject : EntityObject
		{
			IEnumerable<Guid> guids;

			public GuidToEntityObjectReader(IEnumerable<Guid> guids)
			{
				// The ids are copied once here, so the source sequence is enumerated once and
				// later changes to it do not affect enumeration.
				this.guids = guids.ToList();
			}

			public IEnumerator<TEntityObject> GetEnumerator()
			{
				return new Enumerator(guids.GetEnumerator());
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return new Enumerator(guids.GetEnumerator());
			}

			private class Enumerator : IEnumerator<TEntityObject>
			{
				IEnumerator<Guid> guids;
				TEntityObject current;

				public Enumerator(IEnumerator<Guid> guids)
				{
					this.guids = guids;
				}

				public TEntityObject Current
				{
					get { return current; }
				}

				public void Dispose()
				{
					guids.Dispose();
				}

				object IEnumerator.Current
				{
					get { return current; }
				}

				/// <summary>
				/// Each step fetches one entity. After the last id, current is reset to default, so
				/// Current is null past the end.
				/// </summary>
				public bool MoveNext()
				{
					bool success = guids.MoveNext();
					if (success)
						current = ServerData.RequestEntityObject<TEntityObject>(guids.Current);
					else
						current = default(TEntityObject);
					return success;
				}

				public void Reset()
				{
					guids.Reset();
				}
			}
		}
	}

    /// <summary>
    /// Root query of a domain type. Its expression is the DataContext's table expression, and the
    /// set is the provider for every query built on it, so all derived queries come back through
    /// CreateQuery and Execute.
    /// </summary>
    public class DomainObjectSet<TDomainObject> : DomainObjectSet, IOrderedQueryable<TDomainObject>, IQueryProvider
		where TDomainObject : DomainObject
    {
        DataContext dc;

        internal DomainObjectSet(DataContext dc)
        {
            this.dc = dc;
        }

        public DataContext DataContext
        {
            get { return dc; }
        }

        #region IQueryable<TDomainObject> Members

        public override Type DomainType
        {
            get { return typeof(TDomainObject); }
        }
		
        #endregion

        #region IQueryable Members

        Type IQueryable.ElementType
        {
            get
            {
				return typeof(TDomainObject);
            }
        }


        public System.Linq.Expressions.Expression Expression
        {
            get 
            {
                // A fresh table expression is taken from the DataContext on each read, and every
                // query tree built on this set starts from it.
                return dc.GetTable(typeof(TDomainObject)).Expression;
            }
        }

        public IQueryProvider Provider
        {
            get
            {
				return this;
            }
        }
        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            // Execute(Expression) returns a Query over the table expression, so enumerating the
            // set goes through Query's enumerator.
            return (Execute(this.Expression) as IEnumerable).GetEnumerator();
        }

		IEnumerator<TDomainObject> IEnumerable<TDomainObject>.GetEnumerator()
		{
			return (Execute(this.Expression) as IEnumerable<TDomainObject>).GetEnumerator();
		}

		#endregion

        #region IQueryableProvider members

        public IQueryable<TElement> CreateQuery<TElement>(Expression expression)
        {
            // Queries of any element type share this set as provider. A projection such as
            // Select(x => x.Name) becomes a Query<string>.
            return new Query<TElement>(this, expression);
        }

        public IQueryable CreateQuery(Expression expression)
        {
			return new Query<TDomainObject>(this, expression);
        }

        public TResult Execute<TResult>(Expression expression)
        {
            // Serves scalar operators. The Query is built with TResult as its element type, and
            // the value from its Execute must be castable to TResult.
            return (TResult) new Query<TResult>(this, expression).Execute();
        }

        public object Execute(Expression expression)
        {
			// Returns the query object itself rather than a materialized result; the set's
			// enumerators cast it to a sequence.
			return new Query<TDomainObject>(this, expression);
        }

		#endregion

		/// <summary>
		/// A query expression bound to the set. Enumerating it runs the SQL and merges pending
		/// local work, while Execute evaluates scalar results.
		/// </summary>
		internal class Query<TObject> : IOrderedQueryable<TObject>
		{
			DomainObjectSet<TDomainObject> set;
			Expression expression;

			public Query(DomainObjectSet<TDomainObject> set, Expression expression)
			{
				this.set = set;
				this.expression = expression;
			}

			public Type ElementType
			{
				get { return typeof(TObject); }
			}

			public Expression Expression
			{
				get { return expression; }
			}

			public IQueryProvider Provider
			{
				get { return set; }
			}

			public IEnumerator GetEnumerator()
			{
				return ((IEnumerable<TObject>)this).GetEnumerator();
			}

			IEnumerator<TObject> IEnumerable<TObject>.GetEnumerator()
			{
				// Without pending inserts, deletes or changes the database result is used as is and no
				// merge enumerator is built.
				if (ServerData.ServerScope.GetInsertsCount() == 0 && ServerData.ServerScope.GetDeletesCount() == 0
					&& !HasChangesToMerge())
					return SelectFromDatabase();
				// The same expression is run against both sources, so the merge can choose between
				// the two heads using the expression's sort order and key.
				IEnumerator<TObject> persistent = SelectFromDatabase();
				IEnumerable<TObject> local = SelectFromServerDataInserts();

				return new TwoSourcesOrderedEnumerator<TObject>(persistent, local.GetEnumerator(),
					expression.GetSortOrder(), expression.GetSortByEnqueryMethod());
			}

			// Only the domain object reader skips rows with unsaved changes; a projection reads
			// them from the database, so the changed objects are not merged into it.
			bool HasChangesToMerge()
			{
				return typeof(TObject) == typeof(TDomainObject) && ServerData.ServerScope.GetChanges<TDomainObject>().Any();
			}

			/// <summary>
			/// Runs the query expression in memory over the scope's pending inserts followed by its
			/// changed objects of this type, giving the local half of the merge.
			/// </summary>
			IEnumerable<TObject> SelectFromServerDataInserts()
			{
				// There is nothing to add when there are no inserts and no changed objects to
				// merge, or when the scope holds no objects of this type.
				if (ServerData.ServerScope.GetInsertsCount() == 0 && !HasChangesToMerge()) return new TObject[] { };
				if (ServerData.ServerScope.objects[typeof(TDomainObject)].Count == 0) return new TObject[] { };

				IEnumerable<TDomainObject> serverDataInserts = ServerData.ServerScope.GetInserts<TDomainObject>();
				IEnumerable<TDomainObject> serverDataChanges = ServerData.ServerScope.GetChanges<TDomainObject>();
				ComposedEnumerable<TDomainObject> mergedList = new ComposedEnumerable<TDomainObject>(
					new IEnumerable<TDomainObject>[] { serverDataInserts, serverDataChanges });

				// ExecuteOver may yield either a sequence or a single value, and the checks below
				// turn either into a sequence.
				object execRes = expression.ExecuteOver(mergedList);

				// A single element becomes a one-element array, while null, DBNull and any other
				// result give an empty sequence.
				if (execRes is IEnumerable<TObject>)
					return execRes as IEnumerable<TObject>;
				else if (execRes is TObject)
					return new TObject[] { (TObject) execRes };
				else if (execRes == null || DBNull.Value.Equals(execRes))
					return new TObject[] { };
				else
					return new TObject[] { };
			}

			/// <summary>
			/// Picks the row reader by element type: the domain type itself, simple values read
			/// from the first column, or other objects filled by column name.
			/// </summary>
			IEnumerator<TObject> SelectFromDatabase()
			{
				if (typeof(TObject) == typeof(TDomainObject))
				{
					// The reader gets the scope's deletes only when there are any. Otherwise it
					// gets null and checks nothing.
					if (ServerData.ServerScope.GetDeletesCount() == 0)
						return new DomainObjectReader(set, set.dc.GetCommand(this), null) as IEnumerator<TObject>;
					else
						return new DomainObjectReader(set, set.dc.GetCommand(this), ServerData.ServerScope.GetDeletes<TDomainObject>()) as IEnumerator<TObject>;
				}
				else
				{
					// Projections onto another domain type are not supported and throw.
					if (typeof(DomainObject).IsAssignableFrom(typeof(TObject)))
						throw new InvalidOperationException();
					else if (typeof(TObject).IsPrimitive || typeof(TObject) == typeof(string) || typeof(TObject) == typeof(Guid)
						|| typeof(TObject) == typeof(decimal) || typeof(TObject) == typeof(DateTime) || Nullable.GetUnderlyingType(typeof(TObject)) != null)
						return new PrivitiveReader<TObject>(set, set.dc.GetCommand(this));
					else
						return new OtherObjectReader<TObject>(set, set.dc.GetCommand(this));
				}
			}

			/// <summary>
			/// Evaluates a scalar query. TOP queries are answered by enumeration, COUNT results are
			/// corrected for pending local work, and any other scalar comes straight from the
			/// database.
			/// </summary>
			internal object Execute()
			{
				DbCommand cmd = set.dc.GetCommand(this);
				// For a TOP query the first merged element is returned. When there is none, the
				// expression is run over the scope's live objects, so the in-memory operator
				// decides what an empty result gives.
				if (cmd.CommandText.StartsWith("SELECT TOP"))
				{
					foreach (object obj in this)
						return obj;
					return expression.ExecuteOver(ServerData.ServerScope.GetLiveObjects<TDomainObject>());
				}

				// The scalar runs on its own new connection, built from the command's connection
				// string and closed in the finally block.
				cmd.Connection = new System.Data.SqlClient.SqlConnection(cmd.Connection.ConnectionString);
				cmd.Connection.Open();
				try
				{
					object res = cmd.ExecuteScalar();
					// Any scalar other than COUNT is returned as the database computed it.
					if (!cmd.CommandText.StartsWith("SELECT COUNT")) return res;
					int dbRes = Convert.ToInt32(res);

					if (ServerData.ServerScope.GetInsertsCount() == 0 && ServerData.ServerScope.GetDeletesCount() == 0
						&& !ServerData.ServerScope.GetChanges<TDomainObject>().Any())
						return dbRes;

					// The count expression is re-run in memory over each kind of pending work and
					// must yield an int each time.
					IEnumerable<TDomainObject> themInserts = ServerData.ServerScope.GetInserts<TDomainObject>();
					IEnumerable<TDomainObject> themChanges = ServerData.ServerScope.GetChanges<TDomainObject>();
					IEnumerable<TDomainObject> themDeletes = ServerData.ServerScope.GetDeletes<TDomainObject>().Values.Cast<TDomainObject>();
					int insertsCountChange = (int)expression.ExecuteOver(themInserts);

					int changesCountChange;
					// Changed objects are counted once inside the ServerData.EnterDatabaseDataMode
					// scope and once outside it. The first count is subtracted and the second
					// added, replacing each changed object's share of the database count with its
					// count outside that scope.
					using(ServerData.EnterDatabaseDataMode())
					{
						changesCountChange = (int)expression.ExecuteOver(themChanges);
					}
					int changesInAnotherModeCountChange = (int)expression.ExecuteOver(themChanges);
					int deletesCountChange = (int)expression.ExecuteOver(themDeletes);

					// Example: database count 10, two matching inserts, one changed object that
					// matched inside the scope but not outside, and one matching delete give 10 +
					// 2 - 1 + 0 - 1 = 10.
					return dbRes + insertsCountChange - changesCountChange + changesInAnotherModeCountChange - deletesCountChange;
				}
				finally
				{
					cmd.Connection.Close();
				}
			}
		}

		/// <summary>
		/// Merges the database enumerator with the in-memory one. With a sort order it yields the
		/// smaller head of the two at each step, so two sorted inputs stay sorted. Without one it
		/// yields every local element first and then the database rows.
		/// </summary>
		class TwoSourcesOrderedEnumerator<TObject> : IEnumerator<TObject>
		{
			IEnumerator<TObject> persistent;
			IEnumerator<TObject> local;

			bool initialized;
			TObject current;
			TObject persistentCurrent;
			TObject localCurrent;
			bool persistentHasValue, localHasValue;
			bool persistentDepleted, localDepleted;
			bool lastCurrentWasFromLocal;
			SortOrder sortOrder;
			Delegate sortByEnqueryMethod;

			public TwoSourcesOrderedEnumerator(IEnumerator<TObject> persistent, IEnumerator<TObject> local, SortOrder sortOrder, 
				LambdaExpression sortByEnqueryMethod)
			{
				this.persistent = persistent;
				this.local = local;
				this.sortOrder = sortOrder;

				// Without a sort key only an unspecified order is allowed. A key whose parameter
				// type is not TObject is dropped, and the elements themselves are compared.
				if (sortByEnqueryMethod == null)
				{
					if (sortOrder != SortOrder.Unspecified)
						throw new InvalidOperationException();
				}
				else
				{ 
					if (sortByEnqueryMethod.Parameters[0].Type != typeof(TObject))
						this.sortByEnqueryMethod = null;
					else
						this.sortByEnqueryMethod = sortByEnqueryMethod.Compile();
				}
			}

			public TObject Current { get { return current; } }


			public void Dispose() { persistent.Dispose(); local.Dispose(); }

			object IEnumerator.Current { get { return current; } }

			public bool MoveNext()
			{
				if(persistentDepleted && localDepleted)
				{
					return false;
				}

				// The first call primes both sources. Later calls advance only the source that
				// produced the previous element, so the other head is kept for the next
				// comparison.
				if(!initialized)
				{
					TryPersistentMoveNext();
					TryLocalMoveNext();
					initialized = true;
				}
				else
				{
					if (!lastCurrentWasFromLocal)
						TryPersistentMoveNext();
					else
						TryLocalMoveNext();
				}

				// Once either source runs out, the other source's current head is taken without
				// comparison.
				if (persistentDepleted && localDepleted)
				{
					if (persistentHasValue)
						current = persistentCurrent;
					else if (localHasValue)
						current = localCurrent;
					else
					{
						current = default(TObject);
						return false;
					}
				}
				else if (persistentDepleted)
				{
					current = localCurrent;
					lastCurrentWasFromLocal = true;
				}
				else if (localDepleted)
				{
					current = persistentCurrent;
					lastCurrentWasFromLocal = false;
				}
				else
				{
					// если указан порядок сортировки, проверяем оба элемента и выбираем меньший
					if (sortOrder == SortOrder.Unspecified)
					{
						current = localCurrent;
						lastCurrentWasFromLocal = true;
					}
					else
					{
						ComparisonResult compRes;
						object firstComparand, secondComparand;
						if (sortByEnqueryMethod == null)
						{
							firstComparand = persistentCurrent;
							secondComparand = localCurrent;
						}
						else
						{
							firstComparand = sortByEnqueryMethod.DynamicInvoke(persistentCurrent);
							secondComparand = sortByEnqueryMethod.DynamicInvoke(localCurrent);
						}
						// Descending order swaps the comparands, so LessThan means the database
						// element goes first. Example, ascending keys: database 1 and 3 with local
						// 2 yield 1, 2, 3.
						if (sortOrder == SortOrder.Ascending)
							compRes = Comparison.Compare(firstComparand, secondComparand);
						else
							compRes = Comparison.Compare(secondComparand, firstComparand);
						// On a tie the local element is taken first.
						if (compRes == ComparisonResult.Equal)
						{
							current = localCurrent;
							lastCurrentWasFromLocal = true;
							persistentHasValue = false;
						}
						else if(compRes == ComparisonResult.LessThan)
						{
							current = persistentCurrent;
							lastCurrentWasFromLocal = false;
						} 
						else if(compRes == ComparisonResult.GreaterThan)
						{
							current = localCurrent;
							lastCurrentWasFromLocal = true;
						}
					}
				}
				return true;
			}

			private void TryLocalMoveNext()
			{
				localDepleted = !local.MoveNext();
				if (!localDepleted)
				{
					localCurrent = local.Current;
					localHasValue = true;
				}
				else
					localHasValue = false;
			}

			private void TryPersistentMoveNext()
			{
				persistentDepleted = !persistent.MoveNext();
				if (!persistentDepleted)
				{
					persistentCurrent = persistent.Current;
					persistentHasValue = true;
				}
				else
					persistentHasValue = false;
			}

			/// <summary>
			/// Clearing initialized makes the next MoveNext prime both sources again.
			/// </summary>
			public void Reset()
			{
				persistent.Reset();
				local.Reset();

				persistentDepleted = false;
				localDepleted = false;
				initialized = false;
			}
		}
		/// <summary>
		/// Reads the first column of each row as a single value of TPrimitive.
		/// </summary>
		class PrivitiveReader<TPrimitive> : IEnumerator<TPrimitive>
		{
			DomainObjectSet set;
			DbCommand command;

			DbDataReader reader;
			TPrimitive current;

			public PrivitiveReader(DomainObjectSet<TDomainObject> set, DbCommand command)
			{
				this.set = set;
				this.command = command;
			}

			public TPrimitive Current
			{
				get
				{
					if (reader == null) throw new InvalidOperationException();
					return current;
				}
			}
			object System.Collections.IEnumerator.Current
			{
				get { return Current; }
			}

			public bool MoveNext()
			{
				// The command runs on the first MoveNext. If the command's connection is already
				// open, it is replaced by a new connection with the same connection string before
				// opening.
				if (reader == null)
				{
					if(command.Connection.State == ConnectionState.Open)
						command.Connection = new System.Data.SqlClient.SqlConnection(command.Connection.ConnectionString);
					command.Connection.Open();
					reader = command.ExecuteReader();
				}
				if (!reader.Read())
				{
					reader.Close();
					return false;
				}
				// DBNull becomes default(TPrimitive). Other values are unboxed by a direct cast,
				// so the column type must match TPrimitive, or its underlying type when TPrimitive
				// is Nullable.
				object value = reader.GetValue(0);
				if (value is DBNull)
				{
					current = default(TPrimitive);
				}
				else
					current = (TPrimitive)value;
				return true;
			}

			/// <summary>
			/// Disposing and dropping the reader makes the next MoveNext run the command again.
			/// </summary>
			public void Reset()
			{
				Dispose();
				reader = null;
			}

			public void Dispose()
			{
				if (reader != null)
				{
					reader.Dispose();
					command.Connection.Close();
				}
			}
		}

		/// <summary>
		/// Reads rows of the domain type into domain objects, reusing objects already known to
		/// ServerData and registering new ones in the current scope.
		/// </summary>
		class DomainObjectReader : IEnumerator<TDomainObject>
		{
			private IQueryable<TDomainObject> set;
			private DbCommand command;
			private DbDataReader reader;
			private IDictionary<object, DomainObject> deletes;
			private DomainTypeInfo typeInfo;
			private TDomainObject current;

			/// <summary>
			/// Matches the leading SELECT, an optional TOP (...) or COUNT(*), and the whitespace
			/// after it. Extension columns are inserted right after this prefix.
			/// </summary>
			static System.Text.RegularExpressions.Regex selectRegex = new System.Text.RegularExpressions.Regex("^(?<select>SELECT\\s+(TOP\\s*\\([^)]+\\)|COUNT\\s*\\(\\*\\))?\\s*)", 
				System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

			static Dictionary<DomainTypeInfo, string> extensionPropertiesLookup = new Dictionary<DomainTypeInfo, string>();

			public DomainObjectReader(IQueryable<TDomainObject> set, DbCommand command, IDictionary<object, DomainObject> deletes)
			{
				this.set = set;
				this.command = command;
				this.deletes = deletes;
				typeInfo = ServerData.GetTypeInfo(typeof(TDomainObject));
				// For types with extension properties the SELECT list is widened. Example: 'SELECT
				// [t0].[Id] FROM ...' with extension column Ext for property P becomes 'SELECT
				// [t0].[Ext] AS [P],[t0].[Id] FROM ...'. Each entry ends in a comma because the
				// original column list follows it.
				if(typeInfo.ExtensionProperties.Count > 0)
				{
					var m = selectRegex.Match(this.command.CommandText);
					if (m == null) return;

					string appendString;
					// The column list for each type info is built once and cached in the static
					// dictionary. The second lookup inside the lock keeps a second thread from
					// adding the same key.
					if(!extensionPropertiesLookup.TryGetValue(typeInfo, out appendString))
					{
						lock (extensionPropertiesLookup)
						{
							if(!extensionPropertiesLookup.TryGetValue(typeInfo, out appendString))
							{
								StringBuilder sb = new StringBuilder();
								foreach (DomainPropertyInfo epropInfo in typeInfo.ExtensionProperties)
									sb.Append("[t0].[").Append(epropInfo.ColumnName).Append("] AS [").Append(epropInfo.PropertyName).Append("],");

								appendString = sb.ToString();
								extensionPropertiesLookup.Add(typeInfo, appendString);
							}
						}
					}

					var g = m.Groups["select"];
					// When the text does not start with SELECT the group is empty and the command
					// text is left unchanged.
					if (g.Length > 0)
						this.command.CommandText = this.command.CommandText.Insert(g.Index + g.Length, appendString);
				}
			}


			public TDomainObject Current
			{
				get { return current; }
			}
			object System.Collections.IEnumerator.Current
			{
				get { return Current; }
			}

			public bool MoveNext()
			{
				if (reader == null)
				{
					if(command.Connection.State == ConnectionState.Open)
						command.Connection = new System.Data.SqlClient.SqlConnection(command.Connection.ConnectionString);
					// EnshureOpen retries while the connection is in a transitional state.
					command.Connection.EnshureOpen();
					reader = command.ExecuteReader();
				}
				// Loops until a row yields an object to return, skipping rows that must not be
				// surfaced.
				while (true)
				{
					if (reader.IsClosed)
						return false;
					if (!reader.Read())
					{
						reader.Close();
						command.Connection.Close();
						return false;
					}
					// Rows are skipped when their key, or the uid of an EntryTypeInfo.Key, is
					// among the scope's deletes.
					object key = typeInfo.GenerateKey(reader);
					if (deletes != null && (deletes.ContainsKey(key) || 
						key is EntryTypeInfo.Key && deletes.ContainsKey(((EntryTypeInfo.Key)key).uid)))
						continue; // пропускаем объекты с меткой к удалению
					// An object already in the global cache or in the scope's purgatory is reused
					// rather than created again.
					DomainObject obj = ServerData.GetFromGlobalCache(key);
					if (obj == null)
						obj = ServerData.ServerScope.GetFromPurgatory(key);

					// The row of an object with uncommitted changes is skipped, so its database
					// values do not overwrite the unsaved ones.
					if (obj != null && obj.HaveUncommittedChanges())
						continue;

					if (obj == null)
					{
						// New objects are created without running a constructor, then given their
						// key and registered in the scope before their fields are filled.
						obj = FormatterServices.GetUninitializedObject(typeof(TDomainObject)) as DomainObject;
						obj.AssignKey_Internal(key);
						obj.BeforeDeserializedFromDatabase_Internal();
						ServerData.ServerScope.AddObject(obj);
					}

					// Columns are matched by name to a property, then to an extension property.
					// Unmatched columns are ignored and DBNull is stored as null. For a reused
					// object this replaces its persistent data with the row's values.
					for (int i = 0; i < reader.FieldCount; i++)
					{
						string colName = reader.GetName(i);
						DomainPropertyInfo pInfo = typeInfo.Properties[colName];
						if (pInfo == null)
							pInfo = typeInfo.ExtensionProperties[colName];
						if (pInfo != null)
						{
							object value = reader.GetValue(i);
							if (value is DBNull)
								value = null;
							obj.persistentData[pInfo.UnderlyingPropertyName] = value;
						}
					}

					current = (TDomainObject)(object)obj;
					// The after-hook runs once all columns have been copied.
					obj.AfterDeserializedFromDatabase_Internal();

					return true;
				}
			}

			public void Reset()
			{
				Dispose();
				reader = null;
			}

			public void Dispose()
			{
				if (reader != null)
				{
					reader.Dispose();
					command.Connection.Close();
				}
			}
		}
		/// <summary>
		/// Builds a result object that is neither a domain object nor a simple value from each row.
		/// </summary>
		class OtherObjectReader<TObject> : IEnumerator<TObject>
		{
			DomainObjectSet<TDomainObject> set;
			DbCommand command;

			DbDataReader reader;
			TObject current;

			public OtherObjectReader(DomainObjectSet<TDomainObject> set, DbCommand command)
			{
				this.set = set;
				this.command = command;
			}

			public TObject Current
			{
				get
				{
					if (reader == null) throw new InvalidOperationException();
					return current;
				}
			}
			object System.Collections.IEnumerator.Current
			{
				get { return Current; }
			}

			public bool MoveNext()
			{
				if (reader == null)
				{
					if(command.Connection.State == ConnectionState.Open)
						command.Connection = new System.Data.SqlClient.SqlConnection(command.Connection.ConnectionString);
					command.Connection.Open();
					reader = command.ExecuteReader();
				}
				if (!reader.Read())
				{
					reader.Close();
					return false;
				}

				// Anonymous types are built through their constructor from the row values in
				// column order, so the column order must match the constructor's parameters.
				if (typeof(TObject).IsAnonimous())
				{
					object[] args = new object[reader.FieldCount];
					reader.GetValues(args);
					current = (TObject)Activator.CreateInstance(typeof(TObject), args);
				}
				else
				{
					// Other types need a public parameterless constructor. Each column is assigned
					// to the public property of the same name, and a column without such a
					// property makes the call fail.
					current = Activator.CreateInstance<TObject>();
					for (int i = 0; i < reader.FieldCount; i++)
					{
						object value = reader.GetValue(i);
						if (value is DBNull)
							value = null;

						typeof(TObject).InvokeMember(reader.GetName(i), BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.Public, null, current,
							new object[] { value });
					}
				}
				return true;
			}

			public void Reset()
			{
				Dispose();
				reader = null;
			}

			public void Dispose()
			{
				if (reader != null)
				{
					reader.Dispose();
					command.Connection.Close();
				}
			}
		}
	}
}
