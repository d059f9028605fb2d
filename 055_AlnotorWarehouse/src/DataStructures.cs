#pragma warning disable 0649
using System;
using Alnotor.Collections;
using Alnotor.DataCollection;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Text;
using Alnotor.Warehouse;
using ReadOnlyAttribute = System.ComponentModel.ReadOnlyAttribute;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Набор полей.
    /// </summary>
    [EntityType(EntityTypeCode.StaticCollection)]
    [LocalizedName("FieldValue[]")]
    [ProgId("Alnotor.Warehouse.FieldValueCollection")]
    [ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class FieldValueCollection : ThreadSafeCollection<FieldValue>, System.Runtime.Serialization.ISerializable
    {
        #region Construction

        /// <summary>
        /// Инициализация.
        /// </summary>
        public FieldValueCollection()
        {
        }

        /// <summary>
        /// Конструктор для сериализации.
        /// </summary>
        /// <param name="info"> Объект-контейнер для сериализации. </param>
        /// <param name="context"> Контекст сериализации. </param>
        private FieldValueCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The items come back as a plain array written by GetObjectData under "_items"; the
            // cast with "as" yields null if the stored value is not an array.
            Array tmpList = info.GetValue("_items", typeof(object)) as Array;
            // "_count" is written as an Int32 and read back through Convertion.Convert, so a value
            // stored in another form is still turned into an Int32.
            Int32 count = (Int32)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(Int32));

            // Add items to list
            System.Reflection.FieldInfo fieldList = typeof(System.Collections.CollectionBase).GetField(
                "list", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            // This writes the restored items straight into the list field that CollectionBase
            // keeps privately, so no Add runs and OnInsert is never called for them. Items
            // restored this way skip the duplicate FieldName check that runs on Add.
            fieldList.SetValue(this, new ArrayList(tmpList));
        }

        /// <summary>
        /// Сериализация.
        /// </summary>
        /// <param name="info"> Объект-контейнер для сериализации. </param>
        /// <param name="context"> Контекст сериализации. </param>
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The item array and the count are stored under fixed names. The deserialization
            // constructor reads back exactly "_items" and "_count", so renaming either one breaks
            // restoring data that was saved earlier.
            info.AddValue("_items", ToArray());
            info.AddValue("_count", this.Count);
        }

        #endregion

        #region Wrapped methods

        /// <summary>
        /// Обработчик действия после того, как новый элемент был вставлен в коллекцию.
        /// </summary>
        /// <param name="index">Индекс нового элемента.</param>
        /// <param name="obj">Новый элемента.</param>
        protected override void OnInsert(int index, FieldValue obj)
        {
            // The base insert runs first, and the FieldName check follows it. If the check throws,
            // the ArgumentException reaches the caller of Add or of the indexer setter.
            base.OnInsert(index, obj);
            if (this.FindByFieldName(obj.FieldName) != null)
            {
                throw new System.ArgumentException("FieldValueCollection already contains element with FieldName = " + obj.FieldName + ".");
            }
        }

        /// <summary>
        /// Добавляет объект класса FieldValue в коллекцию FieldValueCollection.
        /// </summary>
        /// <param name="fieldValue">Объект класса FieldValue.</param>
        public void Add(FieldValue fieldValue)
        {
            base.Add(fieldValue);
        }

        /// <summary>
        /// Добавляет объект класса FieldValue в коллекцию FieldValueCollection.
        /// </summary>
        /// <param name="fieldName">Имя набора полей.</param>
        /// <param name="fieldValue">Параметры коллекции.</param>
        public void Add(string fieldName, object fieldValue)
        {
            // This builds a new FieldValue from a name and a value, and it goes through the same
            // insert path as Add(FieldValue), so the duplicate-name check applies here too.
            FieldValue obj = new FieldValue();
            obj.FieldName = fieldName;
            obj.Value = fieldValue;
            base.Add(obj);
        }

        /// <summary>
        /// Определяет, содержит ли набор полей элемент по имени fieldName.
        /// </summary>
        /// <param name="fieldName">Имя поля.</param>
        /// <returns>Возвращает TRUE - если элемент найден, или FALSE - в противном случае.</returns>
        public bool Contains(string fieldName)
        {
            return this.FindByFieldName(fieldName) != null;
        }

        /// <summary>The name 097's and 073's callers use for Contains.</summary>
        public bool ContainsField(string fieldName) { return Contains(fieldName); }

        /// <summary>
        /// Ищет объект FieldValue в наборе полей, определенный именем поля FieldName.
        /// </summary>
        /// <param name="fieldName">Имя поля.</param>
        /// <returns>Возвращает FieldValue если элемент найден, или null - в противном случае.</returns>
        public FieldValue FindByFieldName(string fieldName)
        {
            // A null or empty name never matches, so Contains returns false for it and the indexer
            // getter returns null.
            if (string.IsNullOrEmpty(fieldName))
                return null;

            if (this.Count==0)
                return null;

            foreach (FieldValue item in this)
            {
                // Null entries in the list are skipped instead of being dereferenced.
                if (item !=null)
                {
                    // Names match ordinally and ignore case, so "Qty" and "QTY" find the same
                    // entry. The duplicate check on insert uses this same rule.
                    if ( string.Equals( item.FieldName, fieldName, StringComparison.OrdinalIgnoreCase ) )
                        return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Устанавливает или возвращает параметры коллекции по fieldName.
        /// </summary>
        /// <param name="fieldName">Имя набора полей.</param>
        /// <returns>Значение параметра коллекции.</returns>
        public object this[string fieldName]
        {
            get
            {
                // A missing field and a field whose Value is null both return null, so a caller
                // cannot tell the two apart through the indexer.
                FieldValue fv = this.FindByFieldName(fieldName);
                if (fv != null)
                    return fv.Value;
                return null;
            }
            set
            {
                FieldValue fv = this.FindByFieldName(fieldName);
                if (fv != null)
                {
                    // Assigning null to an existing name removes that entry instead of storing
                    // null. After that, Contains returns false for the name.
                    if (value == null)
                    {
                        this.Remove(fv);
                    }
                    else
                    {
                        fv.Value = value;
                    }
                }
                else
                {
                    // When the name is missing, a new entry is added even if the value is null.
                    // This goes through Add, so the insert path and its name check apply.
                    fv = new FieldValue();
                    fv.FieldName = fieldName;
                    fv.Value = value;
                    this.Add(fv);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Проверяется ли пустой набор полей
        /// </summary>
        public bool IsEmptyAll
        {
            get
            {
                // An empty collection counts as empty. Otherwise every item's Value must be null
                // or have a ToString() of "". For example, a Value of 0 gives "0" and makes the
                // result false.
                foreach (FieldValue item in this )
                {
                    if (item.Value != null)
                        if (item.Value.ToString() != "")
                            return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Сравниваются два списка полей.
        /// Возвращается признак, являются ли списки содержательно эквивалентными друг другу.
        /// </summary>
        /// <param name="fields"> Список полей, который сравнивается с текущим. </param>
        /// <returns>TRUE, если списки полей равны; иначе - FALSE</returns>
        internal bool CompareFields(FieldValueCollection fields)
        {
            // The counts must be equal first, so a collection with one extra entry never compares
            // equal, even when that entry holds a blank value.
            if (this.Count != fields.Count)
                return false;

            // Names from the argument are looked up in this collection, and then names from this
            // collection are looked up in the argument, so every entry on both sides is checked.
            foreach (FieldValue value in fields)
            {
                FieldValue anotherField = this.FindByFieldName(value.FieldName);
                if (anotherField == null)
                {
                    // A name that exists only in the argument still counts as equal when its value
                    // is null, "", a double 0, an int 0 or a decimal 0. For example, {Qty=0}
                    // compared with {Price=""} returns true, because Qty is absent from this
                    // collection and holds int 0 in the argument.
                    if (value.Value == null || value.Value.ToString() == "" || (value.Value is double && (double)value.Value == 0) || (value.Value is int && (int)value.Value == 0) || (value.Value is decimal && (decimal)value.Value == 0.0M))
                        continue;
                    else
                        return false;
                }
                else
                {
                    // Null is treated as "", so a null on one side equals "" on the other.
                    var _thisvalue = anotherField.Value == null ? "" : anotherField.Value;
                    var _value = value.Value == null ? "" : value.Value;
                    // This uses object.Equals on the boxed values, so the types must match as well
                    // as the values. An int 5 does not equal a decimal 5, and the string "5" does
                    // not equal an int 5.
                    if (!_thisvalue.Equals(_value))
                        return false;
                }
            }

            foreach (FieldValue value in this)
            {
                if (fields.FindByFieldName(value.FieldName) == null)
                {
                    // A name that exists only in this collection counts as equal under the same
                    // blank-value rule as above.
                    if (value.Value == null || value.Value.ToString() == "" || (value.Value is double && (double)value.Value == 0) || (value.Value is int && (int)value.Value == 0) || (value.Value is decimal && (decimal)value.Value == 0.0M))
                        continue;
                    else
                        return false;
                }
            }

            return true;
        }

        #endregion
    }

    /// <summary>
    /// Объект подмены идентификатора. Применяется при заведении новых позиций номенклатуры или упаковок на терминале. После поступления новых товаров и упаковок в учетную систему.
    /// Подробнее о применении этих объектов смотрите в Руководстве разработчика 
    /// </summary>
    [EntityType(EntityTypeCode.Structure)]
    [Guid("f33caa99-7073-455a-afac-a318120cde98")]
    [ProgId("Alnotor.Warehouse.IdReplacement")]
    [EntityBind("Alnotor.Warehouse.IdReplacement")]
    [Summary("Объект подмены идентификатора. Применяется при заведении новых позиций номенклатуры или упаковок на терминале. После поступления новых товаров и упаковок в учетную систему. Подробнее о применении этих объектов смотрите в Руководстве разработчика")]
    [LocalizedName("IdReplacement")]
    [ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class IdReplacement : System.Runtime.Serialization.ISerializable
    {
        #region Construction

        private string oldId;
        private string newId;
        private bool isPacking;


        /// <summary>
        /// Инициализация.
        /// </summary>
        public IdReplacement()
        {
        }

        /// <summary>
        /// Конструктор для сериализации.
        /// </summary>
        /// <param name="info"> Объект-контейнер для сериализации. </param>
        /// <param name="context"> Контекст сериализации. </param>
        private IdReplacement(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The entries are copied into a Hashtable so that each name can be probed.
            // SerializationInfo.GetValue throws on a missing name, and GetObjectData leaves out
            // the null ids.
            Hashtable data = new Hashtable();

            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                SerializationEntry entry = enumerator.Current;
                data.Add(entry.Name, entry.Value);
            }

            // A key that is absent leaves its field at the default, which is null for the ids and
            // false for isPacking.
            if (data.Contains("oldId"))
                this.oldId = Convertion.Convert(data["oldId"], typeof(string)) as string;
            if (data.Contains("newId"))
                this.newId = Convertion.Convert(data["newId"], typeof(string)) as string;
            if (data.Contains("isPacking"))
                this.isPacking = (bool)Convertion.Convert(data["isPacking"], typeof(bool));

        }


        #endregion


        #region Properties

        /// <summary>
        /// Старый идентификатор объекта.
        /// </summary>
        [LocalizedName("OldId")]
        [Summary("Старый идентификатор объекта.")]
        public string OldId
        {
            get { return oldId; }
            set
            {
                // The change hook runs only when the value actually changes. Assigning the same
                // string again does not call OnOldIdChanged.
                if (oldId != value)
                {
                    oldId = value;
                    OnOldIdChanged();
                }
            }
        }
        /// <summary>
        /// Обработчик события изменения свойства OldId.
        /// </summary>
        protected virtual void OnOldIdChanged()
        {
        }

        /// <summary>
        /// Новый идентификатор объекта.
        /// </summary>
        [LocalizedName("NewId")]
        [Summary("Новый идентификатор объекта.")]
        public string NewId
        {
            get { return newId; }
            set
            {
                // The string comparison is ordinal and case-sensitive, so changing only the case
                // counts as a change and raises OnNewIdChanged.
                if (newId != value)
                {
                    newId = value;
                    OnNewIdChanged();
                }
            }
        }
        /// <summary>
        /// Обработчик события изменения свойства NewId.
        /// </summary>
        protected virtual void OnNewIdChanged()
        {
        }

        /// <summary>
        /// Является ли объект подменой для упаковки. true - объект подмены упаковка, false - позиция номенклатуры.
        /// </summary>
        [LocalizedName("IsPacking")]
        [Summary("Является ли объект подменой для упаковки. true - объект подмены упаковка, false - позиция номенклатуры.")]
        public bool IsPacking
        {
            get { return isPacking; }
            set
            {
                if (isPacking != value)
                {
                    isPacking = value;
                    OnIsPackingChanged();
                }
            }
        }
        /// <summary>
        /// Обработчик события изменения свойства IsPacking.
        /// </summary>
        protected virtual void OnIsPackingChanged()
        {
        }


        #endregion

        /// <summary>
        /// Сериализация.
        /// </summary>
        /// <param name="info"> Объект-контейнер для сериализации. </param>
        /// <param name="context"> Контекст сериализации. </param>
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Null ids are not written at all. The deserialization constructor treats an absent
            // key as null, so the round trip keeps the null.
            if (oldId != null)
                info.AddValue("oldId", oldId);
            if (newId != null)
                info.AddValue("newId", newId);
            // isPacking is always written, because a bool has no null to leave out.
            info.AddValue("isPacking", isPacking);
        }

    }

    /// <summary>
    /// Коллекция объектов подмены идентификаторов.
    /// </summary>
    [EntityType(EntityTypeCode.StaticCollection)]
    [LocalizedName("IdReplacement[]")]
    [ProgId("Alnotor.Warehouse.IdReplacementCollection")]
    [ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class IdReplacementCollection : ThreadSafeCollection<Alnotor.Warehouse.IdReplacement>, System.Runtime.Serialization.ISerializable
    {
        #region Construction

        /// <summary>
        /// Инициализация.
        /// </summary>
        public IdReplacementCollection()
        {
        }

        /// <summary>
        /// Конструктор для сериализации.
        /// </summary>
        /// <param name="info"> Объект-контейнер для сериализации. </param>
        /// <param name="context"> Контекст сериализации. </param>
        private IdReplacementCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // This restores items the same way as FieldValueCollection does: the array under
            // "_items" goes straight into the private list of CollectionBase, without Add.
            Array tmpList = info.GetValue("_items", typeof(object)) as Array;
            Int32 count = (Int32)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(Int32));

            // Add items to list
            System.Reflection.FieldInfo fieldList = typeof(System.Collections.CollectionBase).GetField(
                "list", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            fieldList.SetValue(this, new ArrayList(tmpList));
        }

        /// <summary>
        /// Сериализация.
        /// </summary>
        /// <param name="info"> Объект-контейнер для сериализации. </param>
        /// <param name="context"> Контекст сериализации. </param>
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The names "_items" and "_count" must stay in step with the deserialization
            // constructor above.
            info.AddValue("_items", ToArray());
            info.AddValue("_count", this.Count);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Ищет объекты подмены идентификаторов в данной коллекции, определенные старым идентификатором объекта.
        /// </summary>
        /// <param name="oldId">Старый идентификатор объекта.</param>
        /// <returns>Коллекция найденных объектов - в случае наличия в текущей коллекции объектов подмены с совпадающей искомой характеристикой, или не-null пустая коллекция.</returns>
        public IdReplacementCollection FindByOldId(string oldId)
        {
            // Every Find method returns a fresh collection and never null, even when nothing
            // matches. The caller may change the result without affecting this collection.
            if ( this.Count==0 )
                return new IdReplacementCollection();

            IdReplacementCollection lst = new IdReplacementCollection();
            foreach (IdReplacement item in this)
            {
                // The match is ordinal and case-sensitive, and a null argument selects the items
                // whose OldId is null.
                if (item.OldId == oldId)
                    lst.Add(item);
            }

            return lst;
        }

        /// <summary>
        /// Ищет объекты подмены идентификаторов в данной коллекции, определенные новым идентификатором объекта.
        /// </summary>
        /// <param name="newId">Новый идентификатор объекта.</param>
        /// <returns>Коллекция найденных объектов - в случае наличия в текущей коллекции объектов подмены с совпадающей искомой характеристикой, или не-null пустая коллекция.</returns>
        public IdReplacementCollection FindByNewId(string newId)
        {
            if ( this.Count==0 )
                return new IdReplacementCollection();

            IdReplacementCollection lst = new IdReplacementCollection();
            foreach (IdReplacement item in this)
            {
                // The match is ordinal and case-sensitive, and a null argument selects the entries
                // whose NewId is null.
                if (item.NewId == newId)
                    lst.Add(item);
            }

            return lst;
        }

        /// <summary>
        /// Ищет объекты подмены идентификаторов в данной коллекции, определенные характеристикой - является ли объект подменой для упаковки. true - объект подмены упаковка, false - позиция номенклатуры.
        /// </summary>
        /// <param name="isPacking">Является ли объект подменой для упаковки. true - объект подмены упаковка, false - позиция номенклатуры.</param>
        /// <returns>Коллекция найденных объектов - в случае наличия в текущей коллекции объектов подмены с совпадающей искомой характеристикой, или не-null пустая коллекция.</returns>
        public IdReplacementCollection FindByIsPacking(bool isPacking)
        {
            if ( this.Count==0 )
                return new IdReplacementCollection();

            IdReplacementCollection lst = new IdReplacementCollection();
            foreach (IdReplacement item in this)
            {
                // With false, this returns the item replacements. With true, it returns the
                // package replacements.
                if (item.IsPacking == isPacking)
                    lst.Add(item);
            }

            return lst;
        }

        #endregion

    }

    /// <summary>
    /// Информационные строка, отображаемая на экране в процессе редактирвоания документа (например текущая паллета или ячейка).
    /// </summary>
    [EntityType(EntityTypeCode.Structure)]
    [Guid("50d9a2e0-0da1-4dcc-b364-6ce2a40a9525")]
    [ProgId("Alnotor.Warehouse.InfoString")]
    [EntityBind("Alnotor.Warehouse.InfoString")]
    [Summary("Информационные строка, отображаемая на экране в процессе редактирвоания документа (например текущая паллета или ячейка).")]
    [LocalizedName("InfoString", "ru-RU")]
    [LocalizedName("InfoString")]
    [ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class InfoString : System.Runtime.Serialization.ISerializable
    {
        #region Construction

        private string keyName;
        private string prefix;
        private bool showEmpty;
        private string emptyString;


        /// <summary>
        /// Инициализация.
        /// </summary>
        public InfoString()
        {
        }

        /// <summary>
        /// Конструктор для сериализации.
        /// </summary>
        /// <param name="info"> Объект-контейнер для сериализации. </param>
        /// <param name="context"> Контекст сериализации. </param>
        private InfoString(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The entries are copied into a Hashtable so that optional keys can be probed. Any
            // string field left out by GetObjectData stays null.
            Hashtable data = new Hashtable();

            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                SerializationEntry entry = enumerator.Current;
                data.Add(entry.Name, entry.Value);
            }

            if (data.Contains("keyName"))
                this.keyName = Convertion.Convert(data["keyName"], typeof(string)) as string;
            if (data.Contains("prefix"))
                this.prefix = Convertion.Convert(data["prefix"], typeof(string)) as string;
            // A missing showEmpty key leaves the field false.
            if (data.Contains("showEmpty"))
                this.showEmpty = (bool)Convertion.Convert(data["showEmpty"], typeof(bool));
            if (data.Contains("emptyString"))
                this.emptyString = Convertion.Convert(data["emptyString"], typeof(string)) as string;

        }


        #endregion


        #region Properties

        /// <summary>
        /// Ключ отображаего значения. Подробнее смотрите документацию разработчика.
        /// </summary>
        [LocalizedName("KeyName", "ru-RU")]
        [LocalizedName("KeyName")]
        [Summary("Ключ отображаего значения. Подробнее смотрите документацию разработчика.")]
        public string KeyName
        {
            get { return keyName; }
            set
            {
                // The hook runs only when the value actually changes, and the comparison is
                // ordinal and case-sensitive.
                if (keyName != value)
                {
                    keyName = value;
                    OnKeyNameChanged();
                }
            }
        }
        /// <summary>
        /// Обработчик события изменения свойства KeyName.
        /// </summary>
        protected virtual void OnKeyNameChanged()
        {
        }

        /// <summary>
        /// Преффикс для строки.
        /// </summary>
        [LocalizedName("Prefix", "ru-RU")]
        [LocalizedName("Prefix")]
        [Summary("Преффикс для строки.")]
        public string Prefix
        {
            get { return prefix; }
            set
            {
                if (prefix != value)
                {
                    prefix = value;
                    OnPrefixChanged();
                }
            }
        }
        /// <summary>
        /// Обработчик события изменения свойства Prefix.
        /// </summary>
        protected virtual void OnPrefixChanged()
        {
        }

        /// <summary>
        /// Отображать ли, если значение не выставлено. true - отображать, false - нет.
        /// </summary>
        [LocalizedName("ShowEmpty", "ru-RU")]
        [LocalizedName("ShowEmpty")]
        [Summary("Отображать ли, если значение не выставлено. true - отображать, false - нет.")]
        public bool ShowEmpty
        {
            get { return showEmpty; }
            set
            {
                if (showEmpty != value)
                {
                    showEmpty = value;
                    OnShowEmptyChanged();
                }
            }
        }
        /// <summary>
        /// Обработчик события изменения свойства ShowEmpty.
        /// </summary>
        protected virtual void OnShowEmptyChanged()
        {
        }

        /// <summary>
        /// Строка для пустого значения.
        /// </summary>
        [LocalizedName("EmptyString", "ru-RU")]
        [LocalizedName("EmptyString")]
        [Summary("Строка для пустого значения.")]
        public string EmptyString
        {
            get { return emptyString; }
            set
            {
                if (emptyString != value)
                {
                    emptyString = value;
                    OnEmptyStringChanged();
                }
            }
        }
        /// <summary>
        /// Обработчик события изменения свойства EmptyString.
        /// </summary>
        protected virtual void OnEmptyStringChanged()
        {
        }


        #endregion

        /// <summary>
        /// Сериализация.
        /// </summary>
        /// <param name="info"> Объект-контейнер для сериализации. </param>
        /// <param name="context"> Контекст сериализации. </param>
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Null strings are left out and come back as null on deserialization, while showEmpty
            // is always written.
            if (keyName != null)
                info.AddValue("keyName", keyName);
            if (prefix != null)
                info.AddValue("prefix", prefix);
            info.AddValue("showEmpty", showEmpty);
            if (emptyString != null)
                info.AddValue("emptyString", emptyString);
        }

    }

    /// <summary>
    /// Коллекция информационных строк.
    /// </summary>
    [EntityType(EntityTypeCode.StaticCollection)]
    [LocalizedName("InfoString[]", "ru-RU")]
    [LocalizedName("InfoString[]")]
    [ProgId("Alnotor.Warehouse.InfoStringCollection")]
    [ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class InfoStringCollection : ThreadSafeCollection<Alnotor.Warehouse.InfoString>, System.Runtime.Serialization.ISerializable
    {
        #region Construction

        /// <summary>
        /// Инициализация.
        /// </summary>
        public InfoStringCollection()
        {
        }

        /// <summary>
        /// Конструктор для сериализации.
        /// </summary>
        /// <param name="info"> Объект-контейнер для сериализации. </param>
        /// <param name="context"> Контекст сериализации. </param>
        private InfoStringCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // This restores items the same way as the other collections: the "_items" array goes
            // directly into the private list of CollectionBase, without Add.
            Array tmpList = info.GetValue("_items", typeof(object)) as Array;
            Int32 count = (Int32)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(Int32));

            // Add items to list
            System.Reflection.FieldInfo fieldList = typeof(System.Collections.CollectionBase).GetField(
                "list", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            fieldList.SetValue(this, new ArrayList(tmpList));
        }

        /// <summary>
        /// Сериализация.
        /// </summary>
        /// <param name="info"> Объект-контейнер для сериализации. </param>
        /// <param name="context"> Контекст сериализации. </param>
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // These names must match the ones read in the deserialization constructor.
            info.AddValue("_items", ToArray());
            info.AddValue("_count", this.Count);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Ищет информационные строки в данной коллекции, определенные ключом отображаего значения. Подробнее смотрите документацию разработчика.
        /// </summary>
        /// <param name="keyName">Ключ отображаего значения. Подробнее смотрите документацию разработчика.</param>
        /// <returns>Коллекция найденных объектов - в случае наличия в текущей коллекции информационных строк с совпадающей искомой характеристикой, или не-null пустая коллекция.</returns>
        public InfoStringCollection FindByKeyName(string keyName)
        {
            if ( this.Count==0 )
                return new InfoStringCollection();

            InfoStringCollection lst = new InfoStringCollection();
            foreach (InfoString item in this)
            {
                // The match is exact, ordinal and case-sensitive, and null matches null. The
                // returned collection is new, but its items are shared with this one.
                if (item.KeyName == keyName)
                    lst.Add(item);
            }

            return lst;
        }

        /// <summary>
        /// Ищет информационные строки в данной коллекции, определенные преффиксом для строки.
        /// </summary>
        /// <param name="prefix">Преффикс для строки.</param>
        /// <returns>Коллекция найденных объектов - в случае наличия в текущей коллекции информационных строк с совпадающей искомой характеристикой, или не-null пустая коллекция.</returns>
        public InfoStringCollection FindByPrefix(string prefix)
        {
            if ( this.Count==0 )
                return new InfoStringCollection();

            InfoStringCollection lst = new InfoStringCollection();
            foreach (InfoString item in this)
            {
                // The match is exact and case-sensitive, so a prefix of "Cell:" does not match
                // "cell:".
                if (item.Prefix == prefix)
                    lst.Add(item);
            }

            return lst;
        }

        /// <summary>
        /// Ищет информационные строки в данной коллекции, определенные характеристикой - отображать ли, если значение не выставлено. true - отображать, false - нет.
        /// </summary>
        /// <param name="showEmpty">Отображать ли, если значение не выставлено. true - отображать, false - нет.</param>
        /// <returns>Коллекция найденных объектов - в случае наличия в текущей коллекции информационных строк с совпадающей искомой характеристикой, или не-null пустая коллекция.</returns>
        public InfoStringCollection FindByShowEmpty(bool showEmpty)
        {
            if ( this.Count==0 )
                return new InfoStringCollection();

            InfoStringCollection lst = new InfoStringCollection();
            foreach (InfoString item in this)
            {
                // The result holds every item whose ShowEmpty equals the argument.
                if (item.ShowEmpty == showEmpty)
                    lst.Add(item);
            }

            return lst;
        }

        /// <summary>
        /// Ищет информационные строки в данной коллекции, определенные характеристикой - строка для пустого значения.
        /// </summary>
        /// <param name="emptyString">Строка для пустого значения.</param>
        /// <returns>Коллекция найденных объектов - в случае наличия в текущей коллекции информационных строк с совпадающей искомой характеристикой, или не-null пустая коллекция.</returns>
        public InfoStringCollection FindByEmptyString(string emptyString)
        {
            if ( this.Count==0 )
                return new InfoStringCollection();

            InfoStringCollection lst = new InfoStringCollection();
            foreach (InfoString item in this)
            {
                // Null matches only a null EmptyString, and "" matches only "".
                if (item.EmptyString == emptyString)
                    lst.Add(item);
            }

            return lst;
        }

        #endregion

    }
}
