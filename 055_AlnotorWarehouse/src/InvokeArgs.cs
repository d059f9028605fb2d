/*
 * Keeps a named set of call arguments in one ListDictionary and returns them either raw or
 * converted through Convertion. The indexer, AddArg and the typed getters all work on that same
 * dictionary, so setting an existing name replaces its value instead of adding a second entry.
 * RemoveNullOrEmpty and ContainsNotNullOrEmpty share one emptiness test. The XML constructor and
 * WriteObjectData save and restore the dictionary under the node name ArgList.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;


namespace Alnotor.Warehouse
{
	public class InvokeArgs : IXmlSelfSerializable
	{
		private ListDictionary argslist = new ListDictionary();

		public InvokeArgs()
		{
		}

		public ListDictionary ArgList
		{
			get { return argslist; }
			set { argslist = value; }
		}

		public void AddArg(string argname, object argvalue)
		{
			argslist[argname] = argvalue;
		}

		public void RemoveArg(string argname)
		{
			argslist.Remove(argname);
		}

		public object GetArg(string argname)
		{
			return argslist[argname];
		}

		public int GetInt(string argname)
		{
			return (int)Convertion.Convert(argslist[argname], typeof(int));
		}

		public float GetFloat(string argname)
		{
			return (float)Convertion.Convert(argslist[argname], typeof(float));
		}

		public double GetDouble(string argname)
		{
			return (double)Convertion.Convert(argslist[argname], typeof(double));
		}

		public bool GetBool(string argname)
		{
			return (bool)Convertion.Convert(argslist[argname], typeof(bool));
		}

		public string GetString(string argname)
		{
			return Convertion.ToString(argslist[argname]);
		}

		public T GetValue<T>(string argname)
		{
			return (T)Convertion.Convert(argslist[argname], typeof(T));
		}

		public int Count
		{
			get { return argslist.Count; }
		}

		public object this[string argname]
		{
			get { return argslist[argname]; }
			set { argslist[argname] = value; }
		}

		/// <summary>
		/// Values come out in the dictionary's enumeration order; with no arguments the result is
		/// an empty array, not null.
		/// </summary>
		public object[] GetArray()
		{
			object[] result = new object[argslist.Count];
			int i = 0;
			foreach (object arg in argslist.Values)
			{
				result[i] = arg;
				i++;
			}
			return result;
		}

		public bool Contains(string argName)
		{
			return ArgList.Contains(argName);
		}

		public bool ContainsNotNullOrEmpty(string argName)
		{
			if (!Contains(argName)) return false;
			return !IsNullOrEmptyObject(argslist[argName]);
		}

		/// <summary>
		/// Удаление аргументов которые содержат значения null или string.Empty
		/// </summary>
		public void RemoveNullOrEmpty()
		{
			// Matching keys are gathered here and removed in a second loop, since changing the
			// ListDictionary during its own enumeration would break the foreach.
			List<string> listOfRemove = new List<string>();
			foreach (string key in argslist.Keys)
			{
				// An argument whose name is the empty string is kept even when its value is null
				// or empty.
				if (String.IsNullOrEmpty(key)) continue;

				if (IsNullOrEmptyObject(argslist[key]))
				{
					listOfRemove.Add(key);
				}
			}
			foreach (string removeKey in listOfRemove)
			{
				RemoveArg(removeKey);
			}
		}

		/// <summary>
		/// Only null and zero-length strings count as empty: " ", 0 and false are all kept.
		/// </summary>
		private bool IsNullOrEmptyObject(object objValue)
		{
			if (objValue == null)
			{
				return true;
			}
			if (objValue is string && objValue.ToString().Length == 0)
			{
				return true;
			}

			return false;
		}
		#region Реализация IXmlSelfSerializable
		public InvokeArgs(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			argslist = formater.ReadNode(this, schema, "ArgList", false) as ListDictionary;
			// ReadNode's result is cast with as, so a missing node or a value of another type
			// leaves an empty dictionary instead of null.
			if (argslist == null)
			{
				argslist = new ListDictionary();
			}
		}

		public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			formater.WriteNode(schema, "ArgList", argslist, true);
		}
		#endregion
	}
}
