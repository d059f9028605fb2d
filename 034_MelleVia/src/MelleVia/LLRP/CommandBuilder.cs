/*
 * Translates an RFID read or write command into the LLRP Command. It copies the id and access
 * password, then visits each memory bank in AllBanks order and adds at most one AccessRead or
 * AccessWrite per bank that has matching fields. Last, it appends prefilters built from the where
 * parameters. Reads merge the bit ranges of the requested fields into one word-aligned range.
 * Writes encode the field values and check the size against the chip's bank capacity.
 */
namespace MelleVia.LLRP
{
    using System;
    using System.Collections.Generic;
    using Alnotor.Core;
    using MelleVia.BinaryCoding;

    /// <summary>
    /// Собирает команду в LLRP-формате Command из параметров команды в формате RFIDCommands.
    /// </summary>
    internal static class CommandBuilder
    {
        internal static void BuildCommand(RfidCommand rfidCommand, Command llrpCommand)
        {
            llrpCommand.Id = rfidCommand.Id;
            llrpCommand.AccessPassword = (uint)rfidCommand.AccessPassword;

            // An exception from a later bank's size check leaves llrpCommand holding the id, the
            // password and the entries already added for earlier banks.
            System.Array.ForEach(AllBanks,
                bankId =>
                    {
                        FillAccessParams(llrpCommand, rfidCommand, bankId);
                    });

            // Only read commands contribute field-implied filters. Other commands pass null, so
            // only their explicit where parameters become prefilters.
            foreach (var pf in GetPrefilters(rfidCommand.WhereParams, (rfidCommand is RfidReadCommand) ? ((RfidReadCommand)rfidCommand).ReadParams : null))
            {
                llrpCommand.Prefilters.Add(pf);
            }
        }

        /// <summary>
        /// A read or a write adds nothing for a bank with no fields of its own.
        /// </summary>
        private static void FillAccessParams(Command llrpCommand, RfidCommand rfidCommand, RfidBankId bankId)
        {
            if (rfidCommand is RfidReadCommand)
            {
                var readParam = GetReadAccessParam(bankId, ((RfidReadCommand)rfidCommand).ReadParams);
                if (readParam == null)
                {
                    return;
                }

                llrpCommand.Reads.Add(readParam);
            }
            else if (rfidCommand is RfidWriteCommand)
            {
                // The chip is fetched even when this bank turns out to have no write fields. It is
                // used only for the capacity check below.
                var chip = rfidCommand.GetMinimalRfidChip(bankId);

                var writeParam = GetWriteAccessParam(bankId, ((RfidWriteCommand)rfidCommand).WriteParams);
                if (writeParam == null)
                {
                    return;
                }

                var maxBankSize = chip.GetBankMaxSize(bankId);
                // реально записываем смещение на BitStream, умноженное на 2, т.к. hi-word offset не пишем
                if ((2 * writeParam.OffsetInWords + writeParam.Data.Length).InBits() > maxBankSize)
                {
                    throw new ArgumentException(
                        string.Format(SR.Values_are_out_of_memory_bank, maxBankSize, bankId.ToString(), chip.DisplayName));
                }                

                llrpCommand.Writes.Add(writeParam);
            }
        }

        /// <summary>
        /// Returns null when no read parameter targets the bank. Otherwise it joins the ranges of
        /// all matching fields, starting from the default range. Once the joined range reports a
        /// full bank, it skips the remaining fields. The result is widened to word boundaries and
        /// converted to a word offset and length.
        /// </summary>
        private static AccessRead GetReadAccessParam(RfidBankId bankId, IEnumerable<RfidCommandReadParam> readParams)
        {
            var range = default(MemoryBankBitRange);
            bool wasFound = false;
            foreach (var readParam in readParams)
            {
                if (readParam.Field.BankId == bankId)
                {
                    wasFound = true;
                    if (range.IsFullBank)
                    {
                        break;
                    }

                    range = range.Join(readParam.Field.GetRange());
                }
            }

            if (!wasFound)
            {
                return null;
            }

            range = range.AlignToWords();

            return new AccessRead()
            {
                BankId = bankId,
                OffsetInWords = range.Offset.InWords(),
                LengthInWords = range.Length.InWords()
            };
        }

        /// <summary>
        /// Makes three passes over writeParams for one bank. The first stores every matching value
        /// on a scratch RfidTag. The second joins the ranges of fixed-size fields, or switches to
        /// the whole bank at the first variable-size field. The third encodes the fixed-size fields
        /// into the output in list order. Returns null when no parameter targets the bank.
        /// </summary>
        private static AccessWrite GetWriteAccessParam(RfidBankId bankId, IEnumerable<RfidCommandWriteParam> writeParams)
        {
            var range = default(MemoryBankBitRange);
            RfidTag tempTag = new RfidTag(null, 0, 0, null, (ObjectIdentity)null);

            bool variableParamsPresent = false;
            bool wasFound = false;
            foreach (var writeParam in writeParams)
            {
                if (writeParam.Field.BankId == bankId)
                {
                    wasFound = true;
                    writeParam.Field.SetValue(tempTag, writeParam.Value);
                }
            }

            if (!wasFound)
            {
                return null;
            }

            foreach (var writeParam in writeParams)
            {
                if (writeParam.Field.BankId == bankId)
                {
                    if (writeParam.Field.IsFixed)
                    {
                        range = range.Join(writeParam.Field.GetRange());
                    }
                    else
                    {
                        // контексто-зависимый size, необходимо писать целиком
                        variableParamsPresent = true;
                        range = MemoryBankBitRange.Any; // описываем запись всего банка ради кода ниже
                        break;
                    }
                }
            }

            BitStream dataToEncode;
            if (variableParamsPresent)
            {
                // In the whole-bank case, the stream starts with the scratch tag's encoding of the
                // bank after the first pass.
                dataToEncode = new BitStream(tempTag.Encode(bankId));
            }
            else
            {
                dataToEncode = new BitStream();
            }

            foreach (var writeParam in writeParams)
            {
                if (writeParam.Field.BankId == bankId && writeParam.Field.IsFixed)
                {
                    writeParam.Field.Encode(dataToEncode, writeParam.Value);
                }
            }

            // The aligned range supplies only the word offset, because no length is set on
            // AccessWrite here.
            range = range.AlignToWords();

            return new AccessWrite()
            {
                BankId = bankId,
                Data = dataToEncode.ToDoubleBytesArray(),
                OffsetInWords = range.Offset.InWords()
            };
        }

        /// <summary>
        /// Explicit where parameters come first, followed by the where conditions of each
        /// KnownRfidField among the read parameters. Duplicates are kept, so a condition listed in
        /// both places gives two prefilters.
        /// </summary>
        private static IEnumerable<PreFilter> GetPrefilters(IEnumerable<RfidCommandWhereParam> whereParams, IEnumerable<RfidCommandReadParam> readParams)
        {
            List<PreFilter> result = new List<PreFilter>();
            foreach (var whereParam in whereParams)
            {
                result.Add(GetPreFilter(whereParam));
            }

            if (readParams != null)
            {
                foreach (var readParam in readParams)
                {
                    var field = readParam.Field as KnownRfidField;
                    if (field != null)
                    {
                        foreach (var whereParam in field.Where)
                        {
                            result.Add(GetPreFilter(whereParam));
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The field's range supplies the bit offset. A declared length of 0 or -1 is replaced by
        /// the encoded length. For example, a field with length -1 whose value encodes to 16 bits
        /// gives a 16-bit prefilter at the field's offset.
        /// </summary>
        private static PreFilter GetPreFilter(RfidCommandWhereParam whereParam)
        {
            var dataToEncode = new BitStream();
            var range = whereParam.Field.GetRange();
            whereParam.Field.Encode(dataToEncode, whereParam.Value);
            byte[] data = dataToEncode.ToBytesArray();
            var length = range.Length;
            if (length == -1 || length == 0) // all
            {
                length = dataToEncode.Length;
            }

            return new PreFilter(whereParam.Field.BankId, data, range.Offset, length);
        }

        /// <summary>
        /// Fixes the order in which banks are visited, which is also the order of entries in Reads
        /// and Writes.
        /// </summary>
        private static RfidBankId[] AllBanks = new RfidBankId[] { RfidBankId.RESERVED, RfidBankId.EPC, RfidBankId.TID, RfidBankId.USER };
    }
}
