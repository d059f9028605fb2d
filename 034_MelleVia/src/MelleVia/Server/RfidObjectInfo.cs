/*
 * Describes a registered object (record number, article, EAS flag, external id and description,
 * name and registration date) with an optional RFID tag, and reads and writes itself as XML
 * attributes through the Alnotor formatter. The reading constructor walks the attribute pairs and
 * matches each by name. WriteObjectData emits the same names, so the two must change together when
 * an attribute is added or renamed. Tag banks are written only when present and restored only when
 * at least one bank attribute was read.
 */
using System;
using System.Runtime.InteropServices;

namespace MelleVia.Server
{
    using Alnotor.DataCollection.Xml;
    
    /// <summary>
    /// Идентификатор объекта, дифференцированный по типу
    /// </summary>
    [ComVisible(true)]
    [Guid("88EC1041-DCC3-465A-A7C0-800BED810B37")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("MelleVia.RfidObjectInfo")]
    public class RfidObjectInfo : MarshalByRefObject, IRfidObjectInfo, IXmlSelfSerializable
    {
        /// <constructor />
        public RfidObjectInfo()
        {
        }

        /// <constructor />
        public RfidObjectInfo(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // The tag is assembled across the bank attributes, and tagInited records whether any
            // bank was seen, because the banks can arrive in any order among the other attributes.
            string name;
            string value;
            RfidTag tag = new RfidTag();
            bool tagInited = false;
            // The loop ends when ReadAttribute returns false. Names are compared case-sensitively,
            // and an unknown name falls through every check and is skipped.
            while (formater.ReadAttribute(out name, out value))
            {
                if (name == "num")
                {
                    // long.Parse throws on a non-numeric value, which aborts the whole
                    // constructor.
                    Num = long.Parse( value );
                    continue;
                }
                if (name == "articleNumber")
                {
                    ArticleNumber = value;
                    continue;
                }
                if (name == "eASbit")
                {
                    // bool.Parse accepts "True" or "False" in any letter case and throws on
                    // anything else.
                    EASbit = bool.Parse( value );
                    continue;
                }
                if (name == "externalId")
                {
                    ExternalId = value;
                    continue;
                }
                if (name == "externalObjectDescription")
                {
                    ExternalObjectDescription = value;
                    continue;
                }
                if (name == "name")
                {
                    Name = value;
                    continue;
                }
                if (name == "registerDate")
                {
                    // Convert.ToDateTime parses with the current culture and turns a null value
                    // into DateTime.MinValue.
                    RegisterDate = Convert.ToDateTime( value );
                    continue;
                }

                // Помещаем данные меток в структуру.
                if (name == "epcuiibank")
                {
                    // Each bank string is decoded by the Decode of its own bank type and marks the
                    // tag as worth keeping.
                    tag.EPCUIIBANK = RfidTag.EPCUII_BANK.Decode(value);
                    tagInited = true;
                    continue;
                }
                if (name == "tidbank")
                {
                    tag.TID = RfidTag.TID_BANK.Decode(value);
                    tagInited = true;
                    continue;
                }
                if (name == "userbank")
                {
                    tag.USER = RfidTag.USER_BANK.Decode(value);
                    tagInited = true;
                    continue;
                }
                if (name == "reservedbank")
                {
                    tag.RESERVED = RfidTag.RESERVED_BANK.Decode(value);
                    tagInited = true;
                    continue;
                }
            }
            // With no bank attribute, Tag stays null instead of an empty RfidTag. This matches
            // WriteObjectData, which writes no bank attributes when Tag is null.
            if (tagInited)
            {
                this.Tag = tag;
            }
        }

        /// <summary>
        /// Системный номер записи
        /// </summary>
        [ComVisible(false)]
        public long Num 
        {
            get { return _num; }
            set { _num = value; } 
        }
        private long _num;

        /// <summary>
        /// Внешний идентификатор объекта. Внутренее свойство классификации объекта
        /// </summary>
        public string ExternalId { get; set; }

        /// <summary>
        /// Дата регистрации объекта. По значению этого свойства выполняется очистка объекта
        /// </summary>
        public DateTime RegisterDate 
        {
            get { return _registerDate; }
            set { _registerDate = value; } 
        }
        private DateTime _registerDate;

        /// <summary>
        /// Наименование объекта
        /// </summary>
        public string Name 
        {
            get { return _name; }
            set { _name = value; } 
        }
        private string _name;

        /// <summary>
        /// Описание объекта
        /// </summary>
        public string ExternalObjectDescription 
        {
            get { return _externalObjectDescription; }
            set { _externalObjectDescription = value; } 
        }
        private string _externalObjectDescription;

        /// <summary>
        /// Признак продан/не продан
        /// </summary>
        public bool EASbit 
        {
            get { return _EASbit; }
            set { _EASbit = value; } 
        }
        private bool _EASbit;

        /// <summary>
        /// Stays null unless it is assigned or restored from at least one bank attribute.
        /// </summary>
        public RfidTag Tag { get; set; }

        /// <summary>
        /// Артикул объекта
        /// </summary>
        public string ArticleNumber { get; set; }


        /// <summary>
        /// Здесь сериализуем 
        /// </summary>
        /// <param name="schema"></param>
        /// <param name="formater"></param>
        public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // These seven attributes are written whatever their values, so each scalar property is
            // present in every serialized form.
            formater.WriteAttribute(schema, "num", Num);
            formater.WriteAttribute(schema, "articleNumber", ArticleNumber);
            formater.WriteAttribute(schema, "eASbit", EASbit);
            formater.WriteAttribute(schema, "externalId", ExternalId);
            formater.WriteAttribute(schema, "externalObjectDescription", ExternalObjectDescription);
            formater.WriteAttribute(schema, "name", Name);
            formater.WriteAttribute(schema, "registerDate", RegisterDate);

            // Each bank is written only if it exists, so a tag with just some banks filled
            // round-trips with just those banks.
            if (Tag != null)
            {
                if (Tag.EPCUIIBANK != null)
                {
                    // Read back by EPCUII_BANK.Decode under the same name. This bank is written
                    // through BinaryStringSafe, while the other three use BinaryString.
                    formater.WriteAttribute(schema, "epcuiibank", Tag.EPCUIIBANK.BinaryStringSafe);
                }
                if (Tag.TID != null)
                {
                    formater.WriteAttribute(schema, "tidbank", Tag.TID.BinaryString);
                }
                if (Tag.USER != null)
                {
                    formater.WriteAttribute(schema, "userbank", Tag.USER.BinaryString);
                }
                if (Tag.RESERVED != null)
                {
                    formater.WriteAttribute(schema, "reservedbank", Tag.RESERVED.BinaryString);
                }
            }
        }
    }
}
