namespace MelleVia.KIZ.IO.JsonConverters
{
	public class TrimmingConverter : Newtonsoft.Json.JsonConverter
	{
		public override bool CanConvert(System.Type objectType)
		{
			return objectType == typeof(string);
		}

		public override bool CanRead
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Strips leading and trailing whitespace from every string value read.
		/// </summary>
		public override object ReadJson(Newtonsoft.Json.JsonReader reader, System.Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
		{
			// A JSON null gives a null value here, which is returned as a null string; a non-string
			// token throws on the cast.
			return ((string)reader.Value)?.Trim();
		}

		/// <summary>
		/// Writing is left to the default serializer, so WriteJson is never called.
		/// </summary>
		public override bool CanWrite
		{
			get
			{
				return false;
			}
		}

		public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer)
		{
			throw new System.NotImplementedException();
		}

		public TrimmingConverter()
		{
		}
	}
}
