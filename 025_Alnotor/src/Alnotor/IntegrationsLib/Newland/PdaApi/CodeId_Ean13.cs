/*
 * Holds the code identifier plus property names for EAN-13: enable, Digit2 and Digit5.
 */
namespace Alnotor.IntegrationsLib.Newland.PdaApi 
{
	public static class CodeId_Ean13
	{
		public const string CODE_ID = "EAN13";
		public const string PROP_Enable = "Enable";

		public const string PROP_Digit_2 = "Digit2";
		public const string PROP_Digit_5 = "Digit5";
	}
}
