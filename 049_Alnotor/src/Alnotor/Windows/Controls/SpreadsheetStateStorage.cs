/*
 * Process-wide store of spreadsheet save states keyed by string, with conversion of the whole set
 * to and from one XML string. Persist writes the states as an ArrayList through a lazily built
 * serializer. Load replaces all entries with the deserialized list, keying each by its StateId, so
 * a later duplicate id overwrites an earlier one.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Alnotor.Xml;

using System.Windows;
using System.Windows.Controls;

namespace Alnotor.Windows.Controls
{
	public class SpreadsheetStateStorage
	{
		private static Dictionary<String, Spreadsheet.SpreadsheetSaveState> states;
		static SpreadsheetStateStorage()
		{
			states = new Dictionary<string, Spreadsheet.SpreadsheetSaveState>();
			serializer = null;
		}

		public static Dictionary<String, Spreadsheet.SpreadsheetSaveState> States
		{
			get
			{
				return states;
			}
		}

		public static Spreadsheet.SpreadsheetSaveState GetState(String key)
		{
			// Returns null for unknown keys instead of throwing.
			if (States.ContainsKey(key))
				return States[key];
			else
				return null;
		}

		private static XmlSerializer serializer;
		private static XmlSerializer Serializer
		{
			get
			{
				// On first use, the Spreadsheet assembly is registered and full type names are
				// turned off on the shared MainProvider, before the serializer is created.
				if (serializer == null)
				{
					Alnotor.Xml.TypeProvider.MainProvider.RegisteredAssemblies.Add(typeof(Spreadsheet).Assembly);
					Alnotor.Xml.TypeProvider.MainProvider.UseFullNames = false;

					serializer = new XmlSerializer();
				}
				return serializer;
			}
		}

		public static String Persist()
		{
			ArrayList list = new ArrayList();
			foreach (Spreadsheet.SpreadsheetSaveState state in States.Values)
				list.Add(state);

			String result = Serializer.Serialize(list);

			return result;
		}

		public static void Load(String stateXml)
		{
			// Clear runs only after Deserialize returns, so if deserializing throws, the existing
			// states are kept.
			ArrayList list = Serializer.Deserialize(stateXml) as ArrayList;
			states.Clear();
			foreach (Spreadsheet.SpreadsheetSaveState state in list)
			{
				states[state.StateId] = state;
			}
		}
	}
}
