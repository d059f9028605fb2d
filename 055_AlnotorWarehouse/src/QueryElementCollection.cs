/*
 * Holds the child elements of a query tree, such as items, groups and values; QueryItemGroup uses
 * it for its Elements. Its private serialization constructor puts the stored "_items" array back
 * by reflection.
 */
using Alnotor.Collections;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Serialization;


namespace Alnotor.Warehouse
{
    #region BookEntityType
    

    [EntityType(EntityTypeCode.Other)]
	[EntityBind("Alnotor.Warehouse.QueryElementCollection")]
	public class QueryElementCollection : ThreadSafeCollection<IQueryElement>
	{
        #region Constructors
		#region Constructor - 1 empties constructor
		public QueryElementCollection() : base()
		{
		}
		#endregion Constructor – 1 empties constructor

		#region Constructor - 2 specialize constructor for serialization with the BinaryFormatter
		/// <summary>
		/// Specialize constructor for serialization with the BinaryFormatter
		/// </summary>
		private QueryElementCollection(SerializationInfo info, StreamingContext context)
			: base()
		{
			// Restore data field with correct type
			Array dataSourceArray = info.GetValue("_items", typeof(object)) as Array;
			int dataSourceArrayCount = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

			// Fill collection
			System.Reflection.FieldInfo dataSourceFieldInfo = typeof(CollectionBase).GetField("list", BindingFlags.Instance | BindingFlags.NonPublic);
			// Fills CollectionBase's private "list" field directly, so the items return in stored
			// order without going through Add.
			dataSourceFieldInfo.SetValue(this, new ArrayList(dataSourceArray));
		}
		#endregion
        #endregion Constructors
    }

	#endregion
}
