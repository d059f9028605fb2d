/*
 * Stores one numbering sequence as a persisted entity: prefix, postfix, digit width, the highest
 * committed number and a list of reserved numbers. A new number is one past the larger of the
 * highest reservation and the last committed number. Each change is committed immediately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Alnotor.Eaf;
using Alnotor.Eaf.Client;

namespace Alnotor.StockTaking
{
	[Guid("35F80241-EECC-4b5f-9D91-7A09AFAFFA9C")]
	public class NumerationPolicy : EntityObject, INumerationPolicy
	{
		/// <summary>
		/// Defaults: empty prefix and postfix, 7 digits, and no committed number yet.
		/// </summary>
		public NumerationPolicy()
		{
			SetPersistentRawValue("Prefix", "");
			SetPersistentRawValue("Postfix", "");
			SetPersistentRawValue("DigitsCount", (byte)7);
			SetPersistentRawValue("LastRealNumber", 0);
		}

		public Guid Uid
		{
			get { return base.Uid; }
		}

		public string Prefix
		{
			get { return (string)GetValue("Prefix"); }
			set { SetValue("Prefix", value); }
		}

		public string Postfix
		{
			get { return (string)GetValue("Postfix"); }
			set { SetValue("Postfix", value); }
		}

		public byte DigitsCount
		{
			get { return (byte)GetValue("DigitsCount"); }
			set { SetValue("DigitsCount", value); }
		}

		public Guid ParentUid
		{
			get { return (Guid)GetGuidValue("ParentUid"); }
			set { SetValue("ParentUid", value); }
		}

		public int LastRealNumber
		{
			get { return (int)GetValue("LastRealNumber"); }
			set { SetValue("LastRealNumber", value); }
		}

		public EntryList<NumerationPolicy, Number> ReservedNumbers
		{
			get { return GetEntryList<NumerationPolicy, Number>(); }
		}

		/// <summary>
		/// Right-aligns the number in a field DigitsCount wide, then turns the padding spaces into
		/// zeros. With 7 digits, 42 becomes "0000042" before the prefix and postfix are added.
		/// </summary>
		public string FormatNumber(int number)
		{
			string n = "";
			if (DigitsCount > 0)
				n = String.Format("{0," + DigitsCount + ":G}", number);
			else
				n = number.ToString();

			n = n.Replace(" ", "0");

			return string.Format("{0}{1}{2}", Prefix, n, Postfix);
		}

		/// <summary>
		/// Example: with reservations {5, 8} and LastRealNumber 6, the result is 9, and 9 is added
		/// to the reservations.
		/// </summary>
		public int ReserveNumber()
		{
			int reserved = 0;
			if (ReservedNumbers.Count() > 0)
				reserved = ReservedNumbers.Max(n => n.Value);
			int newNumber = reserved > LastRealNumber ? reserved + 1 : LastRealNumber + 1;
			ReservedNumbers.Add().Value = newNumber;
			Commit();

			return newNumber;
		}

		/// <summary>
		/// Only the last number of the block is recorded. With a highest reservation of 9 and a
		/// count of 3, the method returns 10 and stores 12, so the next reservation starts at 13.
		/// </summary>
		public int ReserveNumbers(int count)
		{
			int reserved = 0;
			if (ReservedNumbers.Count() > 0)
				reserved = ReservedNumbers.Max(n => n.Value);
			int firstNewNumber = reserved > LastRealNumber ? reserved + 1 : LastRealNumber + 1;
			int lastNewNumber = firstNewNumber + count - 1;
			ReservedNumbers.Add().Value = lastNewNumber;
			Commit();

			return firstNewNumber;
		}

		/// <summary>
		/// Unknown values, including block numbers that were never recorded, are ignored.
		/// </summary>
		public void ReleaseNumber(int value)
		{
			Number number = ReservedNumbers.Cast<Number>().Where(n => n.Value == value).FirstOrDefault();
			if (number != null)
			{
				ReservedNumbers.Remove(number);
				number.Commit();
				Commit();
			}
		}

		/// <summary>
		/// Removes the reservation if one exists and raises LastRealNumber to the value if it is
		/// larger. The policy is committed even when no reservation matched.
		/// </summary>
		public void CommitNumber(int value)
		{
			Number number = ReservedNumbers.Cast<Number>().Where(n => n.Value == value).FirstOrDefault();
			if (number != null)
			{
				ReservedNumbers.Remove(number);
				number.Commit();
			}
			if (LastRealNumber < value)
				LastRealNumber = value;

			Commit();
		}
	}
}
