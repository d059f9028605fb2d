/*
 * Names five V77 application kinds, numbered 0 to 4 in declaration order.
 */
namespace Alnotor.Connectivity.OneC.V77
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public enum OneC_77ApplicationType
	{
		V77_Application,
		V1CEnterprise_Application,
		V77S_Application,
		V77M_Application,
		V77L_Application,
	}
}
