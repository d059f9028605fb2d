namespace Alnotor.Warehouse.Compact
{
	using System;
	using System.IO;
	using System.Text;
	using Alnotor.DataCollection.DataAccess;
	using Alnotor.DataCollection.Xml;
	using ICSharpCode.SharpZipLib.GZip;

	/// <summary>
	/// The client's serializers and the object text they write (written from its callers: the configuration,
	/// document storage, debugger and exchange read and write the model through it). The exchange's server
	/// calls (Load*, Upload*, SH*, ...) are not written yet.
	/// </summary>
	public static partial class DataExchanging
	{
		public const string LOAD_ENVIRONMENT = "Загрузка конфигурации";
		public const string LOAD_AUTHORIZATION = "Загрузка пользователей";

		static XmlSerializer serializer;
		static XmlSerializer norefSerializer;
		static XmlSerializer shSerializer;

		/// <summary>
		/// The model's serializer: the configuration, documents, books and the values exchanged.
		/// </summary>
		public static XmlSerializer Serializer
		{
			get { return serializer ?? (serializer = CreateSerializer(false)); }
		}

		/// <summary>
		/// Writes every object in full, without references to objects written before (the document storage's copies).
		/// </summary>
		public static XmlSerializer NorefSerializer
		{
			get { return norefSerializer ?? (norefSerializer = CreateSerializer(true)); }
		}

		/// <summary>
		/// The serializer of the server-hosted documents' calls (its own type names are added by its users).
		/// </summary>
		public static XmlSerializer SHSerializer
		{
			get { return shSerializer ?? (shSerializer = CreateSerializer(false)); }
		}

		static XmlSerializer CreateSerializer(bool notUseRefs)
		{
			if (!SerializationContext.RegisteredAssemblies.Contains(typeof(DataExchanging).Assembly))
				SerializationContext.RegisteredAssemblies.Add(typeof(DataExchanging).Assembly);
			XmlSerializer s = new XmlSerializer();
			FillSerializer(s);
			s.NotUseRefs = notUseRefs;
			return s;
		}

		/// <summary>
		/// Registers the client's model types with a serializer (the environment's reader registers them too).
		/// </summary>
		public static void FillSerializer(XmlSerializer s)
		{
			s.TypeProvider.AddAssembly(typeof(DataExchanging).Assembly);
			s.TypeProvider.Add(typeof(StringCollection), "StringCollection", true);
			s.TypeProvider.Add(typeof(FieldValue), "FieldValue", true);
		}

		public static string SaveObjectToString(object obj)
		{
			return SaveObjectToString(obj, false);
		}

		/// <summary>
		/// The object's XML; compressed, it is gzip of the XML in Base64 (such text starts with "H4s"), as the
		/// debugger panel reads it.
		/// </summary>
		public static string SaveObjectToString(object obj, bool compress)
		{
			if (obj == null)
				return "";
			string xml = Serializer.Serialize(obj);
			if (!compress)
				return xml;
			using (MemoryStream ms = new MemoryStream())
			{
				using (GZipOutputStream gs = new GZipOutputStream(ms))
				{
					byte[] data = Encoding.UTF8.GetBytes(xml);
					gs.Write(data, 0, data.Length);
				}
				return Convert.ToBase64String(ms.ToArray());
			}
		}

		public static object LoadObjectFromString(string objectXml)
		{
			if (string.IsNullOrEmpty(objectXml))
				return null;
			if (objectXml.StartsWith("H4s"))
			{
				using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(objectXml)))
				using (GZipInputStream gs = new GZipInputStream(ms))
					return Serializer.Deserialize(XmlSerializer.CreateReader(gs));
			}
			return Serializer.Deserialize(objectXml);
		}
	}
}
