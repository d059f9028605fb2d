/*
 * Numeric status codes for local diagnostic checks: host subnet, app server address and port, and
 * app state.
 */
namespace GarteTor.Warehouse.Compact.Forms.CDLocalModel
{
	public enum CDLocalStatus : int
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
		AppStatusNotOk = 406,
	}
}
