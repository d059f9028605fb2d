/*
 * Four outcomes: success, not success, server error and unknown.
 */
namespace Alnotor.Warehouse.Compact
{
	public enum AvailabilityState
	{
		Success,
		NotSuccess,
		ServerError,
		Unknown
	}
}
