/*
 * Builds the display strings used in decode results, and converts hex text to bit strings for the
 * log. The PC word is shown either as attribute bits or as an AFI, depending on whether it is
 * EPCglobal compliant. EPC results are laid out as "TagId ( … )    PC ( … )". Object identities
 * are shown as the last part of their type name, followed by their encoded description or
 * ToString.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace MelleVia.DecodingHelpers
{
    [ComVisible(false)]
    public class BankDecodingStringFormat
    {
        private static BankDecodingStringFormat _instance;

        private BankDecodingStringFormat()
        {
        }

        public static BankDecodingStringFormat Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new BankDecodingStringFormat();
                }
                return _instance;
            }
        }
        
        /// <summary>
        /// Argument {1} (the tag identity) is printed before {0} (the PC text), so callers pass the
        /// PC first even though it appears last.
        /// </summary>
        private const string FORMAT_PC_AND_TAGID = "TagId ( {1} )    PC ( {0} )";

        public string FormatPCBits(RfidTag.EPCUII_BANK.PC_FIELD pc)
        {
            // Compliant PC words show their attribute bits, others show the AFI value. XI and UMI
            // are printed as 1 or 0 in both forms.
            if (pc.EPCGlobalCompliant)
            {
                return string.Format("XI={0}, UMI={1}, Attributies={2}",
                    pc.XI ? 1 : 0, pc.UMI ? 1 : 0, pc.AttributeBits);
            }
            else
            {
                return string.Format("XI={0}, UMI={1}, AFI={2}",
                    pc.XI ? 1 : 0, pc.UMI ? 1 : 0, pc.AFI);
            }
        }

        public string FormatEpcFullError(RfidTag.EPCUII_BANK bank)
        {
            // On failure the TagId slot carries the identity's ErrorString instead of a formatted
            // identity, so the PC part stays visible next to the error.
            return string.Format(FORMAT_PC_AND_TAGID,
                this.FormatPCBits(bank.PC),
                bank.EPCUII.ErrorString);
        }

        public string FormatEpcFullOK(RfidTag.EPCUII_BANK bank)
        {
            return string.Format(FORMAT_PC_AND_TAGID,
                this.FormatPCBits(bank.PC),
                this.FormatObjectIdentity(bank.EPCUII));
        }

        public string FormatEpcPcTagIDOK(RfidTag.EPCUII_BANK.PC_FIELD pc, ObjectIdentity oi)
        {
            return string.Format(FORMAT_PC_AND_TAGID,
                    this.FormatPCBits(pc),
                    this.FormatObjectIdentity(oi));
        }

        public string HexStringToBinString(string hexstring)
        {
            // Each hex character becomes exactly four bits, left-padded with zeros, so "3A" gives
            // "00111010". Any non-hex character makes Convert.ToInt32 throw FormatException.
            return string.Join(String.Empty,
                    hexstring.Select(
                        c => Convert.ToString(Convert.ToInt32(c.ToString(), 16), 2).PadLeft(4, '0')
                    ).ToArray()
             );
        }

        public string HexToBinaryString(string hexstring, int splitToParts)
        {
            string binstr = string.Join(String.Empty,
                    hexstring.Select(
                        c => Convert.ToString(Convert.ToInt32(c.ToString(), 16), 2).PadLeft(4, '0')
                    ).ToArray()
             );

            StringBuilder result = new StringBuilder();
            for (int i = 0; i < binstr.Length; i++)
            {
                result.Append(binstr[i]);
                // A space follows each full group of splitToParts bits but never the last bit.
                // With 8, "3A0" gives "00111010 0000" with no trailing space.
                if (((i + 1) % splitToParts == 0) && (i != binstr.Length - 1))
                {
                    result.Append(" ");
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Для лога, возвращает строковый литерал подкласса ObjectIdentity
        /// </summary>
        public string GetOITypeDescription(ObjectIdentity oi)
        {
            if (oi == null) return "null";
            // Keeps only the text after the last dot of the type name. A name with no dot is
            // returned whole.
            string[] path = oi.GetTypeName().Split('.');
            return path[path.Length - 1];
        }

        public string FormatObjectIdentity(ObjectIdentity oi)
        {
            string tagstr = oi.GetEncodedDataDescription();
            // When the identity gives no encoded description, its ToString output is used after
            // the type name instead.
            if (String.IsNullOrEmpty(tagstr))
            {
                return GetOITypeDescription(oi) + " " + oi.ToString();
            }
            return GetOITypeDescription(oi) + " " + tagstr;
        }
    }
}
