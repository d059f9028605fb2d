/*
 * Enabled and disabled are the strings "1" and "0", not integers.
 */
namespace Alnotor.IntegrationsLib.Newland.PdaApi 
{
	public static class DataValue
	{
		public const string DISABLE = "0";
		public const string ENABLE = "1";
	}
}
