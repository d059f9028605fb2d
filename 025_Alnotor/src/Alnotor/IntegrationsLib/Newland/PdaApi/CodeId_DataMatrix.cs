/*
 * Holds the code identifier and the enable property name for DataMatrix.
 */
namespace Alnotor.IntegrationsLib.Newland.PdaApi
{
	public static class CodeId_DataMatrix
	{
		public const string CODE_ID = "DM";
		public const string PROP_Enable = "Enable";
	}
}
