/*
 * Holds two intent action names for barcode and scan configuration.
 */
namespace Alnotor.IntegrationsLib.Newland.PdaApi
{
	public static class IntentAction
	{
		public const string 
			BARCODE_CFG = "ACTION_BARCODE_CFG",
			BAR_SCANCFG = "ACTION_BAR_SCANCFG";
	}
}
