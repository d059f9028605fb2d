/*
 * Condition that stores two string values, a CompareType to compare them with and a TypeCode
 * naming the data type they are to be read as; it only stores these settings.
 */
using System;
using System.Runtime.InteropServices;

using Alnotor.Warehouse;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.Warehouse
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("ADF1F257-1420-47ab-8598-A69B9B3FD15E")]
	[ProgId("Alnotor.Warehouse.ValueCondition")]
	
	public class ValueCondition : Condition
	{
		// Private fields
		
		private string firstValue;
		
		private string secondValue;
		
		/// <summary>
		/// Defaults are Equals and String, while both values start null.
		/// </summary>
		private CompareType conditionType = CompareType.Equals;
		
		private TypeCode dataType = TypeCode.String;
		
		
		// Svalka methods
		
		public ValueCondition()
		{
		}

		// Public properties
		
		public string FirstValue
		{
			get { return firstValue; }
			set { firstValue = value; }
		}
		
		public string SecondValue
		{
			get { return secondValue; }
			set { secondValue = value; }
		}
		
		public CompareType ConditionType
		{
			get { return conditionType; }
			set { conditionType = value; }
		}
		
		public TypeCode DataType
		{
			get { return dataType; }
			set { dataType = value; }
		}
	}
}
