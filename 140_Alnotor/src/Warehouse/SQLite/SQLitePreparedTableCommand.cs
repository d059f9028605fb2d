/*
 * Wraps a SqliteCommand and maps parameter key names, ignoring case, to each parameter's position
 * and the field behind it. Callers register parameters from fields, optionally under a prefix so
 * one field can appear several times in a statement, and then fill them row by row. The setters
 * count the parameters filled and the field values that had no parameter, and
 * ResetSettedParameterCounter clears both. For merge inserts, a value also fills a companion
 * registered under the __merge__ prefix. Case-insensitive-like fields fill a lowercase companion
 * of their own. Dispose releases the command.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;

namespace Alnotor.Warehouse.SQLite
{
	public class SQLitePreparedTableCommand : IDisposable
	{
		/// <summary>
		/// This is the key prefix of the companion parameter that a merge insert fills through
		/// NetValueToSQLiteLowerCase; for example, "__merge__Barcode" for Barcode.
		/// </summary>
		public const string MERGE_PARAM_NAME_PREFIX_FOR_INTEGERS = "__merge__";

		int _settedParametersCounter = 0;
		int _unsettedParametersCounter = 0;
		SqliteCommand _command = null;
		Dictionary<string, KeyValuePair<int, SQLiteField>> _paramKeyNameToParamIndex = new Dictionary<string, KeyValuePair<int, SQLiteField>>(StringComparer.InvariantCultureIgnoreCase);

		public SQLitePreparedTableCommand(SqliteCommand command)
		{
			_command = command;
		}

		public int SettedParametersCounter
		{
			get { return _settedParametersCounter; }
		}

		public int UnsettedValuesCounter
		{
			get { return _unsettedParametersCounter; }
		}

		public void ResetSettedParameterCounter()
		{
			_settedParametersCounter = 0;
			_unsettedParametersCounter = 0;
		}

		public bool IsAllParametersSetted
		{
			get
			{
				// The check uses >= because the same key may be set more than once, and each set
				// adds to the counter.
				return (SettedParametersCounter >= _command.Parameters.Count);
			}
		}

		public SqliteCommand Command
		{
			get
			{
				return _command;
			}
		}

		#region Add parameteres for template

		public void AddParameters(SQLiteField field)
		{
			// With no prefix, the field keeps its own name as the key.
			AddParameters(field, string.Empty);
		}

		/// <summary>
		/// Add parameters to query
		/// </summary>
		/// <param name="field"></param>
		/// <param name="paramNamePrefix">For example "_1_3_"</param>
		public void AddParameters(SQLiteField field, string paramNamePrefix)
		{
			// For example, prefix "_1_3_" and field Barcode register the copy returned by GetCopy,
			// named "_1_3_Barcode". This lets the same field be bound several times without key
			// clashes.
			if (!string.IsNullOrEmpty(paramNamePrefix))
			{
				field = field.GetCopy(paramNamePrefix + field.FieldName);
			}
			AddParameter(field, field.FieldName);
			if (field.IsCaseInsensitiveLike)
			{
				AddParameter(field, field.CaseInsensitiveFieldName);
			}
		}

		public void AddParameter(SQLiteField field, string paramKeyName)
		{
			// The index is read right after Add, so it is the position of the parameter just
			// appended.
			_command.Parameters.Add(field.CreateParameter(true));
			_paramKeyNameToParamIndex[paramKeyName] = new KeyValuePair<int, SQLiteField>(_command.Parameters.Count - 1, field);
		}

		#endregion

		#region SetValueParameters

		/// <summary>
		/// Set raw parameter (for without net value values)
		/// </summary>
		/// <param name="paramKeyName"></param>
		/// <param name="dbParamterType"></param>
		/// <param name="value"></param>
		/// <returns>Count of set values</returns>
		public int SetRawParameter(string paramKeyName, DbType dbParamterType, object value)
		{
			KeyValuePair<int, SQLiteField> pair;
			// An unknown key returns 0 and, unlike the row setter, does not count as unset.
			if (!_paramKeyNameToParamIndex.TryGetValue(paramKeyName, out pair))
			{
				return 0;
			}

			// Only this setter sets DbType explicitly, and the value is stored without conversion.
			_command.Parameters[pair.Key].DbType = dbParamterType;
			_command.Parameters[pair.Key].Value = value;
			_settedParametersCounter++;
			return 1;
		}

		/// <summary>
		/// Set value for parameter
		/// </summary>
		/// <param name="paramKeyName"></param>
		/// <param name="value"></param>
		/// <returns>Count of set values</returns>
		public int SetNetValueParameter(string paramKeyName, object value)
		{
			int settedValuesCount = 0;
			KeyValuePair<int, SQLiteField> pair;
			if (!_paramKeyNameToParamIndex.TryGetValue(paramKeyName, out pair))
			{
				return settedValuesCount;
			}

			settedValuesCount++;
			_settedParametersCounter++;

			// Only the main parameter is filled here; merge and case-insensitive companions are
			// left as they were.
			_command.Parameters[pair.Key].Value = SQLiteField.NetValueToSQLite(value);

			return settedValuesCount;
		}

		#endregion

		#region SetFieldValue

		public int SetNetValueParameters(SQLiteFieldValue fieldValue, SQLiteTable.InsertType type)
		{
			return SetNetValueParameters(fieldValue.FieldName, fieldValue.FieldValue, type);
		}

		private int SetNetValueParameters(string paramKeyName, object value, SQLiteTable.InsertType type)
		{
			int settedValuesCount = 0;
			KeyValuePair<int, SQLiteField> pair;
			if (!_paramKeyNameToParamIndex.TryGetValue(paramKeyName, out pair))
			{
				// A field value with no registered parameter is counted as unset, not treated as
				// an error.
				_unsettedParametersCounter++;
				return settedValuesCount;
			}

			settedValuesCount++;
			_settedParametersCounter++;

			_command.Parameters[pair.Key].Value = SQLiteField.NetValueToSQLite(value);

			// A merge insert also fills the __merge__ companion when one was registered. If it is
			// absent, nothing is counted as unset.
			if (type == SQLiteTable.InsertType.Merge)
			{
				string indexParamName = MERGE_PARAM_NAME_PREFIX_FOR_INTEGERS + paramKeyName;
				KeyValuePair<int, SQLiteField> forIndexPair;
				if (_paramKeyNameToParamIndex.TryGetValue(indexParamName, out forIndexPair))
				{
					_command.Parameters[forIndexPair.Key].Value = SQLiteField.NetValueToSQLiteLowerCase(value);

					settedValuesCount++;
					_settedParametersCounter++;
				}
			}

			// Both companions can be filled. For example, a merge on a case-insensitive-like field
			// returns 3 when all three parameters exist.
			if (pair.Value.IsCaseInsensitiveLike)
			{
				KeyValuePair<int, SQLiteField> otherKeyFieldPair;
				if (!_paramKeyNameToParamIndex.TryGetValue(pair.Value.CaseInsensitiveFieldName, out otherKeyFieldPair))
				{
					// A missing case-insensitive companion counts as unset, but the values already
					// filled stay set and are included in the return.
					_unsettedParametersCounter++;
					return settedValuesCount;
				}

				_command.Parameters[otherKeyFieldPair.Key].Value = SQLiteField.NetValueToSQLiteLowerCase(value);
				settedValuesCount++;
				_settedParametersCounter++;
			}
			return settedValuesCount;
		}

		#endregion

		public void Dispose()
		{
			if (_command != null)
				_command.Dispose();
			_command = null;
		}
	}
}
