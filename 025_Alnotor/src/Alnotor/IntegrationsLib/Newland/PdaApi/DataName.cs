/*
 * Holds extra key names for a code identifier, a property and its value.
 */
namespace Alnotor.IntegrationsLib.Newland.PdaApi
{
	public static class DataName
	{
		public const string CODE_ID = "CODE_ID";
		public const string PROPERTY = "PROPERTY";
		public const string VALUE = "VALUE";
	}
}
