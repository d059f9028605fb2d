/*
 * Translates an RfidCommand into an LLRP Command. BuildCommand copies the id and access password,
 * then walks the four memory banks twice: first it adds read or write access parameters, then
 * prefilters. For each bank, the values of the parameters aimed at that bank are encoded into a
 * BitStream by GetBankDataBitStream, together with the bit range they cover. That stream and range
 * become either an AccessWrite, aligned to words, or a PreFilter, kept in bits. Writes and the EPC
 * prefilter are checked against the bank size of the command's minimal chip model and throw
 * ArgumentException when they overrun it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Alnotor.Core;
using MelleVia.BinaryCoding;

namespace MelleVia.LLRP
{
    internal static class CommandBuilder
    {
        /// <summary>
        /// A fixed bank order, so reads, writes and prefilters are appended to the LLRP command in
        /// this sequence.
        /// </summary>
        private readonly static RfidBankId[] AllBanks = new[]
                                                            {
                                                                RfidBankId.RESERVED,
                                                                RfidBankId.EPC,
                                                                RfidBankId.TID,
                                                                RfidBankId.USER
                                                            };

        internal static void BuildCommand(RfidCommand rfidCommand, Command llrpCommand)
        {
            llrpCommand.Id = rfidCommand.Id;
            llrpCommand.AccessPassword = rfidCommand.AccessPassword;

            // Every bank gets its access parameters before any bank gets its prefilters.
            AllBanks.ForEach(bankId => FillAccessParams(llrpCommand, rfidCommand, bankId));
            AllBanks.ForEach(bankId => FillPrefilters(llrpCommand, rfidCommand, bankId));
        }

        /// <summary>
        /// A read command adds at most one AccessRead per bank and a write command at most one
        /// AccessWrite. Any other command type adds nothing here.
        /// </summary>
        private static void FillAccessParams(Command llrpCommand, RfidCommand rfidCommand, RfidBankId bankId)
        {
            if (rfidCommand is RfidReadCommand)
            {
                var readCommand = rfidCommand as RfidReadCommand;
                var readAccess = GetReadAccessParam(bankId, readCommand.ReadParams);
                if (readAccess == null)
                    return;

                llrpCommand.Reads.Add(readAccess);
            }
            else
            {
                if (rfidCommand is RfidWriteCommand)
                {
                    RfidChipModel minimalRfidChip = rfidCommand.GetMinimalRfidChip(bankId);

                    var writeCommand = rfidCommand as RfidWriteCommand;
                    var writeAccess = GetWriteAccessParam(bankId, writeCommand.WriteParams);
                    if (writeAccess == null)
                        return;

                    // The end of the write, computed from the word offset doubled plus DataLength
                    // and passed through InBits, must not exceed the minimal chip's bank size.
                    int bankSizeLimit = minimalRfidChip.GetBankMaxSize(bankId);
                    int language = ((2*writeAccess.OffsetInWords + writeAccess.DataLength)).InBits();
                    if (language > bankSizeLimit)
                    {
                        throw new ArgumentException(string.Format(SR.Values_are_out_of_memory_bank, bankSizeLimit,
                                                                   bankId, minimalRfidChip.DisplayName));
                    }

                    if (writeAccess.BankId == bankId)
                    {
                        // Each string value is also checked against its own field's width at 8
                        // bits per character. For example, a 32-bit field given "ABCDE" needs 40
                        // bits and throws. Fields with no positive width, and values that are not
                        // strings, skip this check.
                        foreach (RfidCommandWriteParam writeParam in writeCommand.WriteParams)
                        {
                            if (writeParam.Field.BankId == bankId)
                            {
                                var s = writeParam.Value as string;
                                if (!string.IsNullOrEmpty(s) && writeParam.Field.LengthInBits > 0 && (s.Length*8) > writeParam.Field.LengthInBits)
                                {
                                    throw new ArgumentException(LR.Get("The data size exceeds the size for writing in the command"));
                                }
                            }
                        }
                    }

                    llrpCommand.Writes.Add(writeAccess);
                }
            }
        }

        /// <summary>
        /// Joins the bit ranges of all read fields on this bank, stopping early once the range
        /// covers the whole bank, then widens it to word boundaries. Returns null when no field is
        /// on this bank, so no empty read is issued.
        /// </summary>
        private static AccessRead GetReadAccessParam(RfidBankId bankId, IEnumerable<RfidCommandReadParam> readParams)
        {
            var range = new MemoryBankBitRange();
            bool dataFound = false;

            foreach (var readParam in readParams)
            {
                if (readParam.Field.BankId == bankId)
                {
                    dataFound = true;

                    if (range.IsFullBank)
                        break;

                    range = range.Join(readParam.Field.GetRange());
                }
            }
            if (!dataFound)
                return null;

            range = range.AlignToWords();

            return new AccessRead
                       {
                           BankId = bankId,
                           OffsetInWords = range.Offset.InWords(),
                           LengthInWords = range.Length.InWords()
                       };
        }

        /// <summary>
        /// Reads a public property named Value from the parameter's runtime type by reflection.
        /// Returns false and leaves value unchanged when the type has no such property.
        /// </summary>
        private static bool GetParamValue(RfidCommandParam param, ref object value)
        {
            Type type = param.GetType();
            PropertyInfo propInfo = type.GetProperty("Value");
            if (propInfo == null)
                return false;

            value = propInfo.GetValue(param, null);
            return true;
        }

        /// <summary>
        /// Same reflection lookup for a Convertion property. When it is absent, the caller's value,
        /// Default in GetBankDataBitStream, stays as it was.
        /// </summary>
        private static bool GetParamConvertion(RfidCommandParam param, ref CustomRfidFieldConvertion convertion)
        {
            Type type = param.GetType();
            PropertyInfo propInfo = type.GetProperty("Convertion");
            if (propInfo == null)
                return false;

            convertion = (CustomRfidFieldConvertion) propInfo.GetValue(param, null);
            return true;
        }

        /// <summary>
        /// Builds the bit stream for one bank in three passes over pars and hands back the stream,
        /// its bit range and a reference tag through the ref arguments.
        /// </summary>
        private static void GetBankDataBitStream(RfidBankId bankId, IEnumerable<RfidCommandParam> pars, ref BitStream array,
                                                 ref MemoryBankBitRange range, ref RfidTag tag)
        {
            // The blank tag must be filled before the third pass, because EncodeAllowAnyTagID
            // encodes from it.
            tag = new RfidTag(null, 0, 0, null, null);

            bool isAnyTag = false;
            //  Заполняем свойства эталонного тега для кодирования
            foreach (var param in pars)
            {
                if (param.Field.BankId == bankId)
                {
                    object value = null;
                    if (GetParamValue(param, ref value))
                    {
                        param.Field.SetValue(tag, value);
                    }
                }
            }

            // Second pass: the ranges of fixed fields are joined. The first non-fixed field
            // switches the range to MemoryBankBitRange.Any and ends the pass, so fixed fields
            // after it are not joined.
            foreach (var param in pars)
            {
                if (param.Field.BankId == bankId)
                {
                    if (param.Field.IsFixed)
                    {
                        range = range.Join(param.Field.GetRange());
                    }
                    else
                    {
                        isAnyTag = true;
                        range = MemoryBankBitRange.Any;
                        break;
                    }
                }
            }

            if (isAnyTag)
            {
                // EncodeAllowAnyTagID receives range by ref, so the range handed back may no
                // longer be Any.
                array = new BitStream(tag.EncodeAllowAnyTagID(bankId, ref range));
            }
            else
            {
                array = new BitStream();
            }

            // Third pass: each fixed field's value is appended after any tag encoding, in
            // parameter order. The parameter's own conversion is used when it is not Default, and
            // the field's encoder otherwise. Parameters without a Value property add nothing.
            foreach (var param in pars)
            {
                if (param.Field.BankId == bankId && param.Field.IsFixed)
                {
                    object value = null;
                    var cf = CustomRfidFieldConvertion.Default;
                    if (GetParamValue(param, ref value))
                    {
                        GetParamConvertion(param, ref cf);

                        if (cf != CustomRfidFieldConvertion.Default)
                        {
                            cf.Encode(array, value);
                        }
                        else
                        {
                            param.Field.Encode(array, value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The stream is built even when no parameter is on this bank, and then null is returned.
        /// Only the first matching parameter's Lock is used.
        /// </summary>
        private static AccessWrite GetWriteAccessParam(RfidBankId bankId, IEnumerable<RfidCommandWriteParam> writeParams)
        {
            var range = new MemoryBankBitRange();
            BitStream array = null;
            RfidTag tag = null;
            GetBankDataBitStream(bankId, writeParams.Cast<RfidCommandParam>(), ref array, ref range, ref tag);
            range = range.AlignToWords();
            var lockPayload = LockPayload.None;
            bool dataFound = false;
            foreach (var param in writeParams)
            {
                if (param.Field.BankId == bankId)
                {
                    dataFound = true;
                    lockPayload = param.Lock;
                    break;
                }
            }
            if (!dataFound)
                return null;

            // The offset is the word-aligned start, and the data is the stream in double-byte
            // form.
            return new AccessWrite
                       {
                           BankId = bankId,
                           Data = array.ToDoubleBytesArray(),
                           OffsetInWords = range.Offset.InWords(),
                           Lock = lockPayload
                       };
        }

        /// <summary>
        /// Non-EPC banks get one prefilter per matching where parameter, plus one per Where entry
        /// of each known field read from this bank. The EPC bank gets a single merged prefilter
        /// from GetPrefilterForBank.
        /// </summary>
        private static void FillPrefilters(Command llrpCommand, RfidCommand rfidCommand, RfidBankId bankId)
        {
            IEnumerable<RfidCommandReadParam> readParams = null;
            if (rfidCommand != null)
            {
                if (rfidCommand is RfidReadCommand)
                    readParams = ((RfidReadCommand) rfidCommand).ReadParams;
            }

            if (bankId != RfidBankId.EPC)
            {
                var whereParams = new List<RfidCommandWhereParam>();
                foreach (var where in rfidCommand.WhereParams)
                {
                    if (where.Field.BankId == bankId)
                    {
                        whereParams.Add(where);
                    }
                }

                if (readParams != null)
                {
                    foreach (var read in readParams)
                    {
                        if (read.Field.BankId == bankId)
                        {
                            KnownRfidField knownRfidField = read.Field as KnownRfidField;
                            if (knownRfidField != null)
                            {
                                foreach (var knownFieldWhereParams in knownRfidField.Where)
                                {
                                    whereParams.Add(knownFieldWhereParams);
                                }
                            }
                                
                        }
                    }
                }
                // readParams is passed as null because the known-field conditions are already in
                // whereParams; passing them too would add them twice.
                foreach (var prefilter in GetPrefilters(whereParams, null))
                {
                    llrpCommand.Prefilters.Add(prefilter);
                }
            }
            else
            {
                RfidChipModel minimalRfidChip = rfidCommand.GetMinimalRfidChip(bankId);

                var prefilter = GetPrefilterForBank(bankId, rfidCommand.WhereParams, readParams);
                if (prefilter == null)
                    return;

                // For example, a prefilter at offset 32 with 96 bits ends at 128 and throws if the
                // chip's EPC bank holds fewer than 128 bits.
                int bankSizeLimit = minimalRfidChip.GetBankMaxSize(bankId);
                int lastBit = prefilter.OffsetInBits + prefilter.LengthInBits;
                if (lastBit > bankSizeLimit)
                {
                    throw new ArgumentException(string.Format(SR.Values_are_out_of_memory_bank, bankSizeLimit, bankId,
                                                              minimalRfidChip.DisplayName));
                }

                llrpCommand.Prefilters.Add(prefilter);
            }
        }

        /// <summary>
        /// Shortens the filter so it ends no later than 32 plus the end of the tag's EPC encoding
        /// range. For example, an encoding range at offset 0 of length 64 gives an end of 96, so a
        /// filter at offset 32 with 96 bits (ending at 128) is cut to 64 bits. The offset is never
        /// moved.
        /// </summary>
        private static void AdjustEPCGS1FilterBits(RfidTag tag, ref int offsetInBits, ref int lengthInBits)
        {
            if (tag == null)
                return;

            if (tag.EPCUIIBANK == null)
                return;

            if (tag.EPCUIIBANK.EPCUII == null)
                return;

            // Any exception leaves offset and length as they were, since the assignment is the
            // last step.
            try
            {
                var range = new MemoryBankBitRange();

                if (!tag.EPCUIIBANK.EPCUII.GetEncodingBitRange(ref range))
                    return;

                if (32 + range.Offset + range.Length < offsetInBits + lengthInBits)
                {
                    lengthInBits = lengthInBits - (offsetInBits + lengthInBits - (32 + range.Offset + range.Length));
                }
            } 
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Merges the where parameters with the Where lists of every known read field, whatever its
        /// bank; GetBankDataBitStream then keeps only those on bankId.
        /// </summary>
        private static PreFilter GetPrefilterForBank(RfidBankId bankId, IEnumerable<RfidCommandWhereParam> whereParams, IEnumerable<RfidCommandReadParam> readParams)
        {
            var range = new MemoryBankBitRange();
            BitStream array = null;
            RfidTag tag = null;
            var whereParams2 = new List<RfidCommandParam>();
            foreach (var s in whereParams)
            {
                whereParams2.Add(s);
            }

            if (readParams != null)
            {
                foreach (var r in readParams)
                {
                    KnownRfidField knownRfidField = r.Field as KnownRfidField;
                    if (knownRfidField != null)
                    {
                        foreach (var knownFieldWhereParams in knownRfidField.Where)
                        {
                            whereParams2.Add(knownFieldWhereParams);
                        }
                    }
                }
            }
          
            GetBankDataBitStream(bankId, whereParams2, ref array, ref range, ref tag);

            // A range length of -1 or 0 lets the encoded stream decide the length. If that is also
            // 0, no filter is built.
            int length = range.Length;
            if (length == -1 || length == 0)
            {
                length = array.Length;
            }

            if (length <= 0)
                return null;

            int offset = range.Offset;
            if (offset < 0)
            {
                offset = 0;
            }

            // The lower bound runs first, so the GS1 trim works on an offset of at least 32.
            if (bankId == RfidBankId.EPC)
            {
                AdjustEPCFilterLowerBoundToTagIdBits(ref array, ref offset, ref length);
                AdjustEPCGS1FilterBits(tag, ref offset, ref length);
            }

            var prefilter = new PreFilter(bankId, array.ToDoubleBytesArray(), offset, length);
            return prefilter;
        }

        /// <summary>
        /// Moves a filter that starts below bit 32 up to bit 32 and drops the bits it no longer
        /// covers. For example, offset 16 and length 64 give a delta of 16, so the filter becomes
        /// offset 32, length 48, with data from bit 16 of the old stream. If the length is at most
        /// the delta, the stream is emptied and the length becomes 0.
        /// </summary>
        private static void AdjustEPCFilterLowerBoundToTagIdBits(ref BitStream array, ref int offsetInBits, ref int lengthInBits)
        {
            var epcTagIdLength = 32;
            if (offsetInBits >= epcTagIdLength)
                return;

            var delta = epcTagIdLength - offsetInBits;

            offsetInBits = epcTagIdLength;
            lengthInBits = lengthInBits - delta;
            if (lengthInBits < 0)
                lengthInBits = 0;

            if (lengthInBits > 0)
            {
                var bytes = array.ToBytesArray(delta, lengthInBits);
                array = new BitStream(bytes);
            }
            else
            {
                array = new BitStream();
            }
        }

        /// <summary>
        /// Builds one PreFilter per where parameter, in order. Where entries of known read fields
        /// are added only when readParams is not null. No bank filtering happens here.
        /// </summary>
        private static IEnumerable<PreFilter> GetPrefilters(IEnumerable<RfidCommandWhereParam> whereParams, IEnumerable<RfidCommandReadParam> readParams)
        {
            var prefilters = new List<PreFilter>();

            foreach (var whereParam in whereParams)
            {
                prefilters.Add(GetPreFilter(whereParam));
            }

            if (readParams != null)
            {
                foreach (var readParam in readParams)
                {
                    KnownRfidField knownRfidField = readParam.Field as KnownRfidField;
                    if (knownRfidField != null)
                    {
                        foreach (var knownFieldWhereParam in knownRfidField.Where)
                        {
                            prefilters.Add(GetPreFilter(knownFieldWhereParam));
                        }
                    }
                }
            }

            return prefilters;
        }

        /// <summary>
        /// The offset comes straight from the field's range, with no clamping or word alignment,
        /// and the data is taken with ToBytesArray.
        /// </summary>
        private static PreFilter GetPreFilter(RfidCommandWhereParam whereParam)
        {
            var array = new BitStream();

            var range = whereParam.Field.GetRange();

            whereParam.Field.Encode(array, whereParam.Value);
            byte[] arrayAsBytes = array.ToBytesArray();

            var length = range.Length;
            if (length == -1 || length == 0)
                length = array.Length;

            var filter = new PreFilter(whereParam.Field.BankId, arrayAsBytes, range.Offset, length);
            return filter;
        }
    }
}
