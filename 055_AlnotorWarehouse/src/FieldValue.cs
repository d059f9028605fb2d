/*
 * Pairs an additional field's name with its value. Names are interned. Equality compares the name
 * ignoring case and the value through ObjectOp.Equals, and ToString shows the value, or an empty
 * string for null. The transliterated Uni name is resolved lazily from the owning Expandable's
 * FieldInfo, and binary serialization carries only the name.
 */
using System;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Значение поля
	/// </summary>
	[EntityType(EntityTypeCode.Object)]
	[EntityBind("Alnotor.Warehouse.FieldValue")]
	[Summary("Значение дополнительного поля")]
	[LocalizedName("FieldValue")]
	[Guid("754d9092-5199-43b6-adf4-59dba51c7bc3")]
	[ProgId("Alnotor.Warehouse.FieldValue")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class FieldValue : ISerializable
	{
		public FieldValue()
		{
		}

		/// <summary>
		/// The name is interned, so equal names share one string instance.
		/// </summary>
		public FieldValue(string fieldName, object value)
		{
			this.fieldName = String.Intern(fieldName);
			this.value = value;
		}

		string fieldName;
		string _uni;
		object value;

		/// <summary>
		/// Deserialization constructor
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		private FieldValue(SerializationInfo info, StreamingContext context)
		{
			// Restores only fieldName, so Value is null after binary deserialization;
			// GetObjectData likewise writes only the name.
			var dict = new Hashtable();

			var enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				var element = enumerator.Current;
				dict.Add(element.Name, element.Value);
			}

			if (dict.Contains("fieldName"))
				fieldName = Convertion.Convert(dict["fieldName"], typeof(string)) as String;
		}

		/// <summary>
		/// Имя поля
		/// </summary>
		[LocalizedName("FieldName")]
		[Summary("Уникальное имя дополнительного поля.")]
		[Primary]
		public string FieldName
		{
			get { return fieldName; }
			set
			{
				if (fieldName != value)
				{
					fieldName = String.Intern(value);
					OnFieldNameChanged();
				}
			}
		}

		/// <summary>
		/// Computed by the first call that finds _uni empty. It uses the Uni of the matching
		/// FieldInfo when parent is an Expandable that knows the field, and otherwise
		/// ToLowerCamelCaseEngName of the name, with null treated as empty. Later calls return the
		/// cached value whatever parent is passed.
		/// </summary>
		public string GetUni(IExpandable parent)
		{
			if (String.IsNullOrEmpty(_uni))
			{
				var expandable = parent as Expandable;
				if (expandable != null)
				{
					var fieldInfo = expandable.GetAssociatedFieldInfo(fieldName);
					if (fieldInfo != null)
						_uni = fieldInfo.Uni;
					else
						_uni = Translit.ToLowerCamelCaseEngName(fieldName ?? "");
				}
				else
					_uni = Translit.ToLowerCamelCaseEngName(fieldName ?? "");
			}

			return _uni;
		}

		protected virtual void OnFieldNameChanged()
		{

		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (fieldName != null)
				info.AddValue("fieldName", fieldName);
		}

		/// <summary>
		/// Значение поля
		/// </summary>
		public object Value
		{
			get { return value; }
			set { this.value = value; }
		}

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			var other = obj as FieldValue;

			// Equal only to another FieldValue. Names compare ignoring case, so "Qty" and "qty"
			// with equal values are equal.
			return other != null
				&& string.Equals(fieldName, other.fieldName, StringComparison.OrdinalIgnoreCase)
				&& Alnotor.ObjectOp.Equals(value, other.value);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return value?.ToString() ?? "";
		}

		/// <summary>
		/// Клонирование объекта значения поля
		/// </summary>
		/// <returns></returns>
		/// <remarks>
		/// Клон является полностью независимым объектом.
		/// </remarks>
		public FieldValue Clone()
		{
			// Built through the parameterless constructor and direct field writes, so the name is
			// not re-interned and OnFieldNameChanged is not called.
			FieldValue clone = new FieldValue();
			clone.fieldName = fieldName;
			clone.value = this.value; // value помещкнное в объект, - постоянно, а строковые должны быть Interned.
			return clone;
		}
	}
}
