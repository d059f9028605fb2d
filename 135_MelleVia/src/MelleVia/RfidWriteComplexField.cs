using System;
using System.Collections.Generic;
using MelleVia;

namespace MelleVia
{
	/// <summary>
	/// Represents the fields writing packed to single record
	/// </summary>
	public class RfidWriteComplexField : RfidWriteField
	{
		/// <summary>
		/// Kept sorted by FromBit, so fields[0] starts first and the last entry starts last.
		/// </summary>
		private List<RfidWriteField> fields = new List<RfidWriteField>();
		/// <summary>
		/// Initializes a new instance of the <see cref="RfidWriteComplexField"/> class.
		/// </summary>
		public RfidWriteComplexField(RfidTagBankId bankId)
		{
			this.BankId = bankId;
		}
		/// <summary>
		/// Gets the fields.
		/// </summary>
		/// <value>The fields.</value>
		public IEnumerable<RfidWriteField> Fields
		{
			// Returns a copy, so callers cannot change the group's list.
			get { return fields.ToArray(); }
		}
		/// <summary>
		/// Determines whether field has correct bounds to be insert to the group.
		/// </summary>
		/// <param name="field">The field.</param>
		/// <returns></returns>
		public bool CanAdd(RfidWriteField field)
		{
			// fields from other banks can't enter the group
			if (field.BankId != this.BankId)
				return false;
			if (fields.Count == 0)
				return true;

			// never enter the field if it can't fit to the boundaries
			uint fieldFrom, fieldLength;
			field.ToDoubleBytes(out fieldFrom, out fieldLength);
			uint existingFrom, exisitingLength;
			fields[0].ToDoubleBytes(out existingFrom, out exisitingLength);
			// Touching spans are accepted: a field ending exactly where the group starts still
			// joins.
			if (fieldFrom + fieldLength < existingFrom)
				return false;

			// With one field, its bounds serve as both the group's start and end.
			if (fields.Count > 1)
				fields[fields.Count - 1].ToDoubleBytes(out existingFrom, out exisitingLength);
			// A field starting at the group's end joins; one starting later is rejected, e.g. a
			// group at 4 length 2 takes a field at 6 but not at 7.
			if (existingFrom + exisitingLength < fieldFrom)
				return false;

			return true;
		}
		/// <summary>
		/// Adds field to the current group.
		/// </summary>
		/// <param name="field">The field.</param>
		public bool Add(RfidWriteField field)
		{
			if (!CanAdd(field))
				return false;

			if (fields.Count == 0)
				fields.Add(field);
			else if (field.FromBit < fields[0].FromBit)
				fields.Insert(0, field);
			else
				fields.Add(field);
			fields.Sort(CompareByPos);
			return true;
		}
		/// <summary>
		/// Creates the groups of fields from specified tag bank.
		/// </summary>
		/// <param name="fields">The fields.</param>
		/// <returns>List of groups</returns>
		public static List<RfidWriteField> TryGroup(RfidTagBankId bank, List<RfidWriteField> fields)
		{
			List<RfidWriteField> bankFields = fields.FindAll(x => x.BankId == bank);
			if (bankFields.Count == 0) return null;

			if (bankFields.Count == 1) return bankFields;

			// After sorting, each field starts no earlier than the group, so only a gap after the
			// group's end starts a new group.
			bankFields.Sort(CompareByPos);
			List<RfidWriteField> results = new List<RfidWriteField>();
			RfidWriteComplexField currentGroup = null;
			foreach (RfidWriteField field in bankFields)
			{
				if (currentGroup == null)
					currentGroup = new RfidWriteComplexField(bank);

				bool success = currentGroup.Add(field);
				if (!success)
				{
					results.Add(currentGroup);
					currentGroup = new RfidWriteComplexField(bank);
					// Adding to an empty group of the same bank always succeeds, so no field is
					// dropped.
					currentGroup.Add(field);
				}
			}
			if (currentGroup != null)
				results.Add(currentGroup);
			return results;
		}
		private static int CompareByPos(RfidWriteField f, RfidWriteField s)
		{
			if (f.FromBit < s.FromBit) return -1;
			else return 1;
		}
		/// <summary>
		/// Converts boundaries of the group to double bytes.
		/// </summary>
		/// <param name="from">From.</param>
		/// <param name="length">The length.</param>
		public override void ToDoubleBytes(out uint from, out uint length)
		{
			if (fields.Count == 1)
			{
				fields[0].ToDoubleBytes(out from, out length);
			}
			else
			{
				fields[0].ToDoubleBytes(out from, out length);
				uint fromTemp, lengthTemp;
				fields[fields.Count - 1].ToDoubleBytes(out fromTemp, out lengthTemp);
				length = fromTemp + lengthTemp - from;
			}
		}
		/// <summary>
		/// Merges the bytes from contained fields to single complex value.
		/// </summary>
		/// <returns></returns>
		public override byte[] ConvertTo()
		{
			uint from, length;
			ToDoubleBytes(out from, out length);
			// Offsets count from the group start, so bytes before the first field and in gaps
			// between fields stay zero.
			byte[] result = new byte[length * 2];
			foreach (RfidWriteField field in fields)
			{
				uint fieldFrom, fieldLength;
				field.ToBytes(out fieldFrom, out fieldLength);

				byte[] currentRecord;
				// Fields are copied in start order, so where they overlap the later one wins.
				currentRecord = field.ConvertTo();
				uint resultIndex = fieldFrom;
				for (int i = 0; i < currentRecord.Length; i++)
				{
					// Data longer than the field is cut at its length; shorter data leaves the
					// rest zero.
					if (resultIndex >= fieldFrom + fieldLength)
						break;
					result[resultIndex - from * 2] = currentRecord[i];
					resultIndex++;
				}
			}
			return result;
		}
	}
}
