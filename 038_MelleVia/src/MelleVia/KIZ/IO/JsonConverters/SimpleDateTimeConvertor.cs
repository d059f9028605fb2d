namespace MelleVia.KIZ.IO.JsonConverters
{
	public class SimpleDateTimeConvertor : Newtonsoft.Json.Converters.DateTimeConverterBase
	{
		/// <summary>
		/// Returns null instead of throwing when the text is missing or not a date, so an empty
		/// string yields null; for a DateTime property, which cannot hold null, the empty date.
		/// </summary>
		public override object ReadJson(Newtonsoft.Json.JsonReader reader, System.Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
		{
			string s = reader.Value == null ? null : reader.Value.ToString();
			object obj;
			if (s == null)
			{
				obj = null;
			}
			else
			{
				obj = s.Trim();
			}
			System.DateTime result;
			// Parsing uses the current culture, so the same text can give different dates on other
			// machines.
			if (!System.DateTime.TryParse((string)obj, out result))
			{
				return objectType == typeof(System.DateTime) ? (object)default(System.DateTime) : null;
			}
			return result;
		}

		/// <summary>
		/// Read-only converter; serializing with it always throws.
		/// </summary>
		public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer)
		{
			throw new System.NotImplementedException();
		}

		public SimpleDateTimeConvertor()
		{
		}
	}
}
