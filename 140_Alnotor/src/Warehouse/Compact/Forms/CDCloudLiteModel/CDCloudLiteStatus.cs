/*
 * Numeric status codes for cloud-lite diagnostics, covering internet access, the cloud connection,
 * access confirmation, and local and shared file checks.
 */
namespace Alnotor.Warehouse.Compact.Forms.CDCloudLiteModel
{
	public enum CDCloudLiteStatus: int
	{
		InternetAccess = 0,
		NoInternetAccess = 1,
		ConnectionToCloudLiteOk = 200,
		NoConnectionToCloudLite = 201,
		CloudLiteAccessConfirmed = 202,
		CloudLiteAccessDeclined = 203,
		CloudLiteAccessNotConfirmed = 204,
		CloudLiteLocalFilesCorrupted = 205,
		CloudLiteSharedFilesOk = 207,
		CloudLiteFoundSharedFilesError = 208,
		CloudLiteLocalFilesOk = 209,
	}
}
