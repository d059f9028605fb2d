/*
 * Stores locations in the Locations SQLite table, whose columns are the writable fields of the
 * environment's location schema. The table description is built once, lazily and under a lock, and
 * is shared by the constructor and by the code that turns a Location into field values. Adding
 * tries an insert and falls back to an update by Id when a constraint error occurs. Removing skips
 * ids that are blocked by constraints. Lookups by barcode, id or template run parameterized
 * SELECTs, optionally limited to a parent's subtree through a recursive query, and build a
 * Location from each row. Queries open a connection only when needed and close only the one they
 * opened.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using Alnotor.Platform.Metadata;
using Alnotor.Warehouse.SQLite;
using Mono.Data.Sqlite;

namespace Alnotor.Warehouse.SQLite
{
	[ComVisible(false)]
	public class SQLiteTableLocations : SQLiteTable
	{
		public const string TABLE_LOCATIONS_NAME = "Locations";

		private static object _lockTableInfo = new object();

		/// <summary>
		/// The field is volatile so a reader that skips the lock sees the reference only after the
		/// description is complete.
		/// </summary>
		private static volatile DocumentTableInfo _locationsTableInfo;

		/// <summary>
		/// Copies each value into a new Location by field name. Fields missing from values keep the
		/// Location's defaults.
		/// </summary>
		public static Location CreateLocationBySQLiteValues(IEnumerable<SQLiteFieldValue> values)
		{
			Location location = new Location();
			foreach (SQLiteFieldValue fieldValue in values)
			{
				location.SetField(fieldValue.FieldName, fieldValue.FieldValue);
			}
			return location;
		}

		public static DocumentTableInfo GetLocationTableInfo()
		{
			if (_locationsTableInfo != null)
				return _locationsTableInfo;

			// The first null check runs outside the lock, so it is repeated inside; the description
			// is built in full before it is shared.
			lock (_lockTableInfo)
			{
				if (_locationsTableInfo != null)
					return _locationsTableInfo;

				DocumentTableInfo tableInfo = new DocumentTableInfo();
				tableInfo.Name = TABLE_LOCATIONS_NAME;
				foreach (IndexedFieldInfo info in Warehouse.Environment.LocationSchema.AllFields)
				{
					// Read-only schema fields get no column.
					if (!info.ReadOnly)
					{
						tableInfo.Fields.Add(TableRowFieldInfo.Create(info));
					}
				}

				tableInfo.MultiColumnSearchIndexList = Warehouse.Environment.LocationSchema.GetSerializedMultiIndexString();
				tableInfo.SetHierarchicalParams("LocatedIn", "Id", "ParentId");

				_locationsTableInfo = tableInfo;
				return _locationsTableInfo;
			}
		}

		/// <summary>
		/// The description is requested twice but built only once; both calls return the cached
		/// instance.
		/// </summary>
		public SQLiteTableLocations(SQLiteFile file)
			: base(file, TABLE_LOCATIONS_NAME, GetSQLiteFieldListFromFieldInfoCollection(GetLocationTableInfo().Fields).ToArray(), GetLocationTableInfo().MultiColumnSearchIndexList)
		{
		}

		public void RemoveLocationsByIds(StringCollection Ids)
		{
			List<SQLiteFieldValue> where = new List<SQLiteFieldValue>();
			where.Add(new SQLiteFieldValue("Id", ""));
			// One single-element Id condition is reused, with its value replaced for each id.
			foreach (object obj in Ids)
			{
				where[0].FieldValue = obj;
				 try
				{
					this.Remove(where);
				}
				catch (SqliteException e)
				{
					// A constraint failure is skipped and the loop moves on to the next id. Any
					// other SQLite error stops the loop with a wrapped exception.
					if (e.ErrorCode != SQLiteErrorCode.Constraint)
					{
						throw new Exception(MultiLang.TR.Translate("AZ6wUg-287", "Error deleting locations."), e);
					}
				}
			}
		}

		public void AddLocation(Location location)
		{
			// Only fields with a non-null value are written.
			List<SQLiteFieldValue> locationValues = GetLocationValues(location);
			try
			{
				base.Insert(locationValues, SQLiteTable.InsertType.Simple);
				return;
			}
			catch (SqliteException e)
			{
				// A constraint failure, such as an Id already present, falls through to the update
				// below. Any other SQLite error is wrapped and rethrown.
				if (e.ErrorCode != SQLiteErrorCode.Constraint)
				{
					throw new Exception(MultiLang.TR.Translate("AZ6wTg-286", "Error adding a location."), e);
				}
			}
			try
			{
				List<SQLiteFieldValue> where = new List<SQLiteFieldValue>();
				where.Add(new SQLiteFieldValue("Id", location.Id));
				// Updates the row matching the location's Id with the same values. Any failure
				// here is wrapped with the same message.
				base.Update(where, locationValues);
			}
			catch (Exception e)
			{
				throw new Exception(MultiLang.TR.Translate("AZ6wTg-286", "Error adding a location."), e);
			}
		}

		public LocationCollection FindByBarcode(string parentId, string barcode, bool useTemplates, bool ignoreNotSelectable)
		{
			// Exact matches take priority. Templates are tried only when nothing matched and
			// useTemplates is set, so when useTemplates is false the result is an empty
			// collection.
			LocationCollection findResult = FindByBarcodeWithoutTemplate(parentId, barcode, ignoreNotSelectable);
			if (findResult.Count > 0)
				return findResult;

			if (!useTemplates)
				return new LocationCollection();

			return FindByBarcodeTemplate(parentId, barcode, ignoreNotSelectable);
		}

		public LocationCollection FindByBarcodeWithoutTemplate(string parentId, string barcode, bool ignoreNotSelectable)
		{
			List<List<SQLiteFieldValue>> selectConditions = new List<List<SQLiteFieldValue>>();
			// The scanned barcode is compared with both the Barcode and Id columns. Each inner
			// list becomes one condition group passed to AppendSQLConditions.
			selectConditions.Add(new List<SQLiteFieldValue>()
			{
				new SQLiteFieldValue("Barcode", barcode),
				new SQLiteFieldValue("Id", barcode),
			});
			// Unless ignoreNotSelectable is set, rows flagged NotSelectable are left out. Template
			// rows are always left out here.
			if (!ignoreNotSelectable)
				selectConditions.Add(new List<SQLiteFieldValue>() { new SQLiteFieldValue("NotSelectable", false), });

			selectConditions.Add(new List<SQLiteFieldValue>() { new SQLiteFieldValue("IsTemplate", false), });

			return this.FindByFieldConditions(parentId, selectConditions);
		}

		public LocationCollection FindByBarcodeTemplate(string parentId, string barcode, bool ignoreNotSelectable)
		{
			List<List<SQLiteFieldValue>> selectConditions = new List<List<SQLiteFieldValue>>();
			if (!ignoreNotSelectable)
				selectConditions.Add(new List<SQLiteFieldValue>() { new SQLiteFieldValue("NotSelectable", false), });

			selectConditions.Add(new List<SQLiteFieldValue>() { new SQLiteFieldValue("IsTemplate", true), });

			// Every template location under the parent is loaded and checked in memory against the
			// scanned barcode with CheckBarcodeTemplate. Only non-null results are kept.
			LocationCollection locations = FindByFieldConditions(parentId, selectConditions);

			LocationCollection results = new LocationCollection();
			foreach (Location location in locations)
			{
				Location templateResult = Location.CheckBarcodeTemplate(location.Barcode, location.Name, barcode);
				if (templateResult != null)
					results.Add(templateResult);
			}
			return results;
		}

		private LocationCollection FindByFieldConditions(string parentId, IList<List<SQLiteFieldValue>> selectConditions)
		{
			// This is true when this call opened the connection, so the finally block closes only
			// a connection it owns.
			bool createdOwnConnection = CreateOrExistConnection(false);
			try
			{
				using (var command = Connection.CreateCommand())
				{
					StringBuilder resultBuilder = new StringBuilder();
					SQLiteTable.AppendSQLConditions(resultBuilder, selectConditions, "cond1");
					if (!string.IsNullOrEmpty(parentId)) {
						// For each candidate row, the recursive query walks from that row up
						// through ParentId links, and the row matches if parentId is on that
						// chain, the row itself included. For example, with C under B under A,
						// parentId A matches A, B and C.
						command.CommandText = string.Format("SELECT * FROM {0} clvLocTable WHERE {1} AND @1 IN ( SELECT Id FROM ( WITH RECURSIVE temp_location_ids AS ( SELECT Id, ParentId FROM {2} WHERE Id = clvLocTable.Id UNION ALL SELECT e.Id, e.ParentId FROM {3} e, temp_location_ids ch WHERE e.Id = ch.ParentId) SELECT * FROM temp_location_ids))", this.TableName, resultBuilder, this.TableName, this.TableName);
						// Parameters use the same cond1 prefix as AppendSQLConditions, so the
						// names in the text match the parameters added.
						SQLiteTable.AppendSQLConditionParameters(command, selectConditions, "cond1");
						command.Parameters.AddWithValue("@1", parentId);
					}
					else
					{
						command.CommandText = string.Format("SELECT * FROM {0} WHERE {1}", this.TableName, resultBuilder);
						SQLiteTable.AppendSQLConditionParameters(command, selectConditions, "cond1");
					}
					
					LocationCollection locations = new LocationCollection();
					using (SqliteDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							Location location = CreateLocationBySQLiteValues(GetValuesFromReader(reader, null));
							locations.Add(location);
						}
					}
					return locations;
				}
			}
			catch (Exception ex)
			{
				Log.Write("Locations table select error.", ex, Log.LogType.Error);
				// The error is logged and then rethrown unchanged to the caller.
				throw;
			}
			finally
			{
				if (createdOwnConnection)
					this.DisposeConnection();
			}
		}

		public Location FindById(string id)
		{
			// An empty parentId skips the recursive filter. The first row found is returned, or
			// null if there is none.
			LocationCollection locations = FindByFieldConditions("",
				new List<List<SQLiteFieldValue>>()
				{
					new List<SQLiteFieldValue>()
					{
						new SQLiteFieldValue("Id", id),
					}
				}
				);
			if (locations.Count == 0)
				return null;

			return locations[0] as Location;
		}

		public LocationCollection GetAllTemplates()
		{
			LocationCollection locations = new LocationCollection();
			List<SQLiteFieldValue> selectConditions = new List<SQLiteFieldValue>();
			// Returns every selectable template, with no parent filter.
			selectConditions.Add(new SQLiteFieldValue("IsTemplate", 1));
			selectConditions.Add(new SQLiteFieldValue("NotSelectable", 0));
			foreach (List<SQLiteFieldValue> values in this.Select(selectConditions))
			{
				locations.Add(CreateLocationBySQLiteValues(values));
			}
			return locations;
		}

		public LocationCollection GetParentLocations(string firstParentLocationId)
		{
			LocationCollection locations = new LocationCollection();
			// A null or empty id returns an empty collection without opening the database.
			if (string.IsNullOrEmpty(firstParentLocationId))
			{
				return locations;
			}
			bool createdOwnConnection = CreateOrExistConnection(false);
			try
			{
				using (var command = Connection.CreateCommand())
				{
					// The query starts at the given location and follows ParentId upward, so for C
					// under B under A the result holds C, B and A.
					command.CommandText = string.Format("WITH RECURSIVE temp_location_ids AS ( SELECT * FROM {0} WHERE Id = @1 UNION ALL SELECT e.* FROM {1} e, temp_location_ids ch WHERE e.Id = ch.ParentId) SELECT* FROM temp_location_ids", TableName, TableName);
					command.Parameters.AddWithValue("@1", firstParentLocationId);
					using (SqliteDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							Location location = CreateLocationBySQLiteValues(GetValuesFromReader(reader, null));
							locations.Add(location);
						}
					}
					return locations;
				}
			}
			catch (Exception ex)
			{
				Log.Write("Locations table select error.", ex, Log.LogType.Error);
				throw;
			}
			finally
			{
				if (createdOwnConnection)
					this.DisposeConnection();
			}
		}

		/// <summary>
		/// Reads each column in the cached description from the location by name. Null values are
		/// left out, so they are never written.
		/// </summary>
		private static List<SQLiteFieldValue> GetLocationValues(Location location)
		{
			List<SQLiteFieldValue> values = new List<SQLiteFieldValue>();
			foreach (var fieldInfo in GetLocationTableInfo().Fields)
			{
				var value = location.GetField(fieldInfo.FieldName);
				if (value != null)
				{
					values.Add(new SQLiteFieldValue(fieldInfo.FieldName, value));
				}
			}
			return values;
		}

		protected override string TableVersionName
		{
			get
			{
				return "TableCommon_Version";
			}
		}
	}
}
