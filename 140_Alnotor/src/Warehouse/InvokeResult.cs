using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Reflection;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse.Compact;
using Alnotor.Parsing;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Результаты выполнения функции.
	/// </summary>
	public class InvokeResult : IXmlSelfSerializable, IExpandable, IDisposable
	{
		/// <summary>
		/// Признак демо.
		/// </summary>
		bool isDemo;
		/// <summary>Обернут ли результат в ObjModification.</summary>
		bool wrapped;
		/// <summary>
		/// Result names are case-insensitive, so "Qty" and "qty" are the same entry.
		/// </summary>
		Hashtable results = new Hashtable(StringComparer.OrdinalIgnoreCase);

		[NonSerialized]
		private Type   thisType;
		[NonSerialized]
		private bool   disposed = false;  //  to detect multiple Dispose calls.
		
		/// <summary>
		/// Конструктор результата вызова.
		/// </summary>
		public InvokeResult()
		{ }

		/// <summary>
		/// Содержит ли коллекция результат с заданным именем.
		/// </summary>
		/// <param name="resultName">Название результата.</param>
		/// <returns>true, если результат с заданным именем присутствует.</returns>
		public bool Contains(string resultName)
		{ return results.ContainsKey(resultName); }

		/// <summary>
		/// Сохраняет результат указанного имени.
		/// </summary>
		/// <param name="resultName">Название результата.</param>
		/// <param name="argvalue">Значение результата.</param>
		public void Add(string resultName, object argvalue)
		{
			results[resultName] = argvalue;
		}

		/// <summary>
		/// Удаляет результат указанного имени.
		/// </summary>
		/// <param name="resultName">Название результата.</param>
		public void Remove(string resultName)
		{
			results.Remove(resultName);
		}

		/// <summary>
		/// Возвращает вычисленное значение указанного результата.
		/// </summary>
		/// <param name="resultName">Сохранённый результат.</param>
		/// <returns>Возвращает вычисленное значение указанного результата.</returns>
		public object Get(string resultName)
		{
			return results[resultName];
		}

		/// <summary>
		/// Возвращает значение сохранённого результата как Int32 по указанному имени.
		/// </summary>
		/// <param name="resultName">Имя результата.</param>
		/// <returns>Значение результата, приведенное к Int32.</returns>
		/// <seealso cref="T:Alnotor.DataCollection.Convertion"/>
		public int GetInt(string resultName)
		{
			return (int)Convertion.Convert(results[resultName], typeof(int));
		}

		/// <summary>
		/// Возвращает значение сохранённого результата как Single по указанному имени.
		/// </summary>
		/// <param name="resultName">Имя результата.</param>
		/// <returns>Значение результата, приведенное к Single.</returns>
		/// <seealso cref="T:Alnotor.DataCollection.Convertion"/>
		public float GetFloat(string resultName)
		{
			return (float)Convertion.Convert(results[resultName], typeof(float));
		}

		/// <summary>
		/// Возвращает значение сохранённого результата как Double по указанному имени.
		/// </summary>
		/// <param name="resultName">Имя результата.</param>
		/// <returns>Значение результата, приведенное к Double.</returns>
		/// <seealso cref="T:Alnotor.DataCollection.Convertion"/>
		public double GetDouble(string resultName)
		{
			return (double)Convertion.Convert(results[resultName], typeof(double));
		}

		/// <summary>
		/// Возвращает значение сохранённого результата как String по указанному имени.
		/// </summary>
		/// <param name="resultName">Имя результата.</param>
		/// <returns>Значение результата, приведенное к String.</returns>
		/// <seealso cref="T:Alnotor.DataCollection.Convertion"/>
		public string GetString(string resultName)
		{
			return Convertion.ToString(results[resultName]);
		}

		/// <summary>
		/// Возвращает значение сохранённого результата как Boolean по указанному имени.
		/// </summary>
		/// <param name="resultName">Имя результата.</param>
		/// <returns>Значение результата, приведенное к Boolean.</returns>
		/// <seealso cref="T:Alnotor.DataCollection.Convertion"/>
		public bool GetBoolean(string resultName)
		{
			return Convertion.ToBoolean(results[resultName]);
		}

		/// <summary>
		/// Возвращает количество сохранённых результатов.
		/// </summary>
		public int Count
		{
			get { return results.Count;  }
		}
		
		/// <summary>
		/// Доступ к сохранённому результату по имени.
		/// </summary>
		public object this[string resultName]
		{
			get { return results[resultName]; }
			set { results[resultName] = value; }
		}

		/// <summary>
		/// Значение результата функции.
		/// </summary>
		public object Result
		{
			// The main result is stored under the empty-string key. It therefore also appears in
			// Fields with an empty name.
			get { return results[string.Empty]; }
			set { results[string.Empty] = value; }
		}

		/// <summary>
		/// Возвращает признак демонстрационного режима функции.
		/// </summary>
		public bool IsDemo
		{
			// Only the XML constructor can set this; a result built in code is never demo.
			get { return isDemo;  }
		}

		/// <summary>Обернут ли результат в ObjModification.</summary>
		public bool Wrapped
		{
			get { return wrapped; }
			set { wrapped = value; }
		}

		/// <summary>
		/// Возвращает строковое представление значения результата функции.
		/// </summary>
		public override string ToString()
		{
			if(results[string.Empty] != null)
				return results[string.Empty].ToString(); 
			else
				return "";
		}

		#region XmlSerializable
		/// <summary>
		/// Конструктор объекта с заполнением значений, прочитанных из Xml.
		/// </summary>
		/// <param name="schema">Схема xml-сериализации.</param>
		/// <param name="formater">Formater сериализации.</param>
		public InvokeResult(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			string attrisDemo = formater.ReadAttribute(schema, "isDemo", false);
			if(!string.IsNullOrEmpty(attrisDemo))
			{
				// A malformed value is ignored and the flag stays false.
				try { isDemo = bool.Parse(attrisDemo); } catch{}
			}
			string attrWrapped = formater.ReadAttribute(schema, "wrapped", false);
			if(!string.IsNullOrEmpty(attrWrapped))
			{
				try { wrapped = bool.Parse(attrWrapped); } catch{}
			}

			// The Hashtable from XML has the default comparer. Copying it restores
			// case-insensitive lookup. Keys that differ only by case make the copy throw
			// ArgumentException.
			results = formater.ReadNode(this, schema, "Results", false) as Hashtable;
			if(results == null)
				results = new Hashtable(StringComparer.OrdinalIgnoreCase);
			else
				results = new Hashtable(results,StringComparer.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Возвращает схему сериализации класса.
		/// </summary>
		/// <returns>Схема сериализации класса.</returns>
		public static XmlSerializationSchema GetSerializationSchema()
		{
			XmlSerializationSchema schema = new XmlSerializationSchema(typeof(InvokeResult));
			// Only the Results node is declared; the isDemo and wrapped attributes are written and
			// read directly.
			schema.AddEntry("Results", typeof (System.Collections.Hashtable), "Results", false);
			return schema;
		}

		/// <summary>
		/// Записывает данные в документ Xml.
		/// </summary>
		/// <param name="schema">Схема xml-сериализации.</param>
		/// <param name="formater">Formater сериализации.</param>
		public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			// Attributes are written before the child node; the reading constructor reads them in
			// the same order.
			formater.WriteAttribute(schema, "isDemo",  isDemo);
			formater.WriteAttribute(schema, "wrapped", wrapped);
			formater.WriteNode(schema, "Results", results, true);
		}
		#endregion

		#region IExpandable members
		/// <summary>
		/// Сохранённые результаты в виде набора значений полей.
		/// </summary>
		public FieldValueCollection Fields
		{
			get 
			{ 
				// Builds a snapshot; later Add or Remove calls do not change a collection already
				// returned.
				FieldValueCollection result = new FieldValueCollection(results.Keys.Count);
				foreach (string key in results.Keys)
				{
					FieldValue fv = new FieldValue();
					fv.FieldName = key;
					fv.Value = results[key];
					result.Add( fv );
				}
				return result; 
			}
		}

		/// <summary>
		/// Возвращает описание свойства (не поддерживается).
		/// </summary>
		public PropertyInfo GetProperty(string propertyName, FieldInfoCollection declaredFields)
		{
			return null;
		}

		/// <summary>
		/// Возвращает описания свойств (не поддерживается).
		/// </summary>
		public PropertyInfo[] GetProperties(FieldInfoCollection declaredFields)
		{
			return null;
		}

		/// <summary>
		/// Выдача поля по имени.
		/// </summary>
		/// <param name="fieldName">Наименование поля.</param>
		/// <returns>Значение поля.</returns>
		public object GetField(string fieldName)
		{
			if(thisType == null) thisType = this.GetType();
			// Unlike InvokeArgs, the property lookup ignores case. "result" returns the Result
			// property and "count" the entry count, never stored entries with those names.
			PropertyInfo pi = thisType.GetProperty(fieldName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
			if (pi != null && pi.GetIndexParameters().Length == 0) return pi.GetValue(this, null);
			return Get(fieldName);
		}

		/// <summary>
		/// Установка поля по имени.
		/// </summary>
		/// <param name="fieldName">Наименование поля.</param>
		/// <param name="value">Значение поля.</param>
		public void SetField(string fieldName, object value)
		{
			// SetField("Result", x) stores the key "Result", not the empty key. GetField("Result")
			// still returns the empty-key value through the property.
			this[fieldName] = value;
		}
		#endregion

		#region IDisposable members
		/// <summary>
		/// Выполняет определенные приложением задачи, связанные с удалением, высвобождением или сбросом неуправляемых ресурсов.
		/// </summary>
		public void Dispose()
		{
			// A second call does nothing. Exceptions from each item are swallowed so that one
			// failing value does not stop the rest.
			if (disposed) return;
			// With no table the flag is left unset; only a completed pass marks the object
			// disposed.
			if(results == null) return;
			foreach (object item in results.Values)
			{
				if(item != null && item is IDisposable)
				try {(item as IDisposable).Dispose();} catch(Exception) { }
			}
			// Clearing leaves the object usable but empty, so Result then reads null.
			results.Clear();
			disposed = true;
		}
		#endregion
	}

}
