/*
 * Turns combined search modes into text and classifies them. The two paired values become their
 * DataSearchMode names joined by '|', the same form that DataSearchModeCollection.FromString
 * splits back.
 */
namespace Alnotor.Warehouse
{
    public static class CombinedDataSearchModeExtensions
    {
        public static string ToCombinedString(this CombinedDataSearchMode mode)
        {
            switch (mode)
            {
                case CombinedDataSearchMode.ServerErp:
                    return DataSearchMode.Server + "|" + DataSearchMode.Erp;
                case CombinedDataSearchMode.ErpServer:
                    return DataSearchMode.Erp + "|" + DataSearchMode.Server;
                default:
                    return mode.ToString();
            }
        }

        public static bool HasServerOrErp(this CombinedDataSearchMode mode)
        {
            // True for every value except Device.
            return mode != CombinedDataSearchMode.Device;
        }
    }
}
