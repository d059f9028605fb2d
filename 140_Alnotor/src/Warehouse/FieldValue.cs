/*
 * Holds one named value: a field name passed through string.Intern and an arbitrary object.
 * Equality compares names without regard to case and compares values through ObjectOp.Equals. For
 * XML the name is written as a "fieldName" attribute and the value as a "Value" node, and the
 * schema/formatter constructor reads them back in that order.
 */
using System;
using System.Runtime.InteropServices;

using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
	[LocalizedName( "FieldValue", "" )]
    [EntityType(EntityTypeCode.BaseEntity)]
	[EntityBind( "Alnotor.Warehouse.FieldValue" )]
	[System.Diagnostics.DebuggerDisplay( "{FieldName} = {Value}" )]
	[Guid( "754d9092-5199-43b6-adf4-59dba51c7bc3" )]
	public class FieldValue : IXmlSelfSerializable
	{
		[System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
		private string fieldName;

		[System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
		public object value;

		/// <summary>
		/// ctor
		/// </summary>
		public FieldValue()
		{
		}

		/// <summary>
		/// ctor
		/// </summary>
		public FieldValue( string fieldName, object value )
		{
			// Interning lets equal names share one string instance. string.Intern throws
			// ArgumentNullException on null, so this constructor needs a non-null name.
			this.fieldName = string.Intern( fieldName );
			this.value = value;
		}

		/// <summary>
		/// Имя поля.
		/// </summary>
		[LocalizedName( "FieldName", "" )]
        [PrimaryAttribute()]
		public string FieldName
		{
			get { return fieldName; }
			set
			{
				// The check is ordinal and case-sensitive, so renaming "Qty" to "qty" stores the
				// new name and raises OnFieldNameChanged, while assigning the same name again does
				// nothing.
				if( fieldName != value )
				{
					fieldName = string.Intern( value );
					OnFieldNameChanged();
				}
			}
		}
		/// <summary>
		/// Свойство FieldName было изменено.
		/// </summary>
		protected virtual void OnFieldNameChanged()
		{}

		/// <summary>
		/// Ссылка на значение.
		/// </summary>
		public object Value
		{
			get { return value; }
			set { this.value = value; }
		}

		public override bool Equals( object obj )
		{
			if( obj == null ) return false;

			FieldValue fv = obj as FieldValue;
			if( fv == null ) return false;

			// Names match regardless of case, so "Qty" holding 1 equals "QTY" holding 1.
			return string.Equals( fieldName, fv.fieldName, StringComparison.OrdinalIgnoreCase ) &&
				ObjectOp.Equals( value, fv.value );
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// A null value prints as an empty string, never as null.
			return value?.ToString() ?? "";
		}

		public FieldValue Clone()
		{
			// The object initializer writes the fields directly, so OnFieldNameChanged is not
			// raised, and the copy shares the same value reference.
			return new FieldValue() { fieldName = fieldName, value = value };
		}

		public void WriteObjectData( XmlSerializationSchema schema, XmlSerializationFormatter formater )
		{
			formater.WriteAttribute( schema, "fieldName", fieldName, false );
			formater.WriteNode( schema, "Value", value );
		}

		public FieldValue( XmlSerializationSchema schema, XmlSerializationFormatter formater )
		{
			// Reads happen in the same order that WriteObjectData writes them: the attribute
			// first, then the "Value" node.
			fieldName = formater.ReadAttribute( schema, "fieldName", false );
			value = formater.ReadNode(this, schema, "Value", false);
		}
	}
}
