/*
 * Numbered statuses grouped by range: 150 for subnet, 200s for server address and port, 400s for
 * app checks.
 */
namespace Alnotor.Warehouse.Compact.Forms.CDLocalModel
{
	public enum CDLocalStatus
	{
		HostNotInAnySubnet = 150,
		AppServerAddressNotOk = 200,
		AppServerAddressOk = 201,
		AppServerPortAvailable = 202,
		AppServerPortNotAvailable = 203,
		AppNotOk = 400,
		AppOk = 401,
		AppStatusOk = 404,
		AppUnauthorize = 405,
		AppStatusNotOk = 406
	}
}
