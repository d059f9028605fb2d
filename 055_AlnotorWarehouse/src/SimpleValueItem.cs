using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	#region BookEntityType
	

	/// <summary>
	/// A literal operand in a query. Its Value may itself be an IQueryElement, which
	/// QueryItemGroup.Reduce unwraps when it flattens a group.
	/// </summary>
	[EntityType(EntityTypeCode.Other)]
	[EntityBind("Alnotor.Warehouse.SimpleValueItem")]
	public class SimpleValueItem : IQueryElement
	{
		/// <summary>
		/// Возвращает false для SimpliValueItem
		/// </summary>
		public bool IsGroup
		{
			get { return false; }
		}
		
		/// <summary>
		/// Возвращает true для SimpliValueItem
		/// </summary>
		public bool IsValueItem
		{
			get { return true; }
		}
		
		/// <summary>
		/// Значение
		/// </summary>
		public object Value { get; set; }

		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public SimpleValueItem()
		{

		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public SimpleValueItem(object value)
		{
			this.Value = value;
		}

		#endregion
	}

	#endregion
}
