/*
 * String constants for the exchange statuses Preparing and Idle.
 */
namespace Alnotor.Warehouse.Compact.Exchanging;

public static class ExchangeStatusCodes
{
	public const string Preparing = "Preparing";
	public const string Idle = "Idle";
}
