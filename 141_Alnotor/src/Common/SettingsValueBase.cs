using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Common
{
	/// <summary>
	/// Store of the additional (custom) settings of a database: the values in customsettings.xml
	/// and their defaults in default_customsettings.xml. Written from its caller AppInstanceSettings.
	/// </summary>
	[ComVisible(false)]
	public class SettingsValueBase
	{
		public const string CUSTOM_SETTINGS_FILE_NAME = "customsettings.xml";
		public const string CUSTOM_SETTINGS_DEFAULTS_FILE_NAME = "default_customsettings.xml";

		protected List<SettingsValueNode> _settingsList = new List<SettingsValueNode>();
		List<SettingsValueNode> _defaultList = new List<SettingsValueNode>();

		SettingsValueNode Find(List<SettingsValueNode> list, string name)
		{
			return list.Find(n => n.Name == name);
		}

		public bool ContainsValue(string name)
		{
			return Find(_settingsList, name) != null;
		}

		public virtual object GetValue(string name)
		{
			SettingsValueNode node = GetSetting(name);
			return node == null ? null : node.Value;
		}

		public virtual void SetValue(string name, object value)
		{
			SettingsValueNode node = Find(_settingsList, name);
			if (node == null)
				_settingsList.Add(new SettingsValueNode(name, value));
			else
				node.Value = value;
		}

		public virtual object GetListItemValue(string name, int listIndex)
		{
			return GetListSettingItem(name, listIndex).Value;
		}

		public virtual void SetListItemValue(string name, int listIndex, object value)
		{
			GetListSettingItem(name, listIndex).Value = value;
		}

		public virtual SettingsValueNode GetSetting(string name)
		{
			return Find(_settingsList, name);
		}

		public virtual int GetListSettingItemCount(string name)
		{
			SettingsValueNode node = GetSetting(name);
			if (node == null || node.List == null)
				return 0;
			return node.List.Count;
		}

		public virtual SettingsValueNode GetListSettingItem(string name, int listIndex)
		{
			return GetSetting(name).GetInList(listIndex);
		}

		public virtual void Remove(string name)
		{
			_settingsList.RemoveAll(n => n.Name == name);
		}

		public virtual void RemoveListItem(string name, int listIndex)
		{
			GetSetting(name).RemoveInList(listIndex);
		}

		/// <summary>
		/// Values that have a default take it; with onlyDefault the values without a default are
		/// dropped as well.
		/// </summary>
		public virtual void ResetToDefault(bool onlyDefault)
		{
			if (onlyDefault)
				_settingsList.RemoveAll(n => Find(_defaultList, n.Name) == null);
			foreach (SettingsValueNode def in _defaultList)
			{
				Remove(def.Name);
				_settingsList.Add(new SettingsValueNode(def.Name, def.Value) { List = def.List == null ? null : new List<SettingsValueNode>(def.List) });
			}
		}

		public void Clear()
		{
			_settingsList.Clear();
		}

		public void SetValues(SettingsValueList list)
		{
			foreach (SettingsValueNode node in list)
			{
				Remove(node.Name);
				_settingsList.Add(node);
			}
		}

		public void LoadCustomSettings(XmlSerializer serializer, string filename)
		{
			SettingsValueList list = serializer.DeserializeFile(filename) as SettingsValueList;
			_settingsList = list == null ? new List<SettingsValueNode>() : new List<SettingsValueNode>(list);
		}

		public void LoadCustomSettingsFromXml(XmlSerializer serializer, string xml)
		{
			SettingsValueList list = serializer.Deserialize(xml) as SettingsValueList;
			_settingsList = list == null ? new List<SettingsValueNode>() : new List<SettingsValueNode>(list);
		}

		public string SaveCustomSettingsToXml(XmlSerializer serializer)
		{
			return serializer.Serialize(new SettingsValueList(_settingsList));
		}

		public void SaveCustomSettings(XmlSerializer serializer, string filename)
		{
			serializer.Serialize(new SettingsValueList(_settingsList), filename);
		}

		/// <summary>
		/// Reads default_customsettings.xml of the database folder; a folder without it has no defaults.
		/// </summary>
		public void LoadDefaultSettings(XmlSerializer serializer, string folder)
		{
			string filename = Path.Combine(folder, CUSTOM_SETTINGS_DEFAULTS_FILE_NAME);
			SettingsValueList list = File.Exists(filename) ? serializer.DeserializeFile(filename) as SettingsValueList : null;
			_defaultList = list == null ? new List<SettingsValueNode>() : new List<SettingsValueNode>(list);
		}
	}
}
