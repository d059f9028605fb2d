/*
 * Keeps a case-insensitive table from reserved label variable names to the types their values must
 * have, and converts values to those types with Convertion.Convert. It can check one value,
 * parallel name and value arrays, or every registered name in a local scope. Unregistered names
 * and null values are left alone. A failed conversion is logged and the value keeps its original
 * type, so callers never get an exception from these checks.
 */
using Alnotor.DataCollection;
using Alnotor.Parsing;
using System;
using System.Collections.Generic;
using System.Text;

namespace Alnotor.Printing
{
	static class LazenroMexbleHelper
	{
		public const string topKey = "__LblTop__";
		public const string leftKey = "__LblLeft__";
		public const string widthKey = "__LblWidth__";
		public const string heightKey = "__LblHeight__";
		public const string angleKey = "__LblAngle__";
		public const string contrastKey = "__LblContrast__";
		public const string whiteGapKey = "__LblWhiteGap__";
		public const string gapHeightKey = "__LblGapHeight__";
		public const string continuousKey = "__LblContinuous__";
		public const string pageAutoResizeKey = "__LblPageAutoResize__";
		public const string labelName = "__LblName__";

		/// <summary>
		/// The table is shared by all callers, and names are compared ignoring case, so
		/// "__lbltop__" matches topKey.
		/// </summary>
		static Dictionary<string, Type> variableTypes = new Dictionary<string, Type>(StringComparer.InvariantCultureIgnoreCase)
		{
			{ topKey, typeof(int) },
			{ leftKey, typeof(int) },
			{ widthKey, typeof(int) },
			{ heightKey, typeof(int) },
			{ angleKey, typeof(int) },
			{ contrastKey, typeof(int) },
			{ whiteGapKey, typeof(bool) },
			{ gapHeightKey, typeof(int) },
			{ continuousKey, typeof(bool) },
			{ pageAutoResizeKey, typeof(bool) },
			{ labelName, typeof(string) }
		};

		public static void AddToLblVariableTypes(string variableName, Type type)
		{
			// Dictionary.Add throws if the name is already registered in any casing, including the
			// built-in keys.
			variableTypes.Add(variableName, type);
		}

		public static void ChekLblVariableType(string variableName, ref object value)
		{
			if(!variableTypes.ContainsKey(variableName))
				return;
			Type type = variableTypes[variableName];
			if(value == null)
				return;
			// The type must match exactly, so a value of a derived type still goes through
			// conversion.
			if(value.GetType() != type)
			{
				try
				{
					object converted = Convertion.Convert(value, type);
					value = converted;
				}
				catch(Exception ex)
				{
					Log.Write(ex);
				}
			}
		}

		/// <summary>
		/// values must be at least as long as variableNames, and each entry is converted in place
		/// at the same index.
		/// </summary>
		public static void CheckLblVariableTypes(string[] variableNames, object[] values)
		{
			for(int i = 0; i < variableNames.Length; i++)
				ChekLblVariableType(variableNames[i], ref values[i]);
		}

		public static void CheckLblVariableTypes(ILocalScope session)
		{
			foreach(var pair in variableTypes)
			{
				object val = session.GetVariableValue(pair.Key);
				if(val != null && val.GetType() != pair.Value)
				{
					try
					{
						object converted = Convertion.Convert(val, pair.Value);
						session.SetVariableValue(pair.Key, converted);
					}
					catch(Exception ex)
					{
						Log.Write(ex);
					}
				}
			}
		}
	}
}
