/*
 * Results of a connection check: ok, unavailable, untrusted SSL, unauthorized.
 */
namespace Alnotor.Warehouse.Compact.Forms.Common.ConnectionForms.CDMiddlewares.CDLocalMiddlewares.Enums
{
	public enum ConnectionCheckStatus
	{
		Ok,
		Unavailable,
		UntrustedSSL,
		Unauthorized,
	}
}
