/*
 * Holds named arguments for a call in a ListDictionary and exposes them through AddArg, the string
 * indexer, typed getters and GetArray. Keys are matched case-sensitively by default string
 * equality, and a name set twice keeps one entry with the last value. Reading a missing name
 * returns null, and the typed getters pass that null on to Convertion.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Specialized;

namespace Alnotor.Warehouse
{
	using DataCollection;
	using DataCollection.Common;
	using DataCollection.Xml;

	#region InvokeArgs
	/// <summary>
	/// Класс Бина параметров вызова метода внешней системы.
	/// </summary>
	[ComVisible(true), 
	Guid("98FB6904-1501-467e-869D-40943E98BD51"), 
	ProgIdAttribute("Alnotor.Warehouse.InvokeArgs"), 
	ClassInterface(ClassInterfaceType.AutoDual)]
	public class InvokeArgs : BusinessObject
	{
		private ListDictionary argslist = new ListDictionary();
		
		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public InvokeArgs()
		{}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public ListDictionary ArgList
		{
			get { return argslist; }
			// Replaces the backing dictionary that every other member uses, so it must not be
			// null.
			set { argslist = value; }
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public void AddArg(string argname, object argvalue)
		{
			// The indexer adds or overwrites, so AddArg("n", 1) followed by AddArg("n", 2) leaves
			// Count at 1 with value 2.
			argslist[argname] = argvalue;
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public void RemoveArg(string argname)
		{
			// Removing a name that is not present does nothing.
			argslist.Remove(argname);
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public object GetArg(string argname)
		{
			return argslist[argname];
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public int GetInt(string argname)
		{
			return (int)Convertion.Convert(argslist[argname], typeof(int));
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public float GetFloat(string argname)
		{
			return (float)Convertion.Convert(argslist[argname], typeof(float));
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public double GetDouble(string argname)
		{
			return (double)Convertion.Convert(argslist[argname], typeof(double));
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public string GetString(string argname)
		{
			return Convertion.ToString(argslist[argname]);
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public int Count
		{
			get
			{
				return argslist.Count;
			}
		}
		
		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public object this[string argname]
		{
			get
			{
				return argslist[argname];
			}
			set
			{
				argslist[argname] = value;
			}
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public object[] GetArray()
		{
			// Values come out without names, in the list's enumeration order, so args a=1 then b=2
			// give {1, 2}.
			object[] arr = new object[argslist.Count];
			int i = 0;
			foreach (object o in argslist.Values)
			{
				arr[i] = o;
				i++;
			}
			return arr;
		}
	}
	#endregion
}
