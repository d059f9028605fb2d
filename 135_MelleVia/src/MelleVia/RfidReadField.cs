using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Alnotor;

namespace MelleVia
{
	/// <summary>
	/// Represents the field to read from RFID tag
	/// </summary>
	public abstract class RfidReadField : RfidCommandField
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RfidReadField"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="bankId">The bank id.</param>
		/// <param name="from">From.</param>
		/// <param name="length">The length.</param>
		protected RfidReadField(string name, RfidTagBankId bankId, uint from, uint length)
			: base(bankId, from, length)
		{
			FieldName = name;
		}
		/// <summary>
		/// Gets or sets the name of the field.
		/// </summary>
		/// <value>The name of the field.</value>
		public string FieldName { get; private set; }
		/// <summary>
		/// Gets or sets the convertion to/from bytes.
		/// </summary>
		/// <value>The convertion to/from bytes.</value>
		public RfidArgsConvertion ConvertTo { get; set; }
		/// <summary>
		/// Converts to accept bytes from previously read tag content.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="offsetInBank">The offset in bank.</param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public object ConvertFrom(byte[] data, int offsetInBank)
		{
			return FromBytes(data, offsetInBank, ConvertTo);
		}
	}

	/// <summary>
	/// Represents the group of fields to read from RFID tag
	/// </summary>
	public class RfidReadComplexField : RfidReadField
	{
		private List<RfidReadField> fields = new List<RfidReadField>();

		/// <summary>
		/// Initializes a new instance of the <see cref="RfidReadComplexField"/> class.
		/// </summary>
		/// <param name="bankId">The bank id.</param>
		public RfidReadComplexField(RfidTagBankId bankId)
			: base(String.Empty, bankId, 0, 0)
		{
			this.BankId = bankId;
		}
		/// <summary>
		/// Gets the fields.
		/// </summary>
		/// <value>The fields.</value>
		public IEnumerable<RfidReadField> Fields
		{
			get { return fields; }
		}
		/// <summary>
		/// Determines whether field has same bank as this group and therefore can enter the group.
		/// </summary>
		/// <param name="field">The field.</param>
		/// <returns></returns>
		public bool CanAdd(RfidReadField field)
		{
			// No bounds are checked here, so the span read for the group also covers any gaps
			// between its fields.
			if (field.BankId != this.BankId)
				return false;
			return true;
		}
		/// <summary>
		/// Adds the specified field if it has correct bank.
		/// </summary>
		/// <param name="field">The field.</param>
		/// <returns>True if field added; otherwise, false.</returns>
		public bool Add(RfidReadField field)
		{
			if (!CanAdd(field))
				return false;

			if (fields.Count == 0)
				fields.Add(field);
			else if (field.FromBit < fields[0].FromBit)
				fields.Insert(0, field);
			else
				fields.Add(field);
			// Field order after Add comes from this sort, whatever the insert above did.
			fields.Sort(CompareByPos);
			return true;
		}
		/// <summary>
		/// Creates the groups of readers by specified tag bank from the list of field definitions.
		/// </summary>
		/// <param name="bank">The tag bank.</param>
		/// <param name="fields">The fields.</param>
		/// <returns>List of groups</returns>
		public static List<RfidReadField> TryGroup(RfidTagBankId bank, List<RfidReadField> fields)
		{
			// FindAll builds a new list, so the sort below never reorders the caller's list.
			List<RfidReadField> bankFields = fields.FindAll(x => x.BankId == bank);
			// Callers must handle null when the bank has no fields.
			if (bankFields.Count == 0) return null;

			// A single field is returned as is, not wrapped in a group.
			if (bankFields.Count == 1) return bankFields;

			bankFields.Sort(CompareByPos);
			List<RfidReadField> results = new List<RfidReadField>();
			// CanAdd checks only the bank, so every field of the bank joins this one group and the
			// result always holds one entry.
			RfidReadComplexField currentGroup = new RfidReadComplexField(bank);
			foreach (RfidReadField field in bankFields)
				currentGroup.Add(field);

			if (currentGroup != null)
				results.Add(currentGroup);
			return results;
		}
		/// <summary>
		/// Returns only -1 or 1; fields starting at the same bit are never reported as equal.
		/// </summary>
		private static int CompareByPos(RfidReadField f, RfidReadField s)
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
			// Needs at least one field; an empty group throws on fields[0].
			if (fields.Count == 1)
			{
				fields[0].ToDoubleBytes(out from, out length);
			}
			else
			{
				fields[0].ToDoubleBytes(out from, out length);
				uint fromTemp, lengthTemp;
				fields[fields.Count - 1].ToDoubleBytes(out fromTemp, out lengthTemp);
				// length runs from `from` to where the last field ends: first field at 2 length 3
				// and last at 8 length 4 give from 2, length 10.
				length = fromTemp + lengthTemp - from;
			}
		}
	}
}
