/*
 * Extends its FieldInfo base with a single ReturnNull flag and carries that flag through the
 * base's XML read and write path.
 */
using System;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Common;
using Alnotor.DataCollection.Xml;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Alnotor.Warehouse
{
	#region ReturnFieldInfo
	/// <summary>
	/// Информация о возвращаемом поле коллекции
	/// </summary>
	[EntityType(EntityTypeCode.Value),
	EntityBind("Alnotor.Warehouse.ReturnFieldInfo"),
	Guid("C58CDEC7-AC61-48CA-89F0-CCDF947AA25F"),
	ComVisible(true),
	ProgIdAttribute("Alnotor.Warehouse.ReturnFieldInfo"),
	ClassInterface(ClassInterfaceType.AutoDual),
	]
	public class ReturnFieldInfo : FieldInfo, IXmlSelfSerializable
	{
		/// <summary>
		/// Defaults to false. C# field initializers run before the base constructor, so this
		/// default is already set before any ReadValue call the base makes.
		/// </summary>
		private bool returnNull=false;

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public ReturnFieldInfo() : base()
		{}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		protected override void ReadValue(string name, string value)
		{
			// Only the returnNull name is handled here, and every other name goes to the base
			// reader.
			if (name == "returnNull")
			{
				if (!String.IsNullOrEmpty(value))
				{
					// A null or empty value keeps the current setting. Text other than true or
					// false, in any letter case, makes Boolean.Parse throw FormatException.
					returnNull = Boolean.Parse(value);
				}
			}
			else
			{
				base.ReadValue(name, value);
			}
		}

		#region Serialization methods

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public ReturnFieldInfo(XmlSerializationSchema schema, XmlSerializationFormatter formater) : base(schema, formater)
		{
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public override void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			base.WriteObjectData(schema, formater);
			// Written after the base data, under the same name that ReadValue matches.
			formater.WriteAttribute(schema, "returnNull", returnNull, false);
		}
		#endregion

		/// <summary>
		/// == REFLECTION ==
		/// Возвращать ли пустое значение поля
		/// </summary>
		[TypeConverterAttribute("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool ReturnNull
		{
			get { return returnNull; }
			set { returnNull = value; }
		}

	}
	#endregion
}
