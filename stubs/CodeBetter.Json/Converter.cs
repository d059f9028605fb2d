// Stand-in for the CodeBetter.Json library (a JSON serializer no registry serves): Converter.Deserialize, which the
// handheld client's marking check result (140 CheckMarkResult) reads its lookup answer with; over Newtonsoft.Json,
// public fields and properties by name.
namespace CodeBetter.Json
{
	public static class Converter
	{
		public static T Deserialize<T>(string json)
		{
			return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
		}
	}
}
