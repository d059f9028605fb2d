namespace Alnotor.Warehouse
{
	using System;
	using System.IO;
	using System.Text;
	using System.Xml.Serialization;
	using System.Data;
	using System.Data.Common;
	using System.Data.SqlClient;
	using System.Runtime.InteropServices;
	using System.Collections;
	using System.Collections.Generic;
	using System.Reflection;
	using System.IO.Ports;
	using System.Management;

	using Alnotor.Device;
	using Alnotor.TelnetServer.Config;
	using Alnotor.Device.Extensions;
	using Alnotor.Device.Barcoding;
	
    using System.Runtime.Serialization.Formatters;
    using Alnotor.DataCollection;
    using Alnotor.DataCollection.Config;

	/// <summary>
	///  Коллекция IdReplacement
	/// </summary>
	[EntityType(EntityTypeCode.Collection),
	ComVisible(true),
	ProgId("Alnotor.Warehouse.IdReplacementCollection"),
	ClassInterface(ClassInterfaceType.AutoDual)]
	public class IdReplacementCollection : BusinessObjectCollection
	{
		/// <summary>
		/// Создает экземпляр класса Alnotor.Warehouse.IdReplacementCollection.
		/// </summary>
		public IdReplacementCollection() { }

		/// <summary>
		/// Создает экземпляр класса Alnotor.Warehouse.IdReplacementCollection, содержащего элементы, скопированные из указанного ICollection. 
		/// </summary>
		public IdReplacementCollection(ICollection collection)
		{
			// A null source throws, and an empty source gives an empty collection.
			if (collection == null)
				throw new ArgumentNullException("collection");
			// Every element is type-checked before any is added, so one wrong element throws and
			// leaves the collection empty.
			foreach (object o in collection)
				OnValidate(o);
			// AddRange on InnerList skips OnInsert, so the duplicate check does not apply to the
			// elements copied here.
			InnerList.AddRange( collection );
		}

		/// <summary>
		/// Rebuilds the collection from serialized data by writing an ArrayList made from the
		/// "_items" array straight into the private "list" field of CollectionBase, so OnValidate
		/// and OnInsert do not run for these items.
		/// </summary>
		private IdReplacementCollection(System.Runtime.Serialization.SerializationInfo info,
		System.Runtime.Serialization.StreamingContext context)
		{
			Array a = info.GetValue("_items", typeof(object)) as Array;
			int _count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
			// This reflection lookup depends on CollectionBase keeping its storage in a non-public
			// instance field named "list"; if the field cannot be found, the next line throws.
			FieldInfo _fieldInfo = typeof(CollectionBase).GetField("list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			_fieldInfo.SetValue(this, new ArrayList(a));
		}

		/// <summary>
		/// Выполняет дополнительные действия при проверке объекта.
		/// </summary>
		protected override void OnValidate(object element)
		{
			CheckCollectionItemType(element, typeof(IdReplacement));
			base.OnValidate(element);
		}

		/// <summary>
		/// Выполняет дополнительные действия при вставке элемента в <see cref="T:System.Collections.CollectionBase"></see> в указанном индексе. 
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			// Duplicates are found with List.Contains, which uses the elements' Equals. Adding the
			// same object twice throws, while two separate objects with equal values are both
			// accepted unless Equals is overridden.
			if (List.Contains(value))
				throw new ArgumentException(this.GetType().ToString() + MultiLang.TR.Translate("AZA0rg-4", " cannot contain dublicates."));
			IdReplacement obj = value as IdReplacement;
			base.OnInsert(index, value);
		}

		/// <summary>
		/// Метод является непригодным для данного класса. 
		/// </summary>
		/// <param name="index">Индекс параметра newValue. Равно 0. </param>
		/// <param name="oldValue">Объект, который требуется найти и взять взамен newValue.</param>
		/// <param name="newValue">Новое значение замещающее oldValue.</param>
		/// <exception cref="NotSupportedException"></exception>
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			// Replacing an element by index always throws, so the only way to change an element is
			// to remove it and add it again.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Выполняет добавление объекта Alnotor.Warehouse.IdReplacement в конец коллекции.
		/// </summary>
		/// <returns>Позиция, по которой был добавлен объект Alnotor.Warehouse.IdReplacement</returns>
		public int Add(IdReplacement idReplacement)
		{
			return List.Add(idReplacement);
		}

		/// <summary>
		/// Возвращает позицию объекта Alnotor.Warehouse.IdReplacement в коллекции.
		/// </summary>
		public int IndexOf(IdReplacement idReplacement)
		{
			return List.IndexOf(idReplacement);
		}

		/// <summary>
		/// Проверяет наличие в коллекции объекта Alnotor.Warehouse.IdReplacement.
		/// </summary>
		public bool Contains(IdReplacement idReplacement)
		{
			return List.Contains(idReplacement);
		}

		/// <summary>
		/// Исключает объект Alnotor.Warehouse.IdReplacement из коллекции.
		/// </summary>
		public void Remove(IdReplacement idReplacement)
		{
			List.Remove(idReplacement);
		}

		/// <summary>
		/// Возвращает объект Alnotor.Warehouse.IdReplacement из коллекции по указанному индексу.
		/// </summary>
		public IdReplacement this[int index]
		{
			get { return List[index] as IdReplacement; }
		}
		
		/// <summary>
		/// Осуществляет поиск данных по OldId
		/// </summary>
		public IdReplacementCollection FindByOldId(string oldId)
		{
			// Each search returns a new collection and never returns null, so callers can take
			// Count without checking. Matches keep their original order.
			if (Count == 0) return new IdReplacementCollection();
			IdReplacementCollection result = new IdReplacementCollection();
			foreach (IdReplacement iL in this)
				if (iL.OldId == oldId) result.Add(iL);
			return result;
		}

		/// <summary>
		/// Осуществляет поиск данных по NewId
		/// </summary>
		public IdReplacementCollection FindByNewId(string newId)
		{
			if (Count == 0) return new IdReplacementCollection();
			IdReplacementCollection result = new IdReplacementCollection();
			foreach (IdReplacement iL in this)
				if (iL.NewId == newId) result.Add(iL);
			return result;
		}

		/// <summary>
		/// Осуществляет поиск данных по IsPacking
		/// </summary>
		public IdReplacementCollection FindByIsPacking(bool isPacking)
		{
			if (Count == 0) return new IdReplacementCollection();
			IdReplacementCollection result = new IdReplacementCollection();
			foreach (IdReplacement iL in this)
				if (iL.IsPacking == isPacking) result.Add(iL);
			return result;
		}
	}


	/// <summary>
	/// Пара информационных строк динамического баркода.
	/// </summary>
	[EntityType(EntityTypeCode.Database),
    EntityBind("Alnotor.Warehouse.InfoString"),
	ComVisible(false),
	Guid("50d9a2e0-0da1-4dcc-b364-6ce2a40a9525"),
	ProgId("Alnotor.Warehouse.InfoString"),
	ClassInterface(ClassInterfaceType.AutoDual)]
	public class InfoString
	{
		/// <summary>
		/// Создает новый объект Alnotor.Warehouse.InfoString.
		/// </summary>

		public InfoString() { }

		/// <summary>
		/// Restores only the entries present in the serialized data. A field whose entry is missing
		/// keeps its default: null for strings and false for ShowEmpty.
		/// </summary>
		private InfoString(System.Runtime.Serialization.SerializationInfo info,
		System.Runtime.Serialization.StreamingContext context)
		{
			Hashtable _hashtable=new Hashtable();
			System.Runtime.Serialization.SerializationInfoEnumerator _enumerator = info.GetEnumerator();
			while (_enumerator.MoveNext())
			{
				System.Runtime.Serialization.SerializationEntry entry = _enumerator.Current;
				// Hashtable.Add throws if the same entry name appears twice.
				_hashtable.Add(entry.Name, entry.Value);
			}
			if (_hashtable.Contains("keyName"))
				keyName = Convertion.Convert(_hashtable["keyName"], typeof(String)) as string;
			if (_hashtable.Contains("prefix"))
				prefix = Convertion.Convert(_hashtable["prefix"], typeof(String)) as string;
			if (_hashtable.Contains("showEmpty"))
				showEmpty = (bool)Convertion.Convert(_hashtable["showEmpty"], typeof(bool));
			if (_hashtable.Contains("emptyString"))
				emptyString = Convertion.Convert(_hashtable["emptyString"], typeof(String)) as string;
		}
		private string keyName;

		/// <summary>
		/// Имя ключа динамического баркода.
		/// </summary>
		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design",
		 typeof(System.Drawing.Design.UITypeEditor))]
		public string KeyName
		{
			get { return keyName; }
			set
			{
				// The change hook runs only when the value really differs, so setting the same
				// value again does not call OnKeyNameChanged.
				if (keyName != value)
				{
					keyName = value;
					OnKeyNameChanged();
				}
			}
		}
		/// <summary>
		/// Метод, вызываемый при изменении свойства KeyName.
		/// </summary>
		protected virtual void OnKeyNameChanged() { }

		private string prefix;

		/// <summary>
		/// Описание выводимого поля.
		/// </summary>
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
		/// Метод, вызываемый при изменении свойства Prefix.
		/// </summary>
		protected virtual void OnPrefixChanged() { }

		private bool showEmpty;
		/// <summary>
		/// Отображать ли строку, если ее значение пусто? (Например, если ланные для ключа баркода 
		/// не были сгенерированы, отображать ли поле или скрыть?
		/// </summary>
		[System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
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
		/// Метод, вызываемый при изменении свойства ShowEmpty.
		/// </summary>
		protected virtual void OnShowEmptyChanged() { }

		private string emptyString;
		/// <summary>
		/// Строка значения, если данные с таким ключом не были сгенерированы.
		/// </summary>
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
		/// Метод, вызываемый при изменении свойства EmptyString.
		/// </summary>
		protected virtual void OnEmptyStringChanged() { }
	}

	/// <summary>
	///  Коллекция InfoStrings
	/// </summary>
	[EntityType(EntityTypeCode.Collection),
	ComVisible(false),
	ProgId("Alnotor.Warehouse.InfoStringCollection"),
	ClassInterface(ClassInterfaceType.AutoDual)]
	public class InfoStringCollection : BusinessObjectCollection
	{
		/// <summary>
		/// Создает экземпляр класса Alnotor.Warehouse.InfoStringCollection.
		/// </summary>
		public InfoStringCollection() { }

		/// <summary>
		/// Создает экземпляр класса Alnotor.Warehouse.InfoStringCollection, содержащего элементы, скопированные из указанного ICollection. 
		/// </summary>
		public InfoStringCollection(ICollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");
			foreach (object o in collection)
				OnValidate(o);
			InnerList.AddRange( collection );
		}

		private InfoStringCollection(System.Runtime.Serialization.SerializationInfo info,
		System.Runtime.Serialization.StreamingContext context)
		{
			Array a = info.GetValue("_items", typeof(object)) as Array;
			int _count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
			FieldInfo _fieldInfo = typeof(CollectionBase).GetField("list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			_fieldInfo.SetValue(this, new ArrayList(a));
		}

		/// <summary>
		/// Выполняет дополнительные действия при проверке объекта.
		/// </summary>
		protected override void OnValidate(object element)
		{
			CheckCollectionItemType(element, typeof(InfoString));
			base.OnValidate(element);
		}

		/// <summary>
		/// Выполняет дополнительные действия при вставке элемента в <see cref="T:System.Collections.CollectionBase"></see> в указанном индексе. 
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			if (List.Contains(value))
				throw new ArgumentException(this.GetType().ToString() + MultiLang.TR.Translate("AZA0rg-4", " cannot contain dublicates."));
			InfoString obj = value as InfoString;
			base.OnInsert(index, value);
		}

		/// <summary>
		/// Метод является непригодным для данного класса. 
		/// </summary>
		/// <param name="index">Индекс параметра newValue. Равно 0. </param>
		/// <param name="oldValue">Объект, который требуется найти и взять взамен newValue.</param>
		/// <param name="newValue">Новое значение замещающее oldValue.</param>
		/// <exception cref="NotSupportedException"></exception>
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Выполняет добавление объекта Alnotor.Warehouse.InfoString в конец коллекции.
		/// </summary>
		/// <returns>Позиция, по которой был добавлен объект Alnotor.Warehouse.InfoString</returns>
		public int Add(InfoString infoString)
		{
			return List.Add(infoString);
		}

		/// <summary>
		/// Возвращает позицию объекта Alnotor.Warehouse.InfoString в коллекции.
		/// </summary>
		public int IndexOf(InfoString infoString)
		{
			return List.IndexOf(infoString);
		}

		/// <summary>
		/// Проверяет наличие в коллекции объекта Alnotor.Warehouse.InfoString.
		/// </summary>
		public bool Contains(InfoString infoString)
		{
			return List.Contains(infoString);
		}

		/// <summary>
		/// Исключает объект Alnotor.Warehouse.InfoString из коллекции.
		/// </summary>
		public void Remove(InfoString infoString)
		{
			List.Remove(infoString);
		}

		/// <summary>
		/// Возвращает объект Alnotor.Warehouse.InfoString из коллекции по указанному индексу.
		/// </summary>
		public InfoString this[int index]
		{
			get { return List[index] as InfoString; }
		}
		
		/// <summary>
		/// Осуществляет поиск данных по KeyName
		/// </summary>
		public InfoStringCollection FindByKeyName(string keyName)
		{
			if (Count == 0) return new InfoStringCollection();
			InfoStringCollection result = new InfoStringCollection();
			foreach (InfoString iL in this)
				if (iL.KeyName == keyName) result.Add(iL);
			return result;
		}

		/// <summary>
		/// Осуществляет поиск данных по Prefix
		/// </summary>
		public InfoStringCollection FindByPrefix(string prefix)
		{
			if (Count == 0) return new InfoStringCollection();
			InfoStringCollection result = new InfoStringCollection();
			foreach (InfoString iL in this)
				if (iL.Prefix == prefix) result.Add(iL);
			return result;
		}

		/// <summary>
		/// Осуществляет поиск данных по ShowEmpty
		/// </summary>
		public InfoStringCollection FindByShowEmpty(bool showEmpty)
		{
			if (Count == 0) return new InfoStringCollection();
			InfoStringCollection result = new InfoStringCollection();
			foreach (InfoString iL in this)
				if (iL.ShowEmpty == showEmpty) result.Add(iL);
			return result;
		}

		/// <summary>
		/// Осуществляет поиск данных по EmptyString
		/// </summary>
		public InfoStringCollection FindByEmptyString(string emptyString)
		{
			if (Count == 0) return new InfoStringCollection();
			InfoStringCollection result = new InfoStringCollection();
			foreach (InfoString iL in this)
				if (iL.EmptyString == emptyString) result.Add(iL);
			return result;
		}
	}



		/// <summary>
	///  Содержит имя шаблона этикетки и значения полей этикетки 
	/// </summary>
	[EntityType(EntityTypeCode.Database),
    EntityBind("Alnotor.Warehouse.Label"),
	Guid("27389fd0-df5c-407e-ad91-ebba0060aa92"),
	ComVisible(true),
	ProgId("Alnotor.Warehouse.Label"),
	ClassInterface(ClassInterfaceType.AutoDual)]
	public class Label : BusinessObject
	{
		/// <summary>
		/// Создает новый объект Alnotor.Warehouse.Label.
		/// </summary>
		public Label() { }
		/// <summary>
		/// Missing "fieldNames" or "fieldValues" entries leave the empty lists created by the field
		/// initializers. An entry that does not convert to ArrayList becomes null, which Add and
		/// GetValue handle.
		/// </summary>
		private Label(System.Runtime.Serialization.SerializationInfo info,
		System.Runtime.Serialization.StreamingContext context)
		{
			Hashtable _hashtable=new Hashtable();
			System.Runtime.Serialization.SerializationInfoEnumerator _enumerator = info.GetEnumerator();
			while (_enumerator.MoveNext())
			{
				System.Runtime.Serialization.SerializationEntry entry = _enumerator.Current;
				_hashtable.Add(entry.Name, entry.Value);
			}
			if (_hashtable.Contains("templateName"))
				templateName = Convertion.Convert(_hashtable["templateName"], typeof(String)) as string;
			if (_hashtable.Contains("fieldNames"))
				fieldNames = Convertion.Convert(_hashtable["fieldNames"], typeof(ArrayList)) as ArrayList;
			if (_hashtable.Contains("fieldValues"))
				fieldValues = Convertion.Convert(_hashtable["fieldValues"], typeof(ArrayList)) as ArrayList;
		}
		private string templateName;

		/// <summary>
		/// Имя шаблона этикетки. 
		/// </summary>
		public string TemplateName
		{
			get { return templateName; }
			set
			{
				if (templateName != value)
				{
					templateName = value;
					OnTemplateNameChanged();
				}
			}
		}
		/// <summary>
		/// Метод, вызываеммый при изменении свойства TemplateName.
		/// </summary>
		protected virtual void OnTemplateNameChanged() { }

		private ArrayList fieldNames = new ArrayList();

		/// <summary>
		/// Имена полей этикетки. 
		/// </summary>
		internal ArrayList FieldNames
		{
			get { return fieldNames; }
			set
			{
				if (fieldNames != value)
				{
					fieldNames = value;
					OnFieldNamesChanged();
				}
			}
		}
		/// <summary>
		/// Метод, вызываеммый при изменении свойства FieldNames.
		/// </summary>
		protected virtual void OnFieldNamesChanged() { }

		private ArrayList fieldValues = new ArrayList();

		/// <summary>
		/// Значения полей этикетки. 
		/// </summary>
		internal ArrayList FieldValues
		{
			get { return fieldValues; }
			set
			{
				if (fieldValues != value)
				{
					fieldValues = value;
					OnFieldValuesChanged();
				}
			}
		}
		/// <summary>
		/// Метод, вызываеммый при изменении свойства FieldValues.
		/// </summary>
		protected virtual void OnFieldValuesChanged() { }

		/// <summary>
		/// Names and values are stored in two parallel lists, and the name at index i belongs to
		/// the value at index i. Duplicate names are allowed; GetValue(string) returns only the
		/// first one.
		/// </summary>
		public void Add(string name, object value)
		{
			// Recreates both lists together when the name list is null, so the parallel indexes
			// stay aligned.
			if (fieldNames == null)
			{
				fieldNames = new ArrayList();
				fieldValues = new ArrayList();
			}
			fieldNames.Add(name);
			fieldValues.Add(value);
		}
		
		/// <summary>
		/// Returns an empty string when the name is absent, when the list is null, or when any
		/// exception occurs, so a missing field cannot be told apart from a field whose value is
		/// "". A name match is exact and case-sensitive.
		/// </summary>
		public object GetValue(string name)
		{
			try
			{
				if (fieldNames == null) return "";
				int i = 0;
				foreach (string fName in fieldNames)
				{
					if (fName == name) return fieldValues[i];
					i++;
				}
				return "";
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// An index outside the value list returns "" instead of throwing.
		/// </summary>
		public object GetValue(int index)
		{
			try
			{
				return fieldValues[index];
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// Returns "" for an index out of range. It returns null when the entry at that index is
		/// not a string.
		/// </summary>
		public string GetName(int index)
		{
			try
			{
				return fieldNames[index] as string;
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// The count comes from the name list only and is 0 when that list is null.
		/// </summary>
		public int Count
		{
			get
			{
				if (fieldNames == null) return 0;
				else return fieldNames.Count;
			}
		}
	}

	/// <summary>
	///  Коллекция Label
	/// </summary>
	[EntityType(EntityTypeCode.Collection),
	ComVisible(true),
	ProgId("Alnotor.Warehouse.LabelCollection"),
	ClassInterface(ClassInterfaceType.AutoDual)]
	public class LabelCollection : BusinessObjectCollection
	{
		/// <summary>
		/// Создает экземпляр класса Alnotor.Warehouse.LabelCollection.
		/// </summary>
		public LabelCollection() { }

		/// <summary>
		/// Создает экземпляр класса Alnotor.Warehouse.LabelCollection, содержащего элементы, скопированные из указанного ICollection. 
		/// </summary>
		public LabelCollection(ICollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");
			foreach (object o in collection)
				OnValidate(o);
			InnerList.AddRange( collection );
		}

		private LabelCollection(System.Runtime.Serialization.SerializationInfo info,
		System.Runtime.Serialization.StreamingContext context)
		{
			Array a = info.GetValue("_items", typeof(object)) as Array;
			int _count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
			FieldInfo _fieldInfo = typeof(CollectionBase).GetField("list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			_fieldInfo.SetValue(this, new ArrayList(a));
		}

		/// <summary>
		/// Выполняет дополнительные действия при проверке объекта.
		/// </summary>
		protected override void OnValidate(object element)
		{
			CheckCollectionItemType(element, typeof(Label));
			base.OnValidate(element);
		}

		/// <summary>
		/// Выполняет дополнительные действия при вставке элемента в <see cref="T:System.Collections.CollectionBase"></see> в указанном индексе. 
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			if (List.Contains(value))
				throw new ArgumentException(this.GetType().ToString() + MultiLang.TR.Translate("AZA0rg-4", " cannot contain dublicates."));
			Label obj = value as Label;
			base.OnInsert(index, value);
		}

		/// <summary>
		/// Метод является непригодным для данного класса. 
		/// </summary>
		/// <param name="index">Индекс параметра newValue. Равно 0. </param>
		/// <param name="oldValue">Объект, который требуется найти и взять взамен newValue.</param>
		/// <param name="newValue">Новое значение замещающее oldValue.</param>
		/// <exception cref="NotSupportedException"></exception>
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Выполняет добавление объекта Alnotor.Warehouse.Label в конец коллекции.
		/// </summary>
		/// <returns>Позиция, по которой был добавлен объект Alnotor.Warehouse.Label</returns>
		public int Add(Label label)
		{
			return List.Add(label);
		}

		/// <summary>
		/// Возвращает позицию объекта Alnotor.Warehouse.Label в коллекции.
		/// </summary>
		public int IndexOf(Label label)
		{
			return List.IndexOf(label);
		}

		/// <summary>
		/// Проверяет наличие в коллекции объекта Alnotor.Warehouse.Label.
		/// </summary>
		public bool Contains(Label label)
		{
			return List.Contains(label);
		}

		/// <summary>
		/// Исключает объект Alnotor.Warehouse.Label из коллекции.
		/// </summary>
		public void Remove(Label label)
		{
			List.Remove(label);
		}

		/// <summary>
		/// Возвращает объект Alnotor.Warehouse.Label из коллекции по указанному индексу.
		/// </summary>
		public Label this[int index]
		{
			get { return List[index] as Label; }
		}
		
		/// <summary>
		/// Осуществляет поиск данных по TemplateName
		/// </summary>
		public LabelCollection FindByTemplateName(string templateName)
		{
			if (Count == 0) return new LabelCollection();
			LabelCollection result = new LabelCollection();
			foreach (Label iL in this)
				if (iL.TemplateName == templateName) result.Add(iL);
			return result;
		}

		/// <summary>
		/// Осуществляет поиск данных по FieldNames
		/// </summary>
		public LabelCollection FindByFieldNames(System.Collections.ArrayList fieldNames)
		{
			// Compares list references rather than contents, so only a label that holds this exact
			// ArrayList instance matches.
			if (Count == 0) return new LabelCollection();
			LabelCollection result = new LabelCollection();
			foreach (Label iL in this)
				if (iL.FieldNames == fieldNames) result.Add(iL);
			return result;
		}

		/// <summary>
		/// Осуществляет поиск данных по FieldValues
		/// </summary>
		public LabelCollection FindByFieldValues(System.Collections.ArrayList fieldValues)
		{
			if (Count == 0) return new LabelCollection();
			LabelCollection result = new LabelCollection();
			foreach (Label iL in this)
				if (iL.FieldValues == fieldValues) result.Add(iL);
			return result;
		}
	}


	/// <summary>
	/// Данные о шаблоне этикетки.
	/// </summary>
	[EntityType(EntityTypeCode.Database),
    EntityBind("Alnotor.Warehouse.LabelTemplate"),
	Guid("949c0ea8-a63a-49a1-ab27-ecbe6acab44a"),
	ComVisible(false),
	ProgId("Alnotor.Warehouse.LabelTemplate"),
	ClassInterface(ClassInterfaceType.AutoDual)]
	public class LabelTemplate : BusinessObject
	{
		/// <summary>
		/// Создает новый объект Alnotor.Warehouse.LabelTemplate.
		/// </summary>

		public LabelTemplate() { }

		/// <summary>
		/// Name of template subdirectory.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public string DirName { get; set; }

		/// <summary>
		/// The full name is the key used for uniqueness and lookup. For example, DirName "Boxes"
		/// and Name "Small" give "Boxes\Small", and an empty DirName gives just "Small".
		/// </summary>
		public string FullName()
		{
			if (string.IsNullOrEmpty(DirName))
				return Name;
			else
				return Path.Combine(DirName, Name);
		}

		/// <summary>
		/// Splits at the first backslash only. "Boxes\Small" returns "Small" with dirName "Boxes",
		/// and "A\B\C" returns "B\C" with dirName "A". A name with no backslash comes back
		/// unchanged with dirName set to null. A null name throws.
		/// </summary>
		public static string GetNameFromFullName(string name, out string dirName)
		{
			dirName = null;
			int i = name.IndexOf("\\");
			if (i==-1)
				return name;
			else
			{
				dirName = name.Substring(0, i);
				return name.Substring(i + 1);
			}
		}

		/// <summary>
		/// Only "name" and "templateCode" are read back here. DirName and LabelType keep their
		/// defaults after deserialization.
		/// </summary>
		private LabelTemplate(System.Runtime.Serialization.SerializationInfo info,
		System.Runtime.Serialization.StreamingContext context)
		{
			Hashtable _hashtable=new Hashtable();
			System.Runtime.Serialization.SerializationInfoEnumerator _enumerator = info.GetEnumerator();
			while (_enumerator.MoveNext())
			{
				System.Runtime.Serialization.SerializationEntry entry = _enumerator.Current;
				_hashtable.Add(entry.Name, entry.Value);
			}
			if (_hashtable.Contains("name"))
				name = Convertion.Convert(_hashtable["name"], typeof(String)) as string;
			if (_hashtable.Contains("templateCode"))
				templateCode = Convertion.Convert(_hashtable["templateCode"], typeof(String)) as string;
		}
		private string name;

		/// <summary>
		/// Имя шаблона. 
		/// </summary>
		[Primary()]
		public string Name
		{
			get { return name; }
			set
			{
				if (name != value)
				{
					name = value;
					OnNameChanged();
				}
			}
		}
		/// <summary>
		/// Метод, вызываемый при изменении свойства Name.
		/// </summary>
		protected virtual void OnNameChanged() { }

		private string templateCode;

		/// <summary>
		/// Шаблон этикетки. 
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public string TemplateCode
		{
			get { return templateCode; }
			set
			{
				if (templateCode != value)
				{
					templateCode = value;
					OnTemplateCodeChanged();
				}
			}
		}

		/// <summary>
		/// Template type.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public LabelTypes LabelType { get; set; }

		/// <summary>
		/// Метод, вызываемый при изменении свойства TemplateCode.
		/// </summary>
		protected virtual void OnTemplateCodeChanged() { }
	}

	/// <summary>
	///  Коллекция LabelTemlates
	/// </summary>
	[EntityType(EntityTypeCode.Collection),
	ComVisible(false),
	ProgId("Alnotor.Warehouse.LabelTemplateCollection"),
	ClassInterface(ClassInterfaceType.AutoDual)]
	public class LabelTemplateCollection : BusinessObjectCollection
	{
		/// <summary>
		/// Создает экземпляр класса Alnotor.Warehouse.LabelTemplateCollection.
		/// </summary>
		public LabelTemplateCollection() { }

		/// <summary>
		/// Создает экземпляр класса Alnotor.Warehouse.LabelTemplateCollection, содержащего элементы, скопированные из указанного ICollection. 
		/// </summary>
		public LabelTemplateCollection(ICollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");
			foreach (object o in collection)
				OnValidate(o);
			InnerList.AddRange( collection );
		}

		private LabelTemplateCollection(System.Runtime.Serialization.SerializationInfo info,
		System.Runtime.Serialization.StreamingContext context)
		{
			Array a = info.GetValue("_items", typeof(object)) as Array;
			int _count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
			FieldInfo _fieldInfo = typeof(CollectionBase).GetField("list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			_fieldInfo.SetValue(this, new ArrayList(a));
		}

		/// <summary>
		/// Выполняет дополнительные действия при проверке объекта.
		/// </summary>
		protected override void OnValidate(object element)
		{
			CheckCollectionItemType(element, typeof(LabelTemplate));
			base.OnValidate(element);
		}

		/// <summary>
		/// Выполняет дополнительные действия при вставке элемента в <see cref="T:System.Collections.CollectionBase"></see> в указанном индексе. 
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			// Besides rejecting the same object twice, this also rejects a second template with
			// the same full name, so the same Name can exist only under different DirName values.
			if (List.Contains(value))
				throw new ArgumentException(this.GetType().ToString() + MultiLang.TR.Translate("AZA0rg-4", " cannot contain dublicates."));
			LabelTemplate obj = value as LabelTemplate;
			// The check runs before base.OnInsert, so a rejected template is never added.
			if (FindByName(obj.FullName()) != null)
				throw new ArgumentException(MultiLang.TR.Translate("Amxqhw-461", "LabelTemplateCollection already contains element with Name = ")
					+ obj.FullName().ToString() + ".");
			base.OnInsert(index, value);
		}

		/// <summary>
		/// Метод является непригодным для данного класса. 
		/// </summary>
		/// <param name="index">Индекс параметра newValue. Равно 0. </param>
		/// <param name="oldValue">Объект, который требуется найти и взять взамен newValue.</param>
		/// <param name="newValue">Новое значение замещающее oldValue.</param>
		/// <exception cref="NotSupportedException"></exception>
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Выполняет добавление объекта Alnotor.Warehouse.LabelTemplate в конец коллекции.
		/// </summary>
		/// <returns>Позиция, по которой был добавлен объект Alnotor.Warehouse.LabelTemplate</returns>
		public int Add(LabelTemplate labelTemplate)
		{
			return List.Add(labelTemplate);
		}

		/// <summary>
		/// Возвращает позицию объекта Alnotor.Warehouse.LabelTemplate в коллекции.
		/// </summary>
		public int IndexOf(LabelTemplate labelTemplate)
		{
			return List.IndexOf(labelTemplate);
		}

		/// <summary>
		/// Проверяет наличие в коллекции объекта Alnotor.Warehouse.LabelTemplate.
		/// </summary>
		public bool Contains(LabelTemplate labelTemplate)
		{
			return List.Contains(labelTemplate);
		}

		/// <summary>
		/// Исключает объект Alnotor.Warehouse.LabelTemplate из коллекции.
		/// </summary>
		public void Remove(LabelTemplate labelTemplate)
		{
			List.Remove(labelTemplate);
		}

		/// <summary>
		/// Возвращает объект Alnotor.Warehouse.LabelTemplate из коллекции по указанному индексу.
		/// </summary>
		public LabelTemplate this[int index]
		{
			get { return List[index] as LabelTemplate; }
		}

		/// <summary>
		/// Осуществляет поиск данных по Name
		/// </summary>
		public LabelTemplate FindByName(string name)
		{
			// Matches on FullName() rather than on Name, so a template stored in a subdirectory is
			// found only by its "dir\name" form.
			if (Count == 0) return null;
			foreach(LabelTemplate lt in this)
				if (lt.FullName() == name) return lt;
			return null;
		}

		/// <summary>
		/// Осуществляет поиск данных по TemplateCode
		/// </summary>
		public LabelTemplateCollection FindByTemplateCode(string templateCode)
		{
			if (Count == 0) return new LabelTemplateCollection();
			LabelTemplateCollection result = new LabelTemplateCollection();
			foreach (LabelTemplate iL in this)
				if (iL.TemplateCode == templateCode) result.Add(iL);
			return result;
		}
	}


	/// <summary>
	/// Содержит информацию о лицензиях.
	/// </summary>
	[EntityType(EntityTypeCode.Database),
    EntityBind("Alnotor.Warehouse.LicenseInfo"),
	Guid("f0457b1e-e10e-460d-80c8-c91e579c1285"),
	ComVisible(true),
	ProgId("Alnotor.Warehouse.LicenseInfo"),
	ClassInterface(ClassInterfaceType.AutoDual)]
	public class LicenseInfo : BusinessObject
	{
		/// <summary>
		/// Создает новый объект Alnotor.Warehouse.LicenseInfo.
		/// </summary>
		public LicenseInfo() { }
		/// <summary>
		/// Entries that are missing leave CompanyName null, EndDate at DateTime.MinValue and
		/// MaxUsers at 0. HaspCode is not restored and stays "".
		/// </summary>
		private LicenseInfo(System.Runtime.Serialization.SerializationInfo info,
		System.Runtime.Serialization.StreamingContext context)
		{
			Hashtable _hashtable=new Hashtable();
			System.Runtime.Serialization.SerializationInfoEnumerator _enumerator = info.GetEnumerator();
			while (_enumerator.MoveNext())
			{
				System.Runtime.Serialization.SerializationEntry entry = _enumerator.Current;
				_hashtable.Add(entry.Name, entry.Value);
			}
			if (_hashtable.Contains("companyName"))
				companyName = Convertion.Convert(_hashtable["companyName"], typeof(String)) as string;
			if (_hashtable.Contains("endDate"))
				endDate = (DateTime)Convertion.Convert(_hashtable["endDate"], typeof(DateTime));
			if (_hashtable.Contains("maxUsers"))
				maxUsers = (int)Convertion.Convert(_hashtable["maxUsers"], typeof(int));
		}
		private string companyName;

		/// <summary>
		/// Имя компании.
		/// </summary>
		public string CompanyName
		{
			get { return companyName; }
			set
			{
				if (companyName != value)
				{
					companyName = value;
					OnCompanyNameChanged();
				}
			}
		}
		/// <summary>
		/// Метод, вызываемый при изменении свойства CompanyName.
		/// </summary>
		protected virtual void OnCompanyNameChanged() { }

		private DateTime endDate;

		/// <summary>
		/// Срок действия.
		/// </summary>
		public DateTime EndDate
		{
			get { return endDate; }
			set
			{
				if (endDate != value)
				{
					endDate = value;
					OnEndDateChanged();
				}
			}
		}
		/// <summary>
		/// Метод, вызываемый при изменении свойства EndDate.
		/// </summary>
		protected virtual void OnEndDateChanged() { }

		private int maxUsers;

		/// <summary>
		/// Максимальное число пользователей.
		/// </summary>
		public int MaxUsers
		{
			get { return maxUsers; }
			set
			{
				if (maxUsers != value)
				{
					maxUsers = value;
					OnMaxUsersChanged();
				}
			}
		}
		/// <summary>
		/// Метод, вызываемый при изменении свойства MaxUsers.
		/// </summary>
		protected virtual void OnMaxUsersChanged() { }

		/// <summary>
		/// Unlike the other properties, this one has no change hook and is assigned even when the
		/// value is the same.
		/// </summary>
		private string haspCode = "";
		public string HaspCode
		{
			get { return haspCode; }
			set { haspCode = value; }
		}
	}

	/// <summary>
	///  Коллекция LicenseInfos
	/// </summary>
	[EntityType(EntityTypeCode.Collection),
	ComVisible(true),
	ProgId("Alnotor.Warehouse.LicenseInfoCollection"),
	ClassInterface(ClassInterfaceType.AutoDual)]
	public class LicenseInfoCollection : BusinessObjectCollection
	{
		/// <summary>
		/// Создает экземпляр класса Alnotor.Warehouse.LicenseInfoCollection.
		/// </summary>
		public LicenseInfoCollection() { }

		/// <summary>
		/// Создает экземпляр класса Alnotor.Warehouse.LicenseInfoCollection, содержащего элементы, скопированные из указанного ICollection. 
		/// </summary>
		public LicenseInfoCollection(ICollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");
			foreach (object o in collection)
				OnValidate(o);
			InnerList.AddRange( collection );
		}

		private LicenseInfoCollection(System.Runtime.Serialization.SerializationInfo info,
		System.Runtime.Serialization.StreamingContext context)
		{
			Array a = info.GetValue("_items", typeof(object)) as Array;
			int _count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
			FieldInfo _fieldInfo = typeof(CollectionBase).GetField("list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			_fieldInfo.SetValue(this, new ArrayList(a));
		}

		/// <summary>
		/// Выполняет дополнительные действия при проверке объекта.
		/// </summary>
		protected override void OnValidate(object element)
		{
			CheckCollectionItemType(element, typeof(LicenseInfo));
			base.OnValidate(element);
		}

		/// <summary>
		/// Выполняет дополнительные действия при вставке элемента в <see cref="T:System.Collections.CollectionBase"></see> в указанном индексе. 
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			if (List.Contains(value))
				throw new ArgumentException(this.GetType().ToString() + MultiLang.TR.Translate("AZA0rg-4", " cannot contain dublicates."));
			LicenseInfo obj = value as LicenseInfo;
			base.OnInsert(index, value);
		}

		/// <summary>
		/// Метод является непригодным для данного класса. 
		/// </summary>
		/// <param name="index">Индекс параметра newValue. Равно 0. </param>
		/// <param name="oldValue">Объект, который требуется найти и взять взамен newValue.</param>
		/// <param name="newValue">Новое значение замещающее oldValue.</param>
		/// <exception cref="NotSupportedException"></exception>
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Выполняет добавление объекта Alnotor.Warehouse.LicenseInfo в конец коллекции.
		/// </summary>
		/// <returns>Позиция, по которой был добавлен объект Alnotor.Warehouse.LicenseInfo</returns>
		public int Add(LicenseInfo licenseInfo)
		{
			return List.Add(licenseInfo);
		}

		/// <summary>
		/// Возвращает позицию объекта Alnotor.Warehouse.LicenseInfo в коллекции.
		/// </summary>
		public int IndexOf(LicenseInfo licenseInfo)
		{
			return List.IndexOf(licenseInfo);
		}

		/// <summary>
		/// Проверяет наличие в коллекции объекта Alnotor.Warehouse.LicenseInfo.
		/// </summary>
		public bool Contains(LicenseInfo licenseInfo)
		{
			return List.Contains(licenseInfo);
		}

		/// <summary>
		/// Исключает объект Alnotor.Warehouse.LicenseInfo из коллекции.
		/// </summary>
		public void Remove(LicenseInfo licenseInfo)
		{
			List.Remove(licenseInfo);
		}

		/// <summary>
		/// Возвращает объект Alnotor.Warehouse.LicenseInfo из коллекции по указанному индексу.
		/// </summary>
		public LicenseInfo this[int index]
		{
			get { return List[index] as LicenseInfo; }
		}
		
		/// <summary>
		/// Осуществляет поиск данных по CompanyName
		/// </summary>
		public LicenseInfoCollection FindByCompanyName(string companyName)
		{
			if (Count == 0) return new LicenseInfoCollection();
			LicenseInfoCollection result = new LicenseInfoCollection();
			foreach (LicenseInfo iL in this)
				if (iL.CompanyName == companyName) result.Add(iL);
			return result;
		}

		/// <summary>
		/// Осуществляет поиск данных по EndDate
		/// </summary>
		public LicenseInfoCollection FindByEndDate(DateTime endDate)
		{
			// DateTime equality compares ticks only, so a date with a different time of day does
			// not match.
			if (Count == 0) return new LicenseInfoCollection();
			LicenseInfoCollection result = new LicenseInfoCollection();
			foreach (LicenseInfo iL in this)
				if (iL.EndDate == endDate) result.Add(iL);
			return result;
		}

		/// <summary>
		/// Осуществляет поиск данных по MaxUsers
		/// </summary>
		public LicenseInfoCollection FindByMaxUsers(int maxUsers)
		{
			if (Count == 0) return new LicenseInfoCollection();
			LicenseInfoCollection result = new LicenseInfoCollection();
			foreach (LicenseInfo iL in this)
				if (iL.MaxUsers == maxUsers) result.Add(iL);
			return result;
		}
	}

				[ComVisible(false)]
	internal class ManagementModelReference : Alnotor.Adc.ComponentModel.ComModelReference
	{
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Registers the component with the designer container before it is initialized.
		/// </summary>
		public ManagementModelReference(System.ComponentModel.IContainer container)
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			container.Add(this);
			InitializeComponent();
		}

		public ManagementModelReference()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Owned components are released only on an explicit Dispose and not during
			// finalization.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			//
			// ModelReference
			//
			this.ModelFilePath = "D:\\Projects\\EasyWarehouse\\Alnotor.EasyWarehouse\\Alnotor.Warehouse\\ManagementModel.model.xml";
		}

	}

    



	/// <summary>
	/// Сообщение в журнале сообщений.
	/// </summary>
	[ComVisible(false), EntityType(EntityTypeCode.Database)]
	public class Message : Expandable
	{
		public Message()
		{
		}

		private string id;
		public string Id
		{
			get { return id; }
			set { id = value; }
		}

		private string sender = "";
		public string Sender
		{
			get { return sender; }
			set { sender = value; }
		}

		private string text = "";
		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		private bool isError = false;
		public bool IsError
		{
			get { return isError; }
			set { isError = value; }
		}

		/// <summary>
		/// DateTime.MinValue marks a message that has not been given a sending time.
		/// </summary>
		private DateTime sendingTime = DateTime.MinValue;
		public DateTime SendingTime
		{
			get { return sendingTime; }
			set { sendingTime = value; }
		}
	}

	/// <summary>
	/// Коллекция сообщений журнала сообщений.
	/// </summary>
	[ComVisible(false), EntityType(EntityTypeCode.Collection)]
	public class MessageCollection: BusinessObjectCollection
	{
		public MessageCollection()
		{
		}

		/// <summary>
		/// Добавление элемента в коллекцию.
		/// </summary>
		public int Add(Message m)
		{
			return List.Add(m);
		}

		/// <summary>
		/// The base call makes no change, and the item has not been added to the list yet at this
		/// point. FindById therefore sees only the existing messages, and a message with a
		/// duplicate Id throws before it is stored.
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			base.OnInsert(index, value);
			Message obj = value as Message;
			// A null value here throws NullReferenceException. A message with a null Id is
			// accepted only while no other message has a null Id.
			if (FindById(obj.Id)!=null)
				throw new ArgumentException(MultiLang.TR.Translate("AZ6syg-217", "MessageCollection already contains element with Id = ")
					+ obj.Id.ToString() + ".");
		}

		/// <summary>
		/// Поиск объекта по ключу.
		/// </summary>
		/// <param name="id">Ключ объека.</param>
		/// <returns>Объект или null, если ключ не найден.</returns>
		public Message FindById(string id)
		{
			// Returns the first message whose Id equals the argument, using ordinal string
			// equality, or null if there is none.
			if (Count == 0) return null;
			foreach (Message d in this)
			{
				if (d.Id == id)
					return d;
			}
			return null;
		}
	}


	
}
