/*
 * Converts a string-to-string dictionary to and from UTF-8 XML bytes. Each entry is written as an
 * item element with key and value attributes under an items root. Both directions share one cached
 * serializer built for the item array, so their formats stay compatible.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace ServerRPC
{
	[XmlType(TypeName = "item")]
	public class DictionaryStringStringItem
	{
		[XmlAttribute]
		public string key;
		[XmlAttribute]
		public string value;
	}


	public static class DictionarySerializer
	{
		/// <summary>
		/// Built once and reused by both methods, so no serializer is constructed per call.
		/// </summary>
		private static readonly XmlSerializer CachedSerializer = new XmlSerializer(typeof(DictionaryStringStringItem[]), new XmlRootAttribute { ElementName = "items" });

		private static XmlSerializer CreateSerializer()
		{
			var serializer = CachedSerializer;
			return serializer;
		}

		/// <summary>
		/// Entries are written in the dictionary's enumeration order. The XML writer is disposed
		/// before ToArray so its buffered output reaches the stream, and CloseOutput false keeps
		/// the stream open for that read.
		/// </summary>
		public static byte[] Serialize(this Dictionary<string, string> dict)
		{
			var serializer = CreateSerializer();

			using (var stream = new MemoryStream())
			{
				var xmlSerializer = CreateSerializer();
				var xmlSettings = new XmlWriterSettings
				{
					CloseOutput = false,
					Encoding = new System.Text.UTF8Encoding(false),
					OmitXmlDeclaration = false,
					Indent = true,
					CheckCharacters = false
				};
				using (var xmlStreamWriter = XmlWriter.Create(stream, xmlSettings))
				{
					serializer.Serialize(xmlStreamWriter, dict.Select(kv => new DictionaryStringStringItem {key = kv.Key, value = kv.Value}).ToArray());
				}
				return stream.ToArray();
			}
		}

		public static Dictionary<string, string> Deserialize(byte[] data)
		{
			var bytes = new MemoryStream(data);
			bytes.Position = 0;
			var xmlSerializer = CreateSerializer();
			var xmlSettings = new XmlReaderSettings
			{
				CheckCharacters = false
			};
			using (var xmlReader = XmlReader.Create(bytes, xmlSettings))
			{
				var items = (DictionaryStringStringItem[])xmlSerializer.Deserialize(xmlReader);
				// Duplicate keys in the XML make ToDictionary throw an ArgumentException. An item
				// with no key attribute yields a null key, which also throws.
				return items.ToDictionary(i => i.key, i => i.value);
			}
		}
	}
}
