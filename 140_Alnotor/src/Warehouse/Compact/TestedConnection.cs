/*
 * Pairs a tested connection address with the availability state found for it; both stay settable
 * after construction.
 */
namespace Alnotor.Warehouse.Compact
{
    public class TestedConnection
    {
        public TestedConnection(string result, AvailabilityState state)
        {
            Uri = result;
            State = state;
        }
        public string Uri { get; set; }
        public AvailabilityState State { get; set; }
    }
}
