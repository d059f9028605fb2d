using System;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	#region BookEntityType

	/// <summary>
	/// A single comparison in a query filter, left operand compared with right operand. It is never
	/// a group and never a bare value.
	/// </summary>
	[EntityType(EntityTypeCode.Other)]
	[EntityBind("Alnotor.Warehouse.QueryItem")]
	public class QueryItem : IQueryElement
	{
		#region Comparison type
		
		/// <summary>
		/// Имена для операций сравнения, в порядке их указания в перечислении ComparisonType
		/// </summary>
		private static readonly string[] _comparisonTypeNames = {
			"==",
			"!=",
			"<",
			">",
			"<=",
			">=",
			"Contains",
			"StartsWith"
		};

		/// <summary>
		/// Тип операции сравнения
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		public ComparisonType Comparison { get; set; }
		
		/// <summary>
		/// Строковое представление типа операции сравнения
		/// </summary>
		public string ComparisonTypeStr
		{
			get
			{
				// An enum value outside the name table, such as one cast from an arbitrary int,
				// yields an empty string instead of throwing.
				int comparisonIndex = (int)this.Comparison;
					
				if (comparisonIndex < 0 || comparisonIndex >= _comparisonTypeNames.Length)
				{
					return string.Empty;
				}
					
				return _comparisonTypeNames[(int)this.Comparison];
			}
		}
		
		#endregion

		private string left;

		/// <summary>
		/// Левое значение.
		/// </summary>
		public string LeftValue
		{
			get { return left; }
			set { left = value; }
		}

		private object right;

		/// <summary>
		/// Right value.
		/// </summary>
		public object RightValue
		{
			get { return right; }
			set { right = value; }
		}
		
		/// <summary>
		/// Возвращает false для QueryItem
		/// </summary>
		public bool IsGroup
		{
			get { return false; }
		}
		
		/// <summary>
		/// Возвращает false для QueryItem
		/// </summary>
		public bool IsValueItem
		{
			get { return false; }
		}

		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public QueryItem()
		{
			
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public QueryItem(string left, ComparisonType comparision, object right)
		{
			this.LeftValue = left;
			this.Comparison = comparision;
			this.RightValue = right;
		}
			
		#endregion
	}
	
	#endregion
}
