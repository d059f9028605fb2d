using System;
using System.Collections.Generic;
using Alnotor.DataCollection.Xml;


namespace Alnotor.Platform.Metadata
{
    /// <summary>Описание поля документа</summary>
    public class FieldInfo: FieldInfoBase
    {
		bool _readOnly;

        private string valueTemplate;


        /// <summary>
        /// Attribute names are matched case-insensitively here, after the base class has read its
        /// own attributes.
        /// </summary>
        protected override void ReadValue(string name, string value)
        {
            base.ReadValue(name, value);

            switch (name.ToLower())
            {
                case "valuetemplate":
                    valueTemplate = value;
                    break;

                case "onetimetemplateexecution":
                    // bool.Parse throws on anything but "true" or "false", so a malformed
                    // attribute fails the whole read.
                    this.OneTimeTemplateExecution = bool.Parse(value);
                    break;
            }
        }

        /// <summary>Создает новый объект FieldInfo</summary>
        /// <param name="schema">Схема сериализации</param>
        /// <param name="formater">Форматер из схемы сериализации</param>
        public FieldInfo(XmlSerializationSchema schema, XmlSerializationFormatter formater) : base(schema, formater) { }
        /// <summary>Создает новый объект FieldInfo</summary>
        public FieldInfo()
        {
        }

		/// <summary>Создает новый объект FieldInfo</summary>
		/// <param name="name">Имя поля</param>
		/// <param name="fieldType">Тип поля</param>
		public FieldInfo(string name, FieldTypeCode fieldType) : base(name, fieldType) { }

		/// <summary>Создает новый объект FieldInfo</summary>
		/// <param name="name">Имя поля</param>
		/// <param name="fieldType">Тип поля</param>
		/// <param name="standard">Признак того, что поле стандартное (не будет отображаться в списке неопознанных полей)</param>
		public FieldInfo(string name, FieldTypeCode fieldType, bool standard) : base(name, fieldType, standard) { }

        /// <summary>способно ли поле выполнить вычисление</summary>
        public bool Computable
        {
            get
            {
                return !string.IsNullOrEmpty(ValueTemplate);
            }
        }

        /// <summary>
        /// A field with a template that re-runs on every change is always read-only, whatever the
        /// stored flag says.
        /// </summary>
        [XmlSerializable(XmlSerializationType.AttributeField)]
		public override bool ReadOnly
		{
			get
			{
				// With a template and OneTimeTemplateExecution set, the value is computed once and
				// can then be edited, so the stored flag decides.
				if (!string.IsNullOrEmpty(ValueTemplate) && !OneTimeTemplateExecution)
					return true;

				return base.ReadOnly;
			}
			internal set
			{
				base.ReadOnly = value;
			}
		}

		/// <summary>Выражение, вычисляющее значение поля</summary>
		public string ValueTemplate
		{
			get
			{
				return valueTemplate;
			}
			// A null assignment is ignored, so an existing template cannot be cleared through this
			// setter; an empty string can still be assigned.
			set
			{
				if (value == null)
					return;

				valueTemplate = value;
			}
		}

        /// <summary>однократное выполнение при вычислении по умолчанию</summary>
        public bool OneTimeTemplateExecution { get; set; }

        /// <summary>Извлекает данные объекта с использованием информации, необходимой для сериализации цели.</summary>
        /// <param name="schema">Описание сериализуемых элементов</param>
        /// <param name="formater">Файл формата XML</param>
        protected override void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            base.WriteObjectData(schema, formater);

            // Both attributes are written after the base attributes, so a reader sees base data
            // first.
            formater.WriteAttribute(schema, "oneTimeTemplateExecution", this.OneTimeTemplateExecution, false);
            formater.WriteAttribute(schema, "valueTemplate", this.ValueTemplate, false);
        }
    }

    /// <summary>Коллекция описаний полей</summary>
    public class FieldInfoCollection : FieldInfoCollection<FieldInfo>
    {
        /// <summary>Создает новый объект FieldInfoCollection</summary>
        public FieldInfoCollection()
        {
        }

		/// <summary>Создает новый объект FieldInfoCollection</summary>
		/// <param name="fields">Перечисление описаний добавляемых полей</param>
		public FieldInfoCollection(IEnumerable<FieldInfo> fields)
        {
            this.AddRange(fields);
        }

        /// <summary>Создает новый объект FieldInfoCollection</summary>
        /// <param name="schema">Схема сериализации</param>
        /// <param name="formater">Форматер из схемы сериализации</param>
        public FieldInfoCollection(XmlSerializationSchema schema, XmlSerializationFormatter formater) : base(schema, formater) { }
    }

    /// <summary>Описывает поле 128 ШК</summary>
    public class Ean128FieldInfo: FieldInfo
    {
        /// <summary>Создает новый объект Ean128FieldInfo</summary>
        public Ean128FieldInfo()
        {
        }

        /// <summary>Создает новый объект Ean128FieldInfo</summary>
        /// <param name="name">Имя поля</param>
        /// <param name="fieldType">Тип поля</param>
        public Ean128FieldInfo(string name, FieldTypeCode fieldType): base(name, fieldType) { }

        /// <summary>Создает новый объект Ean128FieldInfo</summary>
        /// <param name="schema">Схема сериализации</param>
        /// <param name="formater">Форматер из схемы сериализации</param>
        public Ean128FieldInfo(XmlSerializationSchema schema, XmlSerializationFormatter formater) : base(schema, formater) { }

        /// <summary>
        /// Keeps the symbolic text read from XML so that it is written back unchanged; it is
        /// cleared whenever a numeric AI is set.
        /// </summary>
        private string eanAICompat;//For old Version 

        /// <summary>
        /// -1 means no AI; any negative value read from XML is clamped to it.
        /// </summary>
        private int eanAI = -1;
        /// <summary>Идентификатор AI в 128 ШК</summary>
        public int EanAI
        {
            get { return eanAI; }
            // The cached text is dropped only on a real change, so assigning the same number keeps
            // the original spelling on write.
            set
            {
                if (eanAI != value)
                {
                    eanAI = value;
                    eanAICompat = null;
                }
            }
        }

        protected override void ReadValue(string name, string value)
        {
            base.ReadValue(name, value);

			// Unlike FieldInfo, this name match is case-sensitive.
			if (name == "eanAI")
			{
				int intValue;
				if (int.TryParse(value, out intValue))
				{
					// For example, "-5" is stored as -1, the same as no AI.
					if (intValue < -1)
						intValue = -1;

					this.eanAI = intValue;
					this.eanAICompat = null;
					return;
				}

				// "None" is checked before the enum parse and keeps its text, so it round-trips as
				// "None" rather than being omitted.
				if (string.Equals(value, "None", StringComparison.OrdinalIgnoreCase))
				{
					this.eanAI = -1;
					this.eanAICompat = value;
					return;
				}

				Alnotor.Barcoding.Ean128AI intEnum;
				// Text that is neither a number, "None" nor an enum name is ignored, and the
				// previous value stays.
				if (Enum.TryParse(value, out intEnum))
				{
					this.eanAI = Barcoding.Ean128.ConvertFromEnum(intEnum);
					this.eanAICompat = value;
				}
			}
        }

        protected override void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            base.WriteObjectData(schema, formater);

            // Cached text wins over the number; with no text and a negative AI the attribute is
            // left out entirely.
            if (!string.IsNullOrEmpty(this.eanAICompat))
            {
                formater.WriteAttribute(schema, "eanAI", this.eanAICompat);
            }
            else if (this.eanAI >= 0)
            {
                formater.WriteAttribute(schema, "eanAI", this.eanAI);
            }
        }
    }
}
