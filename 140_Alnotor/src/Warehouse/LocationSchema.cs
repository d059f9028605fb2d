using System;
using System.Collections.Generic;
using System.Text;
using Alnotor.Platform.Metadata;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse.Helpers;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Схема мобильного справочника.
    /// Описывает набор полей, которые подлежат сохранению в мобильную базу и которые прилетают вместе со справочником.
    /// Фактически позволяет на лету добавлять новые поля в мобильный справочник без обновления.
    /// В целях экономии памяти, полям указанным в схеме присваивается DbFieldName. При обращении по таким полям, скрипт переадресуется на обращение по имени DbFieldName
    /// </summary>
    public class LocationSchema
    {
        /// <summary>
        /// Имя файла со схемой
        /// </summary>
        public const string FILENAME = "LocationSchema.mslx";

        /// <summary>
        /// Имя таблицы для справочника
        /// </summary>
        public const string TABLENAME = "Locations";

        /// <summary>
        /// Дополнительные поля справочника. То, что описано здесь, надо сохранять в отдельные поля мобильного справочника
        /// </summary>
        public Alnotor.Platform.Metadata.LocationFieldInfoCollection Fields
        {
            get { return _fields; }
            set { _fields = value; }
        }
        /// <summary>
        /// Starts as an empty collection, so Fields is null only if a caller assigns null.
        /// </summary>
        private Alnotor.Platform.Metadata.LocationFieldInfoCollection _fields = new LocationFieldInfoCollection();

        /// <summary>
        /// Мульти-индексы для SQLite
        /// </summary>
        public List<MultiIndex> MultiIndexes
        {
            get { return _multiIndexes; }
            set { _multiIndexes = value; }
        }
        List<MultiIndex> _multiIndexes = new List<MultiIndex>();

        /// <summary>
        /// Метод возвращает строковое представление всех мульти-индексов
        /// </summary>
        public string GetSerializedMultiIndexString()
        {
            // A null or empty index list serializes to an empty string.
            if (MultiIndexes == null || MultiIndexes.Count == 0)
                return String.Empty;

            StringBuilder retResult = new StringBuilder();
            foreach (MultiIndex index in MultiIndexes)
            {
                // Groups are separated by ";" with no leading or trailing separator. Example:
                // indexes [A,B] and [C] give "A,B;C".
                if (retResult.Length > 0)
                    retResult.Append(";");
                // перебираем каждую индексируемую группу полей
                retResult.Append(index.GetSerializedString());
            }
            return retResult.ToString();
        }

        /// <summary>
        /// Static, so the default fields are built once from the Location type and shared by every
        /// schema instance.
        /// </summary>
        static Alnotor.Platform.Metadata.FieldInfoCollection _defaultFields;

        /// <summary>
        /// Дефолтные поля мобильного справочника
        /// </summary>
        [XmlSerializable(XmlSerializationType.Never)]
        public Alnotor.Platform.Metadata.FieldInfoCollection DefaultFields
        {
            get
            {
                // Built on first access only, and later reads return the same collection.
                if (_defaultFields == null)
                {
                    _defaultFields = new FieldInfoCollection();

                    TableRowFieldInfoCollection defaultFields = TypeToFieldInfoHelper.GetDefaultFields(typeof(Location));
                    _defaultFields.AddRange(defaultFields);
                }
                return _defaultFields;                
            }            
        }

        private FieldInfoCollection _allFields;

        /// <summary>
        /// Все поля, которые следует сохранять. Объединение дефолтных и дополнительных полей.
        /// </summary>
        [XmlSerializable(XmlSerializationType.Never)]
        public Alnotor.Platform.Metadata.FieldInfoCollection AllFields
        {
            get
            {
                // Cached on first read. Assigning a new Fields collection afterwards does not
                // change AllFields.
                if (_allFields == null)
                {
                    _allFields = new FieldInfoCollection();
                    // Default fields come first, followed by the extra fields from the schema.
                    _allFields.AddRange(DefaultFields);
                    _allFields.AddRange(Fields);
                }

                return _allFields;
            }
        }
    }

    /// <summary>
    /// Поле мульти-индекса, для повышения перфоманса, используется для создания BTREE индекса в SQLite
    /// </summary>
    public class MultiIndex
    {
        private List<string> _index = new List<string>();

        /// <summary>
        /// Канонические имена полей, которые будут использоваться для создания мульти-индекса
        /// </summary>
        public List<string> Index
        {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// Возвращает строковое представление полей, для записи в файл схемы
        /// </summary>
        public string GetSerializedString()
        {
            // Field names are joined with "," only. Example: [A,B] gives "A,B", and an empty list
            // gives "".
            return String.Join(",", Index.ToArray());
        }
    }


}//end namespace
