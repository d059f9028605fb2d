/*
 * Defines the button actions a diagnostic view can report and the numeric status codes for common
 * checks: network, device IP, version compatibility and application id. Codes are grouped by
 * hundreds, with OK at zero and the abort and default codes at 50 and 51.
 */
namespace Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel
{
	public enum ButtonClickState
	{
		Abort,
		Retry,
		Done,
		Return,
		ReadInstruction,
		ReadInstructionHyperLinkText,
		Exit,
	}
	/// <summary>
	/// The values are explicit ints; the user and warehouse middlewares both report AppIdNotOk
	/// (403).
	/// </summary>
	public enum CDCommonStatus : int
	{
		OK                                              = 0 ,
		OperationAborted                                = 50 ,
		Default                                         = 51 ,
		NotConnectedToNetwork                           = 100 ,
		ConnectToNetworkOk                              = 101 ,
		GetDeviceIpAddressFailed                        = 102 ,
		GetDeviceIpAddressOk                            = 103 ,
		VersionCompatibleOk                             = 300 ,
		VersionCompatibleNotOk                          = 301 ,
		VersionCompatibleUpdateClientToServer           = 302 ,
		VersionCompatibleLicenseProblem                 = 303 ,
		VersionCompatibleLowServerVersion               = 304 ,
		VersionCompatibleRemoveForInstallClient         = 305 ,
		VersionCompatibleCannotUpdateOffline            = 306,
		AppIdOk                                         = 402 ,
		AppIdNotOk                                      = 403 ,
		InstallAnotherApplication                       = 404 ,
		RunAnotherApplication                           = 405 ,
		ConfigurationForLater                           = 407
	}
}
