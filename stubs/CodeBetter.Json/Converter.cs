// Stand-in for the CodeBetter.Json library (a JSON serializer no registry serves): Converter.Deserialize, which the
// handheld client's marking check result (140 CheckMarkResult) reads its lookup answer with, and Converter.Serialize
// with SerializeIncludingBase, which the WebKassa register's requests are written with; over Newtonsoft.Json,
// public fields and properties by name (a base class's with them: Newtonsoft always takes them).
namespace CodeBetter.Json
{
	public static class Converter
	{
		public static T Deserialize<T>(string json)
		{
			return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
		}

		public static string Serialize(object value)
		{
			return Newtonsoft.Json.JsonConvert.SerializeObject(value);
		}
	}

	/// <summary> The class's JSON takes its base class's members too. </summary>
	[System.AttributeUsage(System.AttributeTargets.Class)]
	public class SerializeIncludingBaseAttribute : System.Attribute
	{
	}
}
