/*
 * Describes conditions edited in a designer. Condition carries a negation flag and helpers for
 * text wrapped in braces. ValueCondition adds two string operands, a comparison kind and a data
 * type. The comparison kind and data type are stored as enums but exposed as strings, which are
 * parsed without regard to case when set. ToString renders the condition as text such as A == "B":
 * braces are stripped from both operands, and the second operand is quoted only for String data
 * without a brace.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using System.Xml.Serialization;

namespace Alnotor.Warehouse 
{
	[EntityBind("Alnotor.Warehouse.Condition")]
	[EntityType( EntityTypeCode.EntityCode )]
	[ProgId("Alnotor.Warehouse.Condition")]
	[Guid("771deaf6-4f1b-4699-b2db-9523aa25fd04")]
	[ClassInterface(ClassInterfaceType.AutoDual)]	
	[LocalizedName("Condition", "")]
	public class Condition
	{
		private bool not = false;

		public Condition() : base() 
		{
		}

		#region Serialization support
		private Condition(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) 
		{
			Hashtable props = new Hashtable();
			foreach (System.Runtime.Serialization.SerializationEntry entry in info) props.Add(entry.Name, entry.Value);
		}
		#endregion

		/// <summary>
		/// Returns true if an opening brace appears anywhere, even without a closing one. It throws
		/// on null, which is why ToString passes an empty string in place of null.
		/// </summary>
		public bool HasBrackets(string strIn)
		{
			int pos1 = strIn.IndexOf('{');
			if (pos1 != -1)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Returns the text between the first '{' and the next '}' after it, dropping everything
		/// outside them. Without such a pair the input comes back unchanged. Example: "x{abc}y"
		/// gives "abc", while "{abc" stays "{abc".
		/// </summary>
		public string RemoveBrackets(string strIn)
		{
			string result = strIn;
			int pos1 = strIn.IndexOf('{');
			if (pos1 != -1)
			{
				pos1++;
				// The search starts just past the opening brace, so "{}" yields an empty string.
				int pos2 = strIn.IndexOf('}',pos1);
				if (pos2 != -1)
				{
					result = strIn.Substring(pos1, pos2 - pos1);
				}
			}
			return result;
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool Not 
		{
			get { return this.not; }
			set { this.not = value; }
		}
	}

	#region Comparison conditions

	[ProgId("Alnotor.Warehouse.ValueCondition")]
	[Guid("ADF1F257-1420-47ab-8598-A69B9B3FD15E")]
	[ClassInterface(ClassInterfaceType.AutoDual)]	
	[DisplayTypeName("Условие сравнения значений")]
	public class ValueCondition : Condition
	{

		private string firstValue;
		private string secondValue;
		private CompareType conditionType = CompareType.Equals;
		private TypeCode dataType = TypeCode.String;

		public ValueCondition() : base() 
		{
		}

		#region Properties
		/// <summary>
		/// Первое значение для сравнения. Возможно задание значения с помошью шаблона. 
		/// </summary>
		[Editor("Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Первое значение для сравнения. Возможно задание с помощью шаблона.")]				
		public string FirstValue
		{
			get { return firstValue; }
			set { firstValue = value; }
		}

		/// <summary>
		/// Второе значение для сравнения. Возможно задание значения с помошью шаблона. 
		/// </summary>
		[Editor("Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Второе значение для сравнения. Возможно задание с помощью шаблона.")]	
		public string SecondValue
		{
			get { return secondValue; }
			set { secondValue = value; }
		}

		/// <summary>
		/// Представление операции сравнения в виде строки
		/// </summary>
		[Editor("Alnotor.Warehouse.Design.CompareTypeEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter("Alnotor.Warehouse.Design.CompareTypeConverter, Alnotor.ZalvaVik.Design")]
		[Description("Операция сравнения значений.")]
		public string ConditionType
		{
			get { return this.conditionType.ToString(); }
			// Enum.Parse with ignoreCase true accepts, for example, "more" for More. An unknown
			// name throws ArgumentException, and the previous value is kept.
			set { this.conditionType = (CompareType)Enum.Parse(typeof(CompareType), value, true); }
		}
	
		/// <summary>
		/// Представление типа сравниваемых данных в виде строки
		/// </summary>
		[Editor("Alnotor.Warehouse.Design.TypeCodeEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Тип сравниваемых данных. Возможные значения типа: String, Boolean, Int32, Double, DateTime, Object.")]
		public string DataType
		{
			get { return this.dataType.ToString(); }
			// Accepts any TypeCode member name in any case, and throws on an unknown name. Of the
			// data types, only String changes how ToString formats the second operand.
			set { this.dataType = (TypeCode)Enum.Parse(typeof(TypeCode), value, true); }
		}

		#endregion

		public override string ToString()
		{
			string result = "";
			// A null FirstValue is shown as empty.
			result += RemoveBrackets(this.firstValue == null ? "" : this.firstValue) + " ";

			// A comparison kind other than these four appends no operator, leaving only the spaces
			// between the operands.
			switch (this.conditionType) 
			{
				case CompareType.Equals: 
					result += "==" ;
					break;
				case CompareType.NotEquals: 
					result += "!=" ;
					break;
				case CompareType.More: 
					result += ">" ;
					break;
				case CompareType.Less: 
					result += "<" ;
					break;
			}
			// Braced text is treated as written as-is, so only String data without a brace is
			// quoted. Example: with FirstValue "{Qty}" and SecondValue "abc", the result is Qty ==
			// "abc"; with SecondValue "{Name}", it is Qty == Name.
			if ((this.dataType == TypeCode.String) && (!HasBrackets(this.secondValue == null ? "" : this.secondValue)))
			{
				result += " " + "\"" + RemoveBrackets(this.secondValue == null ? "" : this.secondValue) + "\"";
			}
			else
			{
				result += " " + RemoveBrackets(this.secondValue == null ? "" : this.secondValue);
			}
			return result;
		}
	}
	#endregion
}
