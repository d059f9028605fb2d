using System;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Platform.Metadata
{
	/// <summary>Коллекция описаний объединенных полей</summary>
	public class CommonFieldInfoCollection : FieldInfoCollection<CommonFieldInfo>
	{
		/// <summary>Создает новый объект FieldInfoCollection</summary>
		public CommonFieldInfoCollection()
		{
		}

		/// <summary>Создает новый объект FieldInfoCollection</summary>
		/// <param name="schema">Схема сериализации</param>
		/// <param name="formater">Форматер из схемы сериализации</param>
		public CommonFieldInfoCollection(XmlSerializationSchema schema, XmlSerializationFormatter formater) : base(schema, formater)
		{ }
	}

	/// <summary>Хэлпер, специально созданный для работы с CommonFieldInfo. Позволяет автоматически корректно типизировать экземпляры CommonFieldInfo в CommonFieldInfoCollection, а также без проблем обрабатывает подклассы</summary>
	class CommonFieldsSerializationHelper : DefaultHelper
	{
		/// <summary>
		/// A plain FieldInfoCollection is read as CommonFieldInfoCollection, and plain FieldInfo
		/// items are allowed in it as well.
		/// </summary>
		public override XmlSerializationSchema GetSerializationSchema(Type objectType)
		{
			if (objectType == typeof(FieldInfoCollection))
				objectType = typeof(CommonFieldInfoCollection);

			var schema = base.GetSerializationSchema(objectType);

			// Adding the item type is skipped when it is already there, so repeated schema
			// requests do not register it twice.
			if (objectType == typeof(CommonFieldInfoCollection) && !schema.ContainsItemType(typeof(FieldInfo)))
				schema.AddItemType(typeof(FieldInfo));

			return schema;
		}
	}

	/// <summary>Описывает одно поле документа</summary>
	public class CommonFieldInfo : FieldInfo
	{
		/// <summary>Создает новый объект CommonFieldInfo</summary>
		public CommonFieldInfo()
		{
		}

		/// <summary>
		/// Defaults to Object when the XML has no fieldOwners attribute.
		/// </summary>
		private FieldOwner _fieldOwners = FieldOwner.Object;
		/// <summary>Определяет объекты, к которым относится это поле</summary>        
		public FieldOwner FieldOwners
		{
			get { return _fieldOwners; }
			set { _fieldOwners = value; }
		}



		/// <summary>Создает новый объект CommonFieldInfo</summary>
		/// <param name="schema">Схема сериализации</param>
		/// <param name="formater">Форматер из схемы сериализации</param>
		public CommonFieldInfo(XmlSerializationSchema schema, XmlSerializationFormatter formater) : base(schema, formater)
		{ }

		protected override void ReadValue(string name, string value)
		{
			base.ReadValue(name, value);
			FieldOwner fieldOwners;
			// An unrecognised owner value is ignored, so the default or earlier value remains.
			if (name == "fieldOwners" && Enum.TryParse<FieldOwner>(value, out fieldOwners))
				_fieldOwners = fieldOwners;
		}

		protected override void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			base.WriteObjectData(schema, formater);
			formater.WriteAttribute(schema, "fieldOwners", this.FieldOwners, false);
		}
	}
}
