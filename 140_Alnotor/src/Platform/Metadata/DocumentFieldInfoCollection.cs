using Alnotor.DataCollection.Xml;

namespace Alnotor.Platform.Metadata
{
    /// <summary>Коллекция описаний полей заголовка документа</summary>
    public class DocumentFieldInfoCollection : FieldInfoCollection<DocumentFieldInfo>
    {
        /// <summary>Создает новый объект DocumentFieldInfoCollection</summary>
        public DocumentFieldInfoCollection()
        {
        }

        /// <summary>Создает новый объект DocumentFieldInfoCollection</summary>
        /// <param name="schema">Схема сериализации</param>
        /// <param name="formater">Форматер из схемы сериализации</param>
        public DocumentFieldInfoCollection(XmlSerializationSchema schema, XmlSerializationFormatter formater) : base(schema, formater) { }
    }

	/// <summary>Описывает одно поле документа</summary>
	public class DocumentFieldInfo : FieldInfo
	{
		/// <summary>Создает новый объект DocumentFieldInfo</summary>
		public DocumentFieldInfo()
		{
		}

		/// <summary>Создает новый объект DocumentFieldInfo</summary>
		/// <param name="name">Имя поля</param>
		/// <param name="fieldType">Тип поля</param>
		public DocumentFieldInfo(string name, FieldTypeCode fieldType): base(name, fieldType) {}

		/// <summary>Создает новый объект DocumentFieldInfo</summary>
		/// <param name="name">Имя поля</param>
		/// <param name="fieldType">Тип поля</param>
		/// <param name="standard">Признак того, что поле стандартное (не будет отображаться в списке неопознанных полей)</param>
		public DocumentFieldInfo(string name, FieldTypeCode fieldType, bool standard) : base(name, fieldType, standard) {}

		/// <summary>Создает новый объект DocumentFieldInfo</summary>
		/// <param name="schema">Схема сериализации</param>
		/// <param name="formater">Форматер из схемы сериализации</param>
		public DocumentFieldInfo(XmlSerializationSchema schema, XmlSerializationFormatter formater) : base(schema, formater) { }
	}
}
