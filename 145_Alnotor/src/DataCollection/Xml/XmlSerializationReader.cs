using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.DataCollection.Xml
{
	/// <summary>
	/// Keeps singleton objects as XML files, one "&lt;type name&gt;.xml" per singleton, in one folder
	/// (SerializationContext.DefaultReader). Written from its callers (141's AppsManager sets it; 055 reads
	/// through it).
	/// </summary>
	public class XmlSerializationReader : ISerializationReader
	{
		readonly string folder;
		readonly XmlSerializer serializer = new XmlSerializer();

		public XmlSerializationReader(string folder)
		{
			this.folder = folder;
		}

		/// <summary>
		/// The folder the reader keeps its files in.
		/// </summary>
		public string DocumentsRoot
		{
			get { return folder; }
		}

		/// <summary>
		/// The serializer the reader reads and writes with; callers register their types in it.
		/// </summary>
		public XmlSerializer SerializationService
		{
			get { return serializer; }
		}

		/// <summary>
		/// Whether a singleton's previous file is kept (as "&lt;file&gt;.bak") when it is written again (the data
		/// server's "enableBackups" setting, 114).
		/// </summary>
		public bool EnableBackups { get; set; }

		public string GetSingletonFilePath(string singletonTypeName)
		{
			return Path.Combine(folder, singletonTypeName + ".xml");
		}

		/// <summary>
		/// Reads a singleton from its XML; the singleton takes its values while it is being built.
		/// </summary>
		public void ReadSingletonData(string singletonXml)
		{
			serializer.Deserialize(singletonXml);
		}

		/// <summary>
		/// Copies the stored values into the given singleton; without a file it keeps its own.
		/// </summary>
		public void ReadSingletonData(string singletonTypeName, object singleton)
		{
			string path = GetSingletonFilePath(singletonTypeName);
			if (!File.Exists(path))
				return;
			object stored = serializer.DeserializeFile(path);
			foreach (PropertyInfo property in singleton.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
					property.SetValue(singleton, property.GetValue(stored, null), null);
			}
		}

		public void WriteSingletonData(string singletonTypeName, object singleton)
		{
			string path = GetSingletonFilePath(singletonTypeName);
			if (EnableBackups && File.Exists(path))
				File.Copy(path, path + ".bak", true);
			serializer.Serialize(singleton, path);
		}

		public IDictionary<object, uint> WriteSingletonDataWithIndex(string singletonTypeName, object singleton)
		{
			return serializer.SerializeWithIndex(singleton, GetSingletonFilePath(singletonTypeName));
		}
	}
}
