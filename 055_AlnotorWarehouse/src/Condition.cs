/*
 * Base class for the warehouse conditions. It holds a Not flag that defaults to false.
 * ClassificatorCondition, NewProductCondition, TerminalDocumentCondition and ValueCondition derive
 * from it. It implements ISerializable, and the formatter calls its private constructor with the
 * stored entries.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

using Alnotor.Warehouse;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.Warehouse
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("771deaf6-4f1b-4699-b2db-9523aa25fd04")]
	[ProgId("Alnotor.Warehouse.Condition")]
	
	
	[EntityBind("Alnotor.Warehouse.Condition")]
	[EntityType(EntityTypeCode.XmlObject)]
	[LocalizedName("Condition", "")]
	public class Condition : ISerializable
	{
		// Private fields
		
		private bool not = false;
		
		// Svalka methods
		
		public Condition()
		{
		}

		
		private Condition(SerializationInfo info, StreamingContext context) 
		{
				Hashtable _table = new Hashtable();
				
				foreach (SerializationEntry _current in info)
				{
					_table.Add(_current.Name, _current.Value);
				}
		}

		// Public properties
		
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
		}
		
		public bool Not
		{
			get { return not; }
			set { not = value; }
		}
	}
}
