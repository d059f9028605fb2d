/*
 * Extends an RFID tag with named custom fields through IExpandable. The constructors only pass
 * through to the base tag. Reading or writing a field by name first looks for an instance property
 * with that name on this class via reflection, ignoring case. If no property matches, the call
 * falls back to a private Expandable whose field definitions come from Environment.CommonFields.
 */
using System;
using System.Reflection;
using MelleVia;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Compact
{
	public class RfidTagExpandable : RfidTag, IExpandable
	{
		public RfidTagExpandable(RfidReader reader, int antennaId, int rssi, string tagId, ushort pc) : base(reader, antennaId, rssi, tagId, pc)
		{
		}

		public RfidTagExpandable(ObjectIdentity oi) : base(oi)
		{
		}

		public RfidTagExpandable(string tagId) : base(tagId)
		{
		}

		/// <summary>
		/// The reader arrives as object and is cast to RfidReader; any other non-null type throws
		/// InvalidCastException.
		/// </summary>
		public RfidTagExpandable(object reader, int antennaId, int rssi, string tagId, ObjectIdentity epcuii) : base((RfidReader)reader, antennaId, rssi, tagId, epcuii)
		{
		}

		//
		// Custom fields interaction
		//

		// Вспомогательный класс, чтобы тут не писать статические методы для IExpandable для каждого конкретного класса
		// Код тривиальный, по образцу который есть у всех узлов модели данных

		private class PrivateExpandable : Expandable
		{
			public override FieldInfo GetAssociatedFieldInfo(string fieldName)
			{
				// Definitions are resolved against the common field set; without one, no field is
				// associated.
				if (Environment.CommonFields != null)
					return Environment.CommonFields.FindByFieldName(fieldName);
				return null;
			}
		}

		/// <summary>
		/// Each tag owns its own instance, so custom field values are kept per tag.
		/// </summary>
		private PrivateExpandable privateExpandable = new PrivateExpandable();

		public FieldValueCollection Fields
		{
			get { return privateExpandable.Fields; }
		}

		public PropertyInfo GetProperty(string propertyName, FieldInfoCollection declaredFields)
		{
			return privateExpandable.GetProperty(propertyName, declaredFields);
		}

		public PropertyInfo[] GetProperties(FieldInfoCollection declaredFields)
		{
			return privateExpandable.GetProperties(declaredFields);
		}

		public object GetField(string fieldName)
		{
			PropertyInfo exists = typeof(RfidTagExpandable).GetProperty(fieldName, BindingFlags.Instance | BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.NonPublic);
			if (exists != null)
				return exists.GetValue(this, null);
			else
				return privateExpandable.GetField(fieldName);
		}

		public void SetField(string fieldName, object value)
		{
			PropertyInfo exists = typeof(RfidTagExpandable).GetProperty(fieldName, BindingFlags.Instance | BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.NonPublic);
			// The incoming value is converted to the property's type before assignment; names with
			// no matching property go to the custom field store unconverted.
			if (exists != null)
				exists.SetValue(this, Alnotor.DataCollection.Convertion.Convert(value, exists.PropertyType), null);
			else
				privateExpandable.SetField(fieldName, value);
		}
	}
}
