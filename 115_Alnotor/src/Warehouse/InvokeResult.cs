/*
 * Carries the values returned by a call in a case-insensitive Hashtable, with the unnamed main
 * value under the empty-string key, together with IsDemo and Wrapped flags. Named values are
 * written through Add or the indexer and read back through Get, the typed getters, GetArray and
 * GetNames. The XML constructor and WriteObjectData turn the object into XML attributes and a
 * Results node and read it back from them.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	using DataCollection;
	using DataCollection.Common;
	using DataCollection.Xml;

	#region InvokeResult
	/// <summary>
	/// Класс-обертка для результата вызова метода внешней системы.
	/// </summary>
	[ComVisible(true), 
	Guid("74E25E3C-0C6A-4702-96DD-DBA821B68929"), 
	ProgIdAttribute("Alnotor.Warehouse.InvokeResult"), 
	ClassInterface(ClassInterfaceType.AutoDual)]
	public class InvokeResult : BusinessObject, IXmlSelfSerializable
	{
		/// <summary>
		/// OrdinalIgnoreCase makes "Total" and "TOTAL" the same entry, and a missing key reads as
		/// null.
		/// </summary>
		internal Hashtable results = new Hashtable(StringComparer.OrdinalIgnoreCase);

		private bool isDemo = false;

		private bool wrapped = false;
		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public InvokeResult()
		{}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public Hashtable Results
		{
			get { return results; }
			// A table assigned here keeps its own comparer, so lookups stay case-insensitive only
			// if that table was built that way.
			set { results = value;}
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public bool Contains(string resultName)
		{
			return results.ContainsKey(resultName);
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public void Add(string resultName, object argvalue)
		{
			results[resultName] = argvalue;
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public void Remove(string resultName)
		{
			results.Remove(resultName);
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public object Get(string resultName)
		{
			return results[resultName];
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public int GetInt(string resultName)
		{
			return (int)Convertion.Convert(results[resultName], typeof(int));
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public float GetFloat(string resultName)
		{
			return (float)Convertion.Convert(results[resultName], typeof(float));
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public double GetDouble(string resultName)
		{
			return (double)Convertion.Convert(results[resultName], typeof(double));
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public string GetString(string resultName)
		{
			return Convertion.ToString(results[resultName]);
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public bool GetBoolean(string resultName)
		{
			return Convertion.ToBoolean(results[resultName]);
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public int Count
		{
			get
			{
				return results.Count;
			}
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public object this[string resultName]
		{
			get
			{
				return results[resultName];
			}
			set
			{
				results[resultName] = value;
			}
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public object Result
		{
			get
			{
				// The main result lives under the empty-string key, so it counts in Count, appears
				// in GetArray and shows up as "" in GetNames.
				return results[String.Empty];
			}
			set
			{
				results[String.Empty] = value;
			}
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>		
		public bool IsDemo
		{
			get { return isDemo; }
			set { isDemo = value; }
		}

		#region Wrapped
		/// <summary>
		/// == REFLECTION ==
		/// This property is hidden from IDispatch,
		/// because existence of 2 properties "Wrapped" makes problems with Automation Mapping
		/// </summary>		
		[ComVisible(false)]
		public bool Wrapped
		{
			get { return wrapped; }
			set { wrapped = value; }
		}
		#endregion

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public object[] GetArray()
		{
			// Hashtable order is unspecified, but Keys and Values enumerate in matching order, so
			// GetNames()[i] names GetArray()[i] as long as the table is not changed between the
			// two calls.
			object[] arr = new object[results.Count];
			int i = 0;
			foreach (object o in results.Values)
			{
				arr[i] = o;
				i++;
			}
			return arr;
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public string[] GetNames()
		{
			string[] arr = new string[results.Count];

			int i = 0;
			// Every key is cast to string, so a non-string key placed in the table through Results
			// throws InvalidCastException here.
			foreach (string key in results.Keys)
			{
				arr[i] = key;
				i++;
			}
			return arr;
		}

		#region Xml Serialization methods

		protected InvokeResult(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			string val = formater.ReadAttribute(schema, "isDemo", false);
			if (!String.IsNullOrEmpty(val))
			{
				bool isDemoTmp;
				// TryParse accepts true or false in any letter case, and any other text leaves
				// isDemo false.
				if (Boolean.TryParse(val, out isDemoTmp))
				{
					isDemo = isDemoTmp;
				}
			}

			string wrappedVal = formater.ReadAttribute(schema, "wrapped", false);
			if (!String.IsNullOrEmpty(wrappedVal))
			{
				try
				{
					// Text that does not parse is swallowed, and wrapped stays false.
					wrapped = Boolean.Parse(wrappedVal);
				}
				catch
				{
				}
			}
			
				
			
			// A missing node, or one that is not a Hashtable, yields an empty table. Otherwise the
			// entries are copied into a new table so that lookups use OrdinalIgnoreCase again.
			results = formater.ReadNode(this, schema, "Results", false) as Hashtable;
			if (results == null)
				results = new Hashtable(StringComparer.OrdinalIgnoreCase);
			else
				results = new Hashtable(results, StringComparer.OrdinalIgnoreCase);
		}

		void IXmlSelfSerializable.WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			// Only isDemo and Results are written. Wrapped is not, so an object read back from
			// this output has Wrapped false.
			formater.WriteAttribute(schema, "isDemo", isDemo);
			formater.WriteNode(schema, "Results", this.results, true);
		}

		#endregion
	}
	#endregion
}
