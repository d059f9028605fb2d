/*
 * Holds the code identifier and the enable property name for PDF417.
 */
namespace Alnotor.IntegrationsLib.Newland.PdaApi
{
	public static class CodeId_Pdf417
	{
		public const string CODE_ID = "PDF417";
		public const string PROP_Enable = "Enable";
	}
}
