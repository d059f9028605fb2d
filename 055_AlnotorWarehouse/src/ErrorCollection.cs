using System;
using System.Collections;
using System.Data;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Reflection;
using System.Runtime.InteropServices;

using Alnotor.Warehouse;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;



namespace Alnotor.Warehouse
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("Alnotor.Warehouse.ErrorCollection")]
	
	
	[EntityType(EntityTypeCode.XmlCollection)]
	[LocalizedName("Error[]", "")]
	public class ErrorCollection : ThreadSafeCollection<Error>, ISerializable
	{
		// Svalka methods
		
		public ErrorCollection()
		{
		}

		
		/// <summary>
		/// Items go straight into the private CollectionBase field "list", so no Add logic or
		/// change notification runs. This relies on that base field name. The count entry is read
		/// and converted but never applied.
		/// </summary>
		private ErrorCollection(SerializationInfo info, StreamingContext context)
			
		{
			Array _items = info.GetValue("_items", typeof(object)) as Array;
			int _count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
			System.Reflection.FieldInfo _field = typeof(CollectionBase).GetField("list", BindingFlags.Instance | BindingFlags.NonPublic);
			_field.SetValue(this, new ArrayList(_items));
		}

		
		/// <summary>
		/// The pair of entries written here must match the names the private constructor reads.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_items", ToArray());
			info.AddValue("_count", Count);
		}
		
		/// <summary>
		/// Always returns a new collection, never null. Items are compared with ==, so a null id
		/// matches errors whose Id is null.
		/// </summary>
		public ErrorCollection FindById(string id)
		{
			// Return an empty collection when the
			// collection doesn't have any elements
			if (Count == 0)
			{
				// The result is a fresh collection, so callers can change it without touching this
				// one.
				return new ErrorCollection();
			}
			ErrorCollection _result = new ErrorCollection();
			foreach (Error _current in this)
			{
				if (_current.Id == id)
				{
					_result.Add(_current);
				}
			}
			return _result;
		}
		
		public ErrorCollection FindByName(string name)
		{
			// Return an empty collection when the
			// collection doesn't have any elements
			if (Count == 0)
			{
				return new ErrorCollection();
			}
			ErrorCollection _result = new ErrorCollection();
			foreach (Error _current in this)
			{
				if (_current.Name == name)
				{
					_result.Add(_current);
				}
			}
			return _result;
		}
		
		public ErrorCollection FindByBarcode(string barcode)
		{
			// Return an empty collection when the
			// collection doesn't have any elements
			if (Count == 0)
			{
				return new ErrorCollection();
			}
			ErrorCollection _result = new ErrorCollection();
			foreach (Error _current in this)
			{
				if (_current.Barcode == barcode)
				{
					_result.Add(_current);
				}
			}
			return _result;
		}
		
		/// <summary>
		/// Returns every error whose Fatal flag equals the argument. The result can be empty but is
		/// never null.
		/// </summary>
		public ErrorCollection FindByFatal(bool fatal)
		{
			// Return an empty collection when the
			// collection doesn't have any elements
			if (Count == 0)
			{
				return new ErrorCollection();
			}
			ErrorCollection _result = new ErrorCollection();
			foreach (Error _current in this)
			{
				if (_current.Fatal == fatal)
				{
					_result.Add(_current);
				}
			}
			return _result;
		}
		
		public ErrorCollection FindByAskDescription(bool askDescription)
		{
			// Return an empty collection when the
			// collection doesn't have any elements
			if (Count == 0)
			{
				return new ErrorCollection();
			}
			ErrorCollection _result = new ErrorCollection();
			foreach (Error _current in this)
			{
				if (_current.AskDescription == askDescription)
				{
					_result.Add(_current);
				}
			}
			return _result;
		}
		
		public ErrorCollection FindByDescription(string description)
		{
			// Return an empty collection when the
			// collection doesn't have any elements
			if (Count == 0)
			{
				return new ErrorCollection();
			}
			ErrorCollection _result = new ErrorCollection();
			foreach (Error _current in this)
			{
				if (_current.Description == description)
				{
					_result.Add(_current);
				}
			}
			return _result;
		}
	}
}
