/*
 * Pulls the EPC, TID and PC fields out of a tag read reply by their keys. It succeeds when any one
 * of them is found, and missing fields stay null in TagDataResponse.
 */
using System;

namespace MelleVia.Printing
{
    /// <summary>
    /// Ответ на запросы о метке.
    /// </summary>
    public class SatoParserResponseEpc : SatoParser<TagDataResponse>
    {
        public const string KEY_EPC_START = "EP:";
        public const string KEY_TID_START = "TI:";
        public const string KEY_PC_START = "PC:";

        protected override bool Parse(string responseSato)
        {
            var epc = Get(responseSato, KEY_EPC_START);
            var tid = Get(responseSato, KEY_TID_START);
            var pc = Get(responseSato, KEY_PC_START);

            if (epc == null && tid == null && pc == null)
                return false;

            _value = new TagDataResponse(epc, tid, pc);
            return true;
        }

        private string Get(string responseSato, string keyStart)
        {
            // The value ends at the next comma, or else at KEY_RESPONSE_END; a value with neither
            // gives null. Example: "EP:ABCD,TI:1234" gives EPC "ABCD" and a null TID.
            int index = responseSato.IndexOf(keyStart);
            if (index > -1)
            {
                var subStr =  responseSato.Substring(index + keyStart.Length);
                int finishIndex = subStr.IndexOf(KEY_FIELD_END);

                if (finishIndex == -1)
                    finishIndex = subStr.IndexOf(KEY_RESPONSE_END);

                if (finishIndex == -1)
                    return null;

                var val = subStr.Substring(0, finishIndex);
                return val;
            }
            return null;
        }
    }
}
