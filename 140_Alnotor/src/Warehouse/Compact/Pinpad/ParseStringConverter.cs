using System;
using Newtonsoft.Json;

namespace Alnotor.Warehouse.Compact.Pinpad
{
	/// <summary>
	/// The Aisino pinpad's JSON gives numbers as strings (in no part; written from AisinoJsonConv's members): a string
	/// value is read as the member's type (a long, or the text itself) and written back as a string.
	/// </summary>
	internal class ParseStringConverter : JsonConverter
	{
		public override bool CanConvert(Type t)
		{
			return t == typeof(long) || t == typeof(long?) || t == typeof(string);
		}

		public override object ReadJson(JsonReader reader, Type t, object existingValue, JsonSerializer serializer)
		{
			if (reader.TokenType == JsonToken.Null)
				return null;
			string value = serializer.Deserialize<string>(reader);
			return t == typeof(string) ? (object)value : long.Parse(value);
		}

		public override void WriteJson(JsonWriter writer, object untypedValue, JsonSerializer serializer)
		{
			serializer.Serialize(writer, untypedValue == null ? null : untypedValue.ToString());
		}
	}
}
