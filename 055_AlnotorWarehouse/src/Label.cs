/*
 * Holds a label as a template name plus two parallel lists, one of field names and one of field
 * values, paired by position so that the value for the name at index i sits at index i of the
 * other list. Add appends to both lists together. The lookups walk the names to find a position
 * and read the value there, returning an empty string instead of throwing. ISerializable writes
 * and reads the three members under fixed entry names.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
using System.Collections;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Label
    /// </summary>
    [
    EntityType(EntityTypeCode.Entity),
    EntityBind("Alnotor.Warehouse.Label"),
    LocalizedName("Label", "ru-RU"),
    LocalizedName("Label", ""),
    Guid("27389fd0-df5c-407e-ad91-ebba0060aa92"),
    ProgId("Alnotor.Warehouse.Label")
    ]
    public class Label : ISerializable
    {
        #region Fields
        /// <summary>
        /// Stays null until it is set or deserialized from an entry, and GetObjectData leaves it
        /// out while it is null.
        /// </summary>
        private String templateName;
        /// <summary>
        /// Names and values are matched only by position. Setting FieldNames or FieldValues
        /// separately can leave the two lists with different lengths, and the lookups then return
        /// an empty string.
        /// </summary>
        private ArrayList fieldNames = new ArrayList();
        private ArrayList fieldValues = new ArrayList();
        #endregion

        /// <summary>
        /// Конструктор
        /// </summary>
        public Label()
        {
        }
        private Label(SerializationInfo info, StreamingContext context)
        {
            // Every serialized entry is copied into a table first so each member can be tested for
            // presence. An absent entry leaves its field at the initializer value, so a missing
            // list stays an empty ArrayList.
            Hashtable fields = new Hashtable();
            SerializationInfoEnumerator e = info.GetEnumerator();
            while (e.MoveNext())
            {
                SerializationEntry entry = e.Current;
                fields.Add(entry.Name, entry.Value);
            }

            if (fields.Contains("templateName"))
            {
                // The as-cast yields null rather than throwing when the converted result is some
                // other type.
                this.templateName = Convertion.Convert(fields["templateName"], typeof(String)) as String;
            }
            if (fields.Contains("fieldNames"))
            {
                // If this yields null, Count reports 0, GetValue by name returns an empty string,
                // and the next Add recreates both lists.
                this.fieldNames = Convertion.Convert(fields["fieldNames"], typeof(ArrayList)) as ArrayList;
            }
            if (fields.Contains("fieldValues"))
            {
                this.fieldValues = Convertion.Convert(fields["fieldValues"], typeof(ArrayList)) as ArrayList;
            }
        }

        /// <summary>
        /// Имя шаблона
        /// </summary>
        [
        LocalizedName("TemplateName", "")
        ]
        public String TemplateName
        {
            get { return this.templateName; }
            set
            {
                // String != compares contents, so assigning an equal string does not call the
                // hook.
                if (this.templateName != value)
                {
                    this.templateName = value;
                    this.OnTemplateNameChanged();
                }
            }
        }
        /// <summary>
        /// templateName is written only when it is non-null, matching the constructor that treats
        /// that entry as optional. Both lists are always written, even when null.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (templateName != null)
            {
                info.AddValue("templateName", templateName);
            }
            info.AddValue("fieldNames", fieldNames);
            info.AddValue("fieldValues", fieldValues);
        }
        /// <summary>
        /// OnTemplateNameChanged
        /// </summary>
        protected virtual void OnTemplateNameChanged()
        {
        }

        /// <summary>
        /// Список имен полей
        /// </summary>
        [
        LocalizedName("FieldNames", "")
        ]
        public ArrayList FieldNames
        {
            get { return this.fieldNames; }
            set
            {
                // For ArrayList, != compares references. A different list with the same items
                // still replaces the field and calls the hook, while reassigning the same instance
                // does nothing.
                if (this.fieldNames != value)
                {
                    this.fieldNames = value;
                    this.OnFieldNamesChanged();
                }
            }
        }
        /// <summary>
        /// OnFieldNamesChanged
        /// </summary>
        protected virtual void OnFieldNamesChanged()
        {
        }

        /// <summary>
        /// Список значений полей
        /// </summary>
        [
        LocalizedName("FieldValues", "")
        ]
        public ArrayList FieldValues
        {
            get { return this.fieldValues; }
            set
            {
                if (this.fieldValues != value)
                {
                    this.fieldValues = value;
                    this.OnFieldValuesChanged();
                }
            }
        }
        /// <summary>
        /// OnFieldValuesChanged
        /// </summary>
        protected virtual void OnFieldValuesChanged()
        {
        }

        /// <summary>
        /// Добавление пары значение поле в список
        /// </summary>
        public void Add(String name, Object value)
        {
            // Only fieldNames is tested. When it is null both lists are replaced, which discards
            // any values already in fieldValues so positions restart at zero in both.
            if (fieldNames == null)
            {
                fieldNames = new ArrayList();
                fieldValues = new ArrayList();
            }

            // Appending to both lists in the same call keeps index i of names paired with index i
            // of values. Duplicate names are accepted, but only the first is reachable through
            // GetValue by name.
            fieldNames.Add(name);
            fieldValues.Add(value);
        }

        /// <summary>
        /// Получение значения поля по имени
        /// </summary>
        public Object GetValue(String name)
        {
            try
            {
                if (this.fieldNames == null)
                {
                    return "";
                }
                int i = 0;
                // Linear scan with ordinal string equality and a hand-kept index. For names
                // ["sku", "price"] and values ["A1", 10], GetValue("price") matches at i = 1 and
                // returns 10, while GetValue("weight") falls through to an empty string.
                foreach (String fieldName in this.fieldNames)
                {
                    if (fieldName == name)
                    {
                        return this.fieldValues[i];
                    }
                    i++;
                }
                return "";
            }
            catch
            {
                // Any exception is swallowed here, such as a non-string entry in the names list
                // failing the foreach cast or a values list shorter than the names.
                return "";
            }
        }

        /// <summary>
        /// Получение значения поля по индексу
        /// </summary>
        public Object GetValue(int index)
        {
            try
            {
                return this.fieldValues[index];
            }
            catch
            {
                // An index outside the values list, or a null list, ends here as an empty string
                // rather than an exception.
                return "";
            }
        }
        /// <summary>
        /// Получение имени поля по индексу
        /// </summary>
        public String GetName(int index)
        {
            try
            {
                // A non-string entry comes back as null through the as-cast, while a bad index or
                // a null list yields an empty string from the catch.
                return this.fieldNames[index] as String;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Количество пар поле значение
        /// </summary>
        public int Count
        {
            get
            {
                // Counts names only, so it can differ from the number of values when the lists
                // were assigned separately.
                if (this.fieldNames == null)
                {
                    return 0;
                }
                return this.fieldNames.Count;
            }
        }
    }
}
