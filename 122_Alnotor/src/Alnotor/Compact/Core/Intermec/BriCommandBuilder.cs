/*
 * Turns read and write command objects into text command lines for the reader. Each builder walks
 * its parameter list and maps each field either to a bank keyword or to a byte-range
 * HEX(bank:offset,length) selector. Both builders then call BuildWhere to append filter
 * conditions, and GetBankNum supplies the bank numbers. A read line always begins with count,
 * antenna, time and RSSI requests, which BriResultParser takes as the first four values of a
 * reply.
 */
using System;
using System.Text;
using MelleVia;

namespace Alnotor.Compact.Core.Intermec
{
    internal static class BriCommandBuilder
    {
        public static string BuildReadCommand(RfidReadCommand command)
        {
            var bri = new StringBuilder("READ COUNT ANTENNA TIME RSSI ");
            foreach (var param in command.ReadParams)
            {
                // TagId fields are not requested here; the parser fills them afterwards from the
                // tag id itself.
                if (param.Field.BankId == RfidBankId.TagId)
                    continue;
                int bankNum = GetBankNum(param.Field.BankId);
                uint length = param.Field.ReadFullBank ? 0 : (uint)param.Field.LengthInBits;
                uint offset = param.Field.ReadFullBank ? 0 : (uint)param.Field.OffsetInBits;
                int offsetInBytes = (int)param.Field.OffsetInBits / 8;
                // Bit positions are widened to whole bytes, with the start rounded down and the
                // end rounded up. For offset 20 and length 16 bits, offsetInBytes is 2 and
                // lenInBytes is (20+16+7)/8 − 2 = 3, which covers bytes 2 to 4.
                int lenInBytes = (int)(param.Field.OffsetInBits + param.Field.LengthInBits + 7) / 8 - offsetInBytes;
                if ((param.Field.BankId == RfidBankId.Tid) && (param.Field.ReadFullBank))
                    bri.Append("TAGID ");
                else if ((param.Field.BankId == RfidBankId.TagId) && (param.Field.ReadFullBank))
                    bri.Append("EPCID ");
                else
                    bri.Append(String.Format("HEX({0}:{1},{2}) ", bankNum, offsetInBytes, lenInBytes));
            }
            
            BuildWhere(command, bri);

            return bri.ToString();
        }

        public static string BuildWriteCommand(RfidWriteCommand command)
        {
            var bri = new StringBuilder("WRITE  ");
            foreach (var param in command.WriteParams)
            {
                if (param.Field.BankId == RfidBankId.TagId)
                    continue;
                // The field encodes its value to bytes, which pass through BitArray.RotateBytes
                // before being written as hex.
                var bytes = BitArray.RotateBytes(param.Field.Encode(param.Value));
                int bankNum = GetBankNum(param.Field.BankId);
                int length;
                // For a full-bank field the bit length comes from the encoded data, so a 12-byte
                // value gives 96 bits starting at offset 0.
                if (param.Field.ReadFullBank)
                    length = bytes.Length * 8;
                else
                    length = (int)param.Field.LengthInBits;
                uint offset;

                if (param.Field.ReadFullBank)
                    offset = 0;
                else
                    offset = (uint)param.Field.OffsetInBits;
                uint offsetInBytes = offset / 8;
                // This uses the same byte rounding as the read command. A full-bank 12-byte value
                // has offset 0 and length 96, giving lenInBytes (0+96+7)/8 = 12.
                long lenInBytes = (offset + length + 7) / 8 - offsetInBytes;

                // Full EPC and Tid banks are written with their keywords, and every other field is
                // written as a hex byte range followed by its data.
                if (param.Field.ReadFullBank && (param.Field.BankId == RfidBankId.Epc))
                    bri.Append(String.Format("EPCID = H{0} ", HexString.GetString(bytes)));
                else if (param.Field.ReadFullBank && (param.Field.BankId == RfidBankId.Tid))
                    bri.Append(String.Format("TAGID = H{0} ", HexString.GetString(bytes)));
                else if (param.Field.BankId == RfidBankId.User)
                    bri.Append(String.Format("HEX({0}:{1},{2}) = H{3} ", bankNum, offsetInBytes, lenInBytes, HexString.GetString(bytes)));
                else
                    bri.Append(String.Format("HEX({0}:{1},{2}) = H{3} ", bankNum, offsetInBytes, lenInBytes, HexString.GetString(bytes)));
            }
            
            BuildWhere(command, bri);

            return bri.ToString();
        }

        /// <summary>
        /// Appends nothing when there are no where parameters. Otherwise each parameter becomes one
        /// equality condition, and the conditions are joined by AND. Lengths and byte ranges are
        /// computed the same way as in BuildWriteCommand.
        /// </summary>
        private static void BuildWhere(RfidCommand command, StringBuilder bri)
        {
            if (command.WhereParams.Count > 0)
            {
                bri.Append(" WHERE ");

                bool first = true;
                foreach (var param in command.WhereParams)
                {
                    if (!first)
                        bri.Append(" AND ");
                    first = false;
                    byte[] bytes = BitArray.RotateBytes(param.Field.Encode(param.Value));
                    int length;
                    if (param.Field.ReadFullBank)
                        length = bytes.Length * 8;
                    else
                        length = (int)param.Field.LengthInBits;
                    uint offset;

                    if (param.Field.ReadFullBank)
                        offset = 0;
                    else
                        offset = (uint)param.Field.OffsetInBits;
                    uint offsetInBytes = offset / 8;
                    long lenInBytes = (offset + length + 7) / 8 - offsetInBytes;

                    if (param.Field.ReadFullBank && param.Field.BankId == RfidBankId.Epc)
                    {
                        bri.Append(String.Format("EPCID = H{0}", HexString.GetString(bytes)));
                    }
                    else if (param.Field.ReadFullBank && param.Field.BankId == RfidBankId.Tid)
                    {
                        bri.Append(String.Format("TAGID = H{0}", HexString.GetString(bytes)));
                    }
                    else if (param.Field.BankId == RfidBankId.TagId)
                    {
                        // TagId conditions bypass GetBankNum. At byte offset 0 they compare the
                        // whole EPCID; otherwise they compare a byte range in bank 1, the number
                        // GetBankNum gives Epc.
                        if (offsetInBytes == 0)
                            bri.Append(String.Format("EPCID = H{0}", HexString.GetString(bytes)));
                        else
                            bri.Append(String.Format("HEX(1:{0},{1}) = H{2}", offsetInBytes, lenInBytes, HexString.GetString(bytes)));
                    }
                    else
                    {
                        bri.Append(String.Format("HEX({0}:{1},{2}) = H{3}", GetBankNum(param.Field.BankId), offsetInBytes, lenInBytes, HexString.GetString(bytes)));
                    }
                }
            }
        }

        /// <summary>
        /// Maps Reserved to 0, Epc to 1, Tid to 2 and User to 3. Any other id, TagId included,
        /// throws NotSupportedException, so every caller skips or handles TagId before calling
        /// this.
        /// </summary>
        private static int GetBankNum(RfidBankId bankId)
        {
            if (bankId == RfidBankId.Epc)
                return 1;
            else if (bankId == RfidBankId.Reserved)
                return 0;
            else if (bankId == RfidBankId.Tid)
                return 2;
            else if (bankId == RfidBankId.User)
                return 3;

            throw new NotSupportedException();
        }
    }
}
