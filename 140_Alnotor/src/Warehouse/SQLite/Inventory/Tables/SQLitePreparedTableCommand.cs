/*
 * Wraps a SqliteCommand and maps parameter key names, ignoring case, to each parameter's position
 * in the command's parameter list together with the field that made it. Parameters are registered
 * first with AddParameters or AddParameter. Each row's values are then filled through the Set
 * methods, which count the parameters filled and the field values that found no parameter.
 * ResetSettedParameterCounter clears both counters between rows. IsAllParametersSetted compares
 * the filled count with the parameter count, and Dispose releases the command.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Alnotor.Warehouse.SQLite;
using Mono.Data.Sqlite;

namespace Alnotor.Warehouse.SQLite.Inventory.Tables
{
	public class SQLitePreparedTableCommand : IDisposable
	{
		int _settedParametersCounter = 0;
		int _unsettedParametersCounter = 0;
		SqliteCommand _command = null;
		/// <summary>
		/// Each value holds an index into Parameters and the field. Keys compare without case, and
		/// adding a key again points it at the newest parameter.
		/// </summary>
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
				// The check uses >= because setting the same key twice counts twice. For example,
				// a case-insensitive-like field adds two parameters, and one SetNetValueParameters
				// call fills both, giving 2 against a Count of 2.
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
			AddParameter(field, field.FieldName);
			// A case-insensitive-like field gets a second parameter keyed by
			// CaseInsensitiveFieldName, and SetNetValueParameters fills it through
			// NetValueToSQLiteLowerCase.
			if (field.IsCaseInsensitiveLike)
			{
				AddParameter(field, field.CaseInsensitiveFieldName);
			}
		}

		public void AddParameter(SQLiteField field, string paramKeyName)
		{
			_command.Parameters.Add(field.CreateParameter());
			// The index is read right after Add, so it is the position of the parameter just
			// appended.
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
			// An unknown key is ignored and returns 0 without touching either counter.
			if (!_paramKeyNameToParamIndex.TryGetValue(paramKeyName, out pair))
			{
				return 0;
			}

			// Only this setter sets DbType, and it stores the value without conversion.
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

			// Only the main parameter is filled; a lowercase companion parameter is left as it
			// was.
			_command.Parameters[pair.Key].Value = SQLiteField.NetValueToSQLite(value);

			return settedValuesCount;
		}

		#endregion

		#region SetFieldValue

		public int SetNetValueParameters(SQLiteFieldValue fieldValue)
		{
			return SetNetValueParameters(fieldValue.FieldName, fieldValue.FieldValue);
		}

		private int SetNetValueParameters(string paramKeyName, object value)
		{
			int settedValuesCount = 0;
			KeyValuePair<int, SQLiteField> pair;
			if (!_paramKeyNameToParamIndex.TryGetValue(paramKeyName, out pair))
			{
				// A field value with no matching parameter is counted as unset instead of raising
				// an error.
				_unsettedParametersCounter++;
				return settedValuesCount;
			}

			settedValuesCount++;
			_settedParametersCounter++;
			_command.Parameters[pair.Key].Value = SQLiteField.NetValueToSQLite(value);

			if (pair.Value.IsCaseInsensitiveLike)
			{
				KeyValuePair<int, SQLiteField> otherKeyFieldPair;
				// If the companion key is missing, the main value is already set, so the call
				// returns 1 and counts one unset value.
				if (!_paramKeyNameToParamIndex.TryGetValue(pair.Value.CaseInsensitiveFieldName, out otherKeyFieldPair))
				{
					_unsettedParametersCounter++;
					return settedValuesCount;
				}

				// The companion gets NetValueToSQLiteLowerCase of the same value, so a fully
				// registered case-insensitive field returns 2.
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
