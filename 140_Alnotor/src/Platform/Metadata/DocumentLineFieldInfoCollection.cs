using Alnotor.DataCollection.Xml;

namespace Alnotor.Platform.Metadata
{
    /// <summary>Коллекция описаний полей строки документа</summary>
    public class DocumentLineFieldInfoCollection : FieldInfoCollection<DocumentLineFieldInfo>
    {
        /// <summary>Создает новый объект DocumentLineFieldInfoCollection</summary>
        public DocumentLineFieldInfoCollection()
        {
        }

        /// <summary>Создает новый объект DocumentLineFieldInfoCollection</summary>
        /// <param name="schema">Схема сериализации</param>
        /// <param name="formater">Форматер из схемы сериализации</param>
        public DocumentLineFieldInfoCollection(XmlSerializationSchema schema, XmlSerializationFormatter formater): base(schema, formater){}
    }

	/// <summary>Описывает одно поле документа</summary>
	public class DocumentLineFieldInfo : Ean128FieldInfo
	{
		/// <summary>Создает новый объект DocumentLineFieldInfo</summary>
		public DocumentLineFieldInfo()
		{
		}

		/// <summary>Создает новый объект DocumentLineFieldInfo</summary>
		/// <param name="name">Имя поля</param>
		/// <param name="fieldType">Тип поля</param>
		public DocumentLineFieldInfo(string name, FieldTypeCode fieldType): base(name, fieldType) {}


        private bool _indexed;
        /// <summary>Создает индекс для этого поля</summary>
        public bool Indexed
        {
            get { return _indexed; }
            set { _indexed = value; }
        }

		/// <summary>Создает новый объект DocumentLineFieldInfo</summary>
		/// <param name="schema">Схема сериализации</param>
		/// <param name="formater">Форматер из схемы сериализации</param>
		public DocumentLineFieldInfo(XmlSerializationSchema schema, XmlSerializationFormatter formater) : base(schema, formater) { }


		protected override void ReadValue(string name, string value)
		{
			base.ReadValue(name, value);
			// "isSQLIndex" is read as a synonym for "indexed", but only "indexed" is written back.
			if (name == "isSQLIndex" || name == "indexed")
                _indexed = bool.Parse(value);
		}

        protected override void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            base.WriteObjectData(schema, formater);

            formater.WriteAttribute(schema, "indexed", this.Indexed, false);
      }
	}
}
