using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.Specialized;
using System.Text;
using System.Reflection;

using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Infrastructure;
using Alnotor.Parsing;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Аргументы вызова функции.
	/// </summary>
	/// <remarks> 
	/// Формат:
	/// <pre>
	/// InvokeArgs ::= '(' (<arg> (',' <arg>)*)? ')' 
	/// arg ::= ( <int> | <string> | <ident> ) 
	/// </pre>
	/// </remarks>
	public class InvokeArgs : IXmlSelfSerializable, IExpandable
	{
		Type thisType;

		/// <summary>
		/// ListDictionary searches linearly and compares keys with Equals, so argument names are
		/// case-sensitive. This differs from InvokeResult.
		/// </summary>
		ListDictionary argslist = new ListDictionary();
		
		/// <summary>
		/// Конструктор аргументов вызова.
		/// </summary>
		public InvokeArgs()
		{}

		/// <summary>
		/// Значения аргументов функции.
		/// </summary>
		[XmlSerializable(XmlSerializationType.Node)]
		public ListDictionary Values
		{
			get { return argslist; }
		}

		/// <summary>
		/// Добавление именованного аргумента в список.
		/// </summary>
		/// <param name="argname">Имя аргумента.</param>
		/// <param name="argvalue">Значение аргумента.</param>
		public void AddArg(string argname, object argvalue)
		{
			// Assigning an existing name overwrites it, so names stay unique. A null name throws.
			argslist[argname] = argvalue; 
		}

		/// <summary>
		/// Удаление именованного аргумента из списка.
		/// </summary>
		/// <param name="argname">Имя аргумента.</param>
		public void RemoveArg(string argname)
		{
			// Removing a name that is not present does nothing.
			argslist.Remove(argname); 
		}

		/// <summary>
		/// Возвращает значение именованного аргумента из списка.
		/// </summary>
		/// <param name="argname">Имя аргумента.</param>
		/// <returns>Значение аргумента.</returns>
		public object GetArg(string argname)
		{
			// An unknown name yields null rather than throwing.
			return argslist[argname]; 
		}

		/// <summary>
		/// Возвращает значение аргумента указанного в виде параметра argname.
		/// <seealso cref="GetInt(string)"/></summary>
		/// <param name="argname">параметр блока описывающий имя аргумента.</param>
		/// <returns>Значение аргумента в виде целого числа.</returns>
		public int GetInt(string argname)
		{
			// The cast unboxes, so Convertion must return an int here. A missing argument reaches
			// Convertion as null.
			return (int)Convertion.Convert(argslist[argname], typeof(int));
		}

		/// <summary>
		/// Возвращает значение аргумента указанного в виде параметра argname.
		/// <seealso cref="GetFloat(string)"/></summary>
		/// <param name="argname">параметр блока описывающий имя аргумента.</param>
		/// <returns>Значение аргумента в виде вещественного числа.</returns>
		public float GetFloat(string argname)
		{
			return (float)Convertion.Convert(argslist[argname], typeof(float));
		}

		/// <summary>
		/// Возвращает значение аргумента указанного в виде параметра argname.
		/// <seealso cref="GetDouble(string)"/></summary>
		/// <param name="argname">параметр блока описывающий имя аргумента.</param>
		/// <returns>Значение аргумента в виде двойного точного вещественного числа.</returns>
		public double GetDouble(string argname)
		{
			return (double)Convertion.Convert(argslist[argname], typeof(double));
		}

		/// <summary>
		/// Возвращает значение аргумента указанного в виде параметра argname.
		/// <seealso cref="GetString(string)"/></summary>
		/// <param name="argname">параметр блока описывающий имя аргумента.</param>
		/// <returns>Значение аргумента в виде строки.</returns>
		public string GetString(string argname)
		{
			return Convertion.ToString(argslist[argname]);
		}

		/// <summary>
		/// Возвращает количество аргументов.
		/// </summary>
		/// <value>Количество аргументов.</value>
		public int Count
		{
			get { return argslist.Count; }
		}

		/// <summary>
		/// Доступ к аргументу вызова по имени.
		/// </summary>
		/// <param name="argname">параметр блока описывающий имя аргумента.</param>
		/// <returns>Значение аргумента</returns>
		public object this[string argname]
		{
			get { return argslist[argname]; }
			set { argslist[argname] = value; }
		}

		#region XmlSerializable
		/// <summary>
		/// Конструктор объекта с заполнением значений, прочитанных из Xml.
		/// </summary>
		/// <param name="schema">Схема xml-сериализации.</param>
		/// <param name="formater">Formater сериализации.</param>
		public InvokeArgs(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			// Replaces the list made by the field initializer. A missing or non-ListDictionary
			// node leaves an empty list, so Values is never null.
			argslist = formater.ReadNode(this, schema, "ArgList", false) as ListDictionary;
			if (argslist == null)
				argslist = new ListDictionary();
		}

		/// <summary>
		/// Записывает данные в документ Xml.
		/// </summary>
		/// <param name="schema">Схема xml-сериализации.</param>
		/// <param name="formater">Formater сериализации.</param>
		public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			// The node name must match "ArgList" in the reading constructor, or the arguments are
			// lost on load.
			formater.WriteNode(schema, "ArgList", argslist, true);
		}
		#endregion

		#region IExpandable members
		/// <summary>
		/// No field collection is exposed; callers reach arguments only through GetField and
		/// SetField.
		/// </summary>
		FieldValueCollection IExpandable.Fields
		{
			get { return null;  }
		}

		PropertyInfo IExpandable.GetProperty(string propertyName, FieldInfoCollection declaredFields)
		{
			return null;
		}

		PropertyInfo[] IExpandable.GetProperties(FieldInfoCollection declaredFields)
		{
			return null;
		}

		object IExpandable.GetField(string fieldName)
		{
			// Public properties are checked first and case-sensitively. An argument named "Count"
			// or "Values" cannot be read through GetField.
			if(thisType == null) thisType = this.GetType();
			PropertyInfo pi = thisType.GetProperty(fieldName);
			if (pi != null && pi.GetIndexParameters().Length == 0) return pi.GetValue(this, null);
			return GetArg(fieldName);
		}

		/// <summary>
		/// Always writes into the argument list, even when the name matches a property. A following
		/// GetField of that name would still return the property.
		/// </summary>
		void IExpandable.SetField(string fieldName, object value)
		{
			this[fieldName] = value;
		}

		#endregion
	}

	/// <summary>Параметр процедуры при вызове с сервера.</summary>
	public class InvokeParameter
	{
		private TypeCode type;
		private string name;
		private string val;

		/// <summary>Initializes a new instance of the <see cref="InvokeParameter"/> class.</summary>
		public InvokeParameter()
		{}

		/// <summary>Тип параметра.</summary>
		/// <value>The type.</value>
		public TypeCode Type
		{
			get { return this.type; }
			set { this.type = value; }
		}

		/// <summary>Имя параметра.</summary>
		/// <value>The name.</value>
		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		/// <summary>Значение параметра.</summary>
		/// <value>The value.</value>
		public string Value
		{
			get { return this.val; }
			set { this.val = value; }
		}
	}

	/// <summary>Класс для <see cref="InvokeParameter"/> списка при вызове с сервера.</summary>
	public class InvokeParameterCollection : System.Collections.CollectionBase
	{
		/// <summary>Initializes a new instance of the <see cref="InvokeParameterCollection"/> class.</summary>
		public InvokeParameterCollection()
		{}

		/// <summary>Добавляет <see cref="InvokeParameter"/> в конец списка.</summary>
        /// <param name="item"><see cref="InvokeParameter"/></param>
		public int Add(InvokeParameter item)
		{ return this.List.Add(item); }

		/// <summary>Удаляет первое вхождение указанного объекта из коллекции <see cref="InvokeParameterCollection"/></summary>
		/// <param name="item">The item.</param>
		public void Remove(InvokeParameter item)
		{ this.List.Remove(item); }

		/// <summary>Возвращает значение, указывающее, есть ли определенный объект в коллекции <see cref="InvokeParameterCollection"/></summary>
		/// <param name="item">The item.</param>
		public bool Contains(InvokeParameter item)
		{ return this.List.Contains(item); }

		/// <summary>Индексатор.</summary>
		public InvokeParameter this [int index]
		{
			get{ return this.List[index] as InvokeParameter; }
			set{ this.List[index] = value; }
		}
	}

}
