/*
 * Callbacks for decode completion and for other events, each receiving two ints and raw bytes.
 */
namespace Alnotor.Warehouse.Compact.Ixvenor
{
    public interface DecodeCallback
    {
        void onDecodeComplete(int nParam1, int nParam2, byte[] arrData);

        void onEvent(int nParam1, int nParam2, byte[] arrData);
    }
}
