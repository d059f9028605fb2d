/*
 * Fills a missing SGTIN serial number from the tag's TID, changing the passed epc in place. It
 * acts only when epc is not null and its Serial is null. If the chip supports it, the MCS serial
 * from the TID is used; if not, the serial stays null and the TID bits are logged.
 */
using static MelleVia.GS1.Epc;

namespace MelleVia.Helpers
{
    public static class ReaderHelper
    {
        public static void FillSerialIfEmpty(Sgtin epc, RfidTag.TID_BANK tid)
        {
            if (epc != null && epc.Serial == null)
            {
                if (tid.IsMcsSerializable)
                {
                    epc.Serial = tid.McsSerial.ToString();
                    if (Api.Static_DetailedLog)
                        Log.Write(string.Format("WriteEPCUIIforTID set serial = '{0}'", epc.Serial));
                }
                else
                {
                    Log.Write("WriteEPCUIIforTID. В кодируемом объекте SGTIN не указан серийный номер, а получение его из данного чипа метки не поддерживается.");
                    Log.Write(string.Format("TID = '{0}'", tid.BinaryString));
                }
            }
        }
    }
}
