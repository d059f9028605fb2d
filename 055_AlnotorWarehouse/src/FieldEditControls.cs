/*
 * Defines the settings of a visual action that asks for a value to put into a document or buffer
 * field, optionally through a list filled by a query, plus a collection type for plain label and
 * textbox lines. The action writes and reads its own XML, each time making an attribute pass and
 * then a node pass over the schema entries. EanAI gets special handling in both directions.
 * Read-only members such as Query and Columns are restored through their backing field or by
 * refilling the existing list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Alnotor.Barcoding;
using Alnotor.Collections;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Execution;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Alnotor.Warehouse
{
    /// <summary>Действие "Ввод значения". Предлагает ввести значение в поле документа или буфера
    /// по ряду условий или развернуть нативный селектор выбора</summary>
    [ClassInterface(ClassInterfaceType.AutoDual), ProgId("Alnotor.Warehouse.FieldEditAction"), Guid( "4C7EF312-102B-4491-B21E-8CB5778F8A2A" )]
    public class FieldEditAction : VisualAction, IXmlSelfSerializable
    {
        /// <summary>Конструктор</summary>
        public FieldEditAction()
        {
        }

		#region Properties for designer
		
		private string welcomeText = "Введите значение:";

		/// <summary>Текст приглашения</summary>
        public string WelcomeText
        {
            get { return welcomeText; }
            set { welcomeText = value; }
        }

        private FieldEditType editType = FieldEditType.DocumentColumn;

		/// <summary>Тип значения</summary>
        public FieldEditType EditType
        {
            get { return editType; }
            set { editType = value; }
        }

        private string fieldName = "";
        /// <summary>Имя поля (куда ввести)</summary>
        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }

		/// <summary>
		/// -1 means no AI is selected. WriteObjectData omits the EanAI attribute while this is
		/// negative, and reading "None" restores -1.
		/// </summary>
		private int eanAI = -1;

		/// <summary>Применительно к ШК: AI штрихкода, если задано, из сканированного значения от наклейки будет выделен только указанный AI</summary>
        public int EanAI
        {
            get { return eanAI; }
            set { eanAI = value; }
        }

        private string format = "";

        /// <summary>
        /// Форматная строка (для дат, iNumbers...)
        /// </summary>
        public string Format
        {
            get { return format; }
            set { format = value; }
        }

	    private SymbolSizeType sizeType;

		/// <summary>Количество символов у вводимого значения</summary>
        public SymbolSizeType SizeType
        {
            get { return sizeType; }
            set { sizeType = value; }
        }

	    private bool rememberPreviousValue;

        /// <summary>Запоминать предыдущее значение</summary>
        public bool RememberPreviousValue
        {
            get { return rememberPreviousValue; }
            set { rememberPreviousValue = value; }
        }

	    private bool showList;

		/// <summary>Признак того, что будет показываться комбобокс</summary>
        public bool ShowList
		{
			get { return showList; }
			set { showList = value; }
		}
    

        private bool showEditBox = true;

		/// <summary>Показывать поле для ввода значения</summary>
        public bool ShowEditBox
        {
            get { return showEditBox; }
            set { showEditBox = value; }
        }

        private string viewItems = "";

		/// <summary>Столбцы списка через точку с запятой. ProductsSKU;ProductsName;PricesPriceValue</summary>
        public string ViewItems
        {
            get { return viewItems; }
            set { viewItems = value; }
        }

        /// <summary>
        /// Created up front so Query does not start out null. It has no setter, so deserialization
        /// replaces this field directly when the stored node holds a DocumentQuery.
        /// </summary>
        private DocumentQuery query = new DocumentQuery();

		/// <summary>Запрос, возвращающий данные</summary>
        [XmlSerializable(XmlSerializationType.Node)]
        public DocumentQuery Query
        {
            get { return query; }
        }

        private string listItemFormat = "";

        /// <summary>Форматная строка позиции списка</summary>
        public string ListItemFormat
        {
            get { return listItemFormat; }
            set { listItemFormat = value; }
        }

        /// <summary>
        /// Has no initializer, so ListCaption is null until set, unlike the other string settings,
        /// which start empty.
        /// </summary>
        private string listCaption;

		/// <summary>Заголовок списка</summary>
        public string ListCaption
        {
			get { return listCaption; }
			set { listCaption = value; }
        }

        /// <summary>
        /// Exposed without a setter; deserialization keeps this instance and clears and refills it
        /// from the stored list.
        /// </summary>
        private ItemsColumnCollection columns = new ItemsColumnCollection();

		/// <summary>Вычисляемые колонки</summary>
        public ItemsColumnCollection Columns
        {
            get { return columns; }
        }

        private bool setForBuffer;

		/// <summary>Значение будет сохранено прямо в документ(false, default) или в буфер(true)</summary>
        public bool SetForBuffer
        {
            get { return setForBuffer; }
            set { setForBuffer = value; }
        }

        private TypeCode fieldType = TypeCode.String;

		/// <summary>Тип значения поля</summary>
        public TypeCode FieldType
        {
            get { return fieldType; }
            set { fieldType = value; }
        }
		#endregion

		#region Реализация IXmlSelfSerializable
        /// <summary>Сериализация</summary>
        public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // The first pass writes every attribute entry, so all attributes are written before
            // any child node whatever the entry order in the schema.
            foreach (XmlSerializationSchemaEntry entry in schema.Entries)
                if (entry.TreatAsAttribute)
					if( this.eanAI >= 0 || entry.MemberName != "EanAI" )
                    formater.WriteAttribute(schema, entry.XmlMemberName, entry.BasedOn.GetValue(this, null), false);
            // The second pass writes the remaining entries as child nodes.
            foreach (XmlSerializationSchemaEntry entry in schema.Entries)
                if (!entry.TreatAsAttribute)
                {
                    object value = entry.BasedOn.GetValue(this, null);
                    // The last argument is true only when the value's runtime type differs from
                    // the member's declared type, such as a subclass instance; a null value passes
                    // false.
                    formater.WriteNode(schema, entry.XmlMemberName, value, value != null && value.GetType() != entry.MemberType);
                }
        }

        /// <summary>Десериализация</summary>
        protected FieldEditAction(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // Attribute pass: a null result from ReadAttribute leaves the field initializer's
            // default in place.
            foreach (XmlSerializationSchemaEntry entry in schema.Entries)
                if (entry.TreatAsAttribute)
                {
                    string value = formater.ReadAttribute(schema, entry.XmlMemberName, false);
                    if (value != null)
                    {
                        // EanAI accepts a plain integer, "None" in any letter case, or an Ean128AI
                        // member name; any other text leaves the field at its default -1.
                        if (entry.MemberName == "EanAI")
                        {
                            int test;
                            if (Int32.TryParse(value, out test))
                            {
                                if (this.eanAI < -1)
                                    this.eanAI = -1;
                                // The parsed integer is stored as given, e.g. "10" yields 10.
                                this.eanAI = test;
                            }
                            else if (String.Equals(value, "None", StringComparison.OrdinalIgnoreCase))
                            {
                                this.eanAI = -1;
                            }
                            else
                            {
                                Alnotor.Barcoding.Ean128AI ai;
                                // This Enum.TryParse overload matches member names
                                // case-sensitively; on a match, ConvertFromEnum turns the member
                                // into the stored integer.
                                if (System.Enum.TryParse(value, out ai))
                                {
                                    this.eanAI = Ean128.ConvertFromEnum(ai);
                                }
                            }
                        }
                        else
                        {
                            // Every other attribute is converted from text to the member's
                            // declared type and assigned through its property setter.
                            entry.BasedOn.SetValue(this, Convertion.Convert(value, entry.MemberType), null);
                        }
                    }
                }

            foreach (XmlSerializationSchemaEntry entry in schema.Entries)
                if (!entry.TreatAsAttribute)
                {
                    object value = formater.ReadNode(this, schema, entry.XmlMemberName, false);

                    // Writable properties take the read value directly; read-only ones go through
                    // the branches below.
                    if (entry.BasedOn.CanWrite)
                        entry.BasedOn.SetValue(this, value, null);
                    else
                    {
                        // Query has no setter, so a DocumentQuery result replaces the backing
                        // field, and continue skips the list handling.
                        if (entry.XmlMemberName == "Query")
                        {
                            DocumentQuery isit = value as DocumentQuery;
                            if (isit != null)
                            {
                                this.query = isit;
                                continue;
                            }
                        }
                        // Other read-only members are filled only when the stored value is a list;
                        // non-list values for them are dropped.
                        if (value is System.Collections.IList)
                        {
                            // The lookup ignores case and includes non-public members.
                            PropertyInfo prop = this.GetType().GetProperty(entry.XmlMemberName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
                            if (prop != null)
                            {
                                System.Collections.IList list = prop.GetValue(this, null) as System.Collections.IList;
                                // A property whose current value is null or not an IList is left
                                // untouched.
                                if (list != null)
                                {
                                    // The existing list object is kept and refilled, so other
                                    // references to it, such as the Columns instance, stay valid;
                                    // clearing first keeps stored items from being added after the
                                    // old ones.
                                    if (list.Count > 0)
                                        list.Clear();
                                    foreach (object o in (System.Collections.IEnumerable)value)
                                        list.Add(o);
                                }
                            }
                            else
                            {
                                // With no matching property, the field name is derived by
                                // lowercasing the first letter, e.g. "Columns" becomes "columns",
                                // and the whole list value is assigned to that field.
                                System.Reflection.FieldInfo fi = this.GetType().GetField(Char.ToLower(entry.XmlMemberName[0]) + entry.XmlMemberName.Substring(1), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
                                if (fi != null)
                                {
                                    fi.SetValue(this, value);
                                }
                            }
                        }
                    }
                }
        }

		#endregion
    }

	/// <summary>
	/// Коллекция строк действия FieldEditAction (которые не в гриде, а просто строки с набором label (textbox))
	/// </summary>
	public class FieldEditLineCollection : ThreadSafeCollection<FieldEditLine>
	{
		/// <summary>ctor</summary>
		public FieldEditLineCollection()
		{
		}
	}
}
