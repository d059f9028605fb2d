/*
 * Converts a generic RFID command into an LLRP command by copying its id and access password,
 * adding one read or write access per memory bank, and turning conditions into prefilters. Banks
 * are visited in a fixed order, and each access covers a word-aligned range. A write is checked
 * against the bank size of the command's minimal chip model, and an ArgumentException is thrown
 * when it does not fit. Prefilters come from the where parameters first, then from the conditions
 * attached to known read fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor;
using Alnotor.Core;
using MelleVia;
using MelleVia.LLRP;
using MelleVia.BinaryCoding;

namespace RfidLlrpCommands {
	/// <summary>
	/// Helpers for converting generic <see cref="RfidCommand"/> parameters to LLRP <see cref="Command"/> <see cref="AccessRead"/> and <see cref="AccessWrite"/> parameters
	/// </summary>
	internal static class LlrpCommandMapper {
		/// <summary>
		/// The order of this array fixes the order in which reads or writes are appended to the
		/// LLRP command.
		/// </summary>
		static RfidBankId[] _bankIds = { RfidBankId.RESERVED, RfidBankId.EPC, RfidBankId.TID, RfidBankId.USER };

		/// <summary>
		/// Fills an LLRP command object from a generic <see cref="RfidCommand"/>
		/// </summary>
		internal static void BuildLlrpCommand(object rfidCommandObject, object llrpCommandObject) {
			var rfidCommand = (RfidCommand) rfidCommandObject;
			var llrpCommand = (Command) llrpCommandObject;
			llrpCommand.Id = rfidCommand.Id;
			llrpCommand.AccessPassword = (uint) rfidCommand.AccessPassword;
			foreach (var bankId in _bankIds)
				AddAccessParams(llrpCommand, rfidCommand, bankId);
			// Only read commands pass read parameters, so a write command gets prefilters from its
			// where parameters alone.
			foreach(var prefilter in MakePrefilters((rfidCommand as RfidReadCommand)?.ReadParams, rfidCommand.WhereParams))
				llrpCommand.Prefilters.Add(prefilter);
			}

		/// <summary>
		/// Adds LLRP read or write parameters of one memory bank to the LLRP command
		/// </summary>
		static void AddAccessParams(Command llrpCommand, RfidCommand rfidCommand, RfidBankId bankId) {
			// A read command adds a read only for banks that MakeRead finds parameters for, and it
			// returns null otherwise.
			if (rfidCommand is RfidReadCommand readCommand) {
				var read = MakeRead(bankId, readCommand.ReadParams);
				if (read != null)
					llrpCommand.Reads.Add(read);
				}
			else if (rfidCommand is RfidWriteCommand writeCommand) {
				// Banks without a write parameter get no write and skip the chip size check.
				if (!writeCommand.WriteParams.Any(p => p.Field.BankId == bankId))
					return;
				RfidChipModel chip = rfidCommand.GetMinimalRfidChip(bankId);
				var write = MakeWrite(bankId, writeCommand.WriteParams);
				int bankSize = chip.GetBankMaxSize(bankId);
				// The word offset is doubled and added to the encoded data length, then converted
				// with InBits to compare against the chip's maximum bank size.
				int requiredSize = (2 * write.OffsetInWords + write.Data.Length).InBits();
				if (requiredSize > bankSize)
					throw new ArgumentException(string.Format(SR.Values_are_out_of_memory_bank, bankSize, bankId, chip.DisplayName));
				llrpCommand.Writes.Add(write);
				}
			}

		/// <summary>
		/// Converts draw <see cref="RfidCommand"/> read parameters to LLRP <see cref="AccessRead"/> parameters
		/// </summary>
		static AccessRead MakeRead(RfidBankId bankId, IEnumerable<RfidCommandReadParam> readParams) {
			MemoryBankBitRange result = default;
			bool found = false;
			foreach (var readParam in readParams)
				if (readParam.Field.BankId == bankId) {
					found = true;
					// Once the joined range covers the full bank, further fields cannot widen it,
					// so the loop stops.
					if (result.IsFullBank)
						break;
					result = result.Join(readParam.Field.GetRange());
					}
			if (!found)
				return null;
			// Widening the range to whole words makes the offset and length exact in InWords.
			result = result.AlignToWords();
			return new AccessRead { BankId = bankId, OffsetInWords = result.Offset.InWords(), LengthInWords = result.Length.InWords() };
			}

		/// <summary>
		/// Converts draw <see cref="RfidCommand"/> write parameters to LLRP <see cref="AccessWrite"/> parameters
		/// </summary>
		static AccessWrite MakeWrite(RfidBankId bankId, IEnumerable<RfidCommandWriteParam> writeParams) {
			MemoryBankBitRange range = default;
			// Every value for this bank is first set on a scratch tag, so a variable field can be
			// written as the whole bank encoded from that tag.
			var tag = new RfidTag(null, 0, 0, null, null);
			bool anyVariable = false;
			foreach (var writeParam in writeParams)
				if (writeParam.Field.BankId == bankId)
					writeParam.Field.SetValue(tag, writeParam.Value);
			foreach (var writeParam in writeParams)
				if (writeParam.Field.BankId == bankId)
					if (writeParam.Field.IsFixed)
						range = range.Join(writeParam.Field.GetRange());
					else {
						anyVariable = true;
						// One variable field makes the range Any, and the write then starts from
						// the full encoded bank instead of only the fixed fields.
						range = MemoryBankBitRange.Any;
						break;
						}
			// Fixed fields are encoded after the optional bank image, in parameter order.
			var stream = anyVariable ? new BitStream(tag.Encode(bankId)) : new BitStream();
			foreach (var writeParam in writeParams)
				if (writeParam.Field.BankId == bankId && writeParam.Field.IsFixed)
					writeParam.Field.Encode(stream, writeParam.Value);
			range = range.AlignToWords();
			return new AccessWrite { BankId = bankId, Data = stream.ToDoubleBytesArray(), OffsetInWords = range.Offset.InWords() };
			}

		/// <summary>
		/// Converts <see cref="RfidCommand"/> where parameters and the conditions of known read fields to LLRP <see cref="PreFilter"/> parameters
		/// </summary>
		static IEnumerable<PreFilter> MakePrefilters(IEnumerable<RfidCommandReadParam> readParams, IEnumerable<RfidCommandWhereParam> whereParams) {
			// Where parameters always come first in the result, followed by conditions from known
			// read fields.
			var result = new List<PreFilter>();
			foreach (var param in whereParams)
				result.Add(MakePrefilter(param));
			if (readParams != null)
				foreach (var read in readParams)
					if (read.Field is KnownRfidField field)
						foreach (var param in field.Where)
							result.Add(MakePrefilter(param));
			return result;

			}

		static PreFilter MakePrefilter(RfidCommandWhereParam param) {
			var stream = new BitStream();
			MemoryBankBitRange range;
			byte[] data = null;
			int length;
			var field = param.Field;
			range = field.GetRange();
			field.Encode(stream, param.Value);
			data = stream.ToBytesArray();
			length = range.Length;
			// A range length of -1 or 0 gives no usable length, so the prefilter uses the number
			// of bits actually encoded, for example 12 bits for a 12-bit value.
			if (length == -1 || length == 0)
				length = stream.Length;
			PreFilter prefilter = new PreFilter {
				BankId = field.BankId,
				OffsetInBits = range.Offset,
				LengthInBits = length,
				Data = data
				};
			return prefilter;
			}
		}

	}
