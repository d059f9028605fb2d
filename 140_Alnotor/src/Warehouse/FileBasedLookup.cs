/*
 * Builds and searches a read-only on-disk index of strings, where each string ends in '\0' and is
 * followed by an int value, and a table of int offsets to those strings sits at the front. The
 * constructor that takes data writes the file, and the one-argument constructor only records the
 * name for reading. Every search reads through the UnitOfWork held in currentUow. OpenRead keeps
 * one open across calls; otherwise Lookup opens one for a single call. A query word is found by
 * narrowing a range of the offset table one char at a time with two binary searches, so the table
 * has to list strings in sorted order. The int after each matched string is returned.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Alnotor.Warehouse
{
	internal class FileBasedLookup
	{
		private string fileName;

		/// <summary>
		/// Holds the open reader and the header values for one batch of reads; disposed tells
		/// OpenRead and Lookup that a new one must be opened.
		/// </summary>
		private class UnitOfWork : IDisposable
		{
			public BinaryReader reader;
			public int length;
			public int offsetToStrings;

			public bool disposed;
			public UnitOfWork(FileBasedLookup lookup)
			{
				FileStream fs = new FileStream(lookup.fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
				reader = new BinaryReader(fs);
				reader.BaseStream.Seek(0, SeekOrigin.Begin);

				// An empty file gives length 0, which Lookup_Private_Single turns into an empty
				// result instead of reading past the end.
				this.length = fs.Length == 0 ? 0 : reader.ReadInt32();
				// Strings begin after the leading count int and length offset ints; with length 3
				// they start at byte 16.
				this.offsetToStrings = (1 + length) * 4;
			}
			public void Dispose()
			{
				this.reader.Close();
				this.disposed = true;
			}
		}
		private UnitOfWork currentUow;

		public FileBasedLookup(string fileName, char[] data, int[] index1, IList<int> index2)
		{
			using (FileStream output = new FileStream(fileName, FileMode.Create))
			using (BinaryWriter writer = new BinaryWriter(output))
			{
				//head: length of data, index1-index-to-data, data
				//    int length
				//    int[index1.Length]
				//    (char bytes[]; if 0 then int) * data.Length

				writer.Write(data.Length);
				// Zeros hold the place of the index ints until the byte offsets of the strings are
				// known.
				for (int i = 0; i < index1.Length; i++)
					writer.Write(0);

				// offsetToRecords[i] ends up holding how many bytes the output has grown beyond
				// one byte per char before data[i], which turns a char index into a byte offset in
				// the string area.
				int[] offsetToRecords = new int[data.Length];
				int sizeDelta = 0;

				//going char by char in data, while replacing:
				//    '\0' by Index2->
				for (int i = 0; i < data.Length; i++)
				{
					char c = data[i];

					long start = writer.BaseStream.Position;
					writer.Write(c);
					long end = writer.BaseStream.Position;
					offsetToRecords[i] += sizeDelta;
					// BinaryWriter writes a char in UTF-8, so a char such as 'é' takes two bytes
					// and adds 1 here, while ASCII adds 0.
					sizeDelta += (int)(end - start - 1);
					if (c == 0)
					{
						// The value for the string just ended comes from index2 at the position
						// before its terminator, and its four bytes push later strings further
						// out.
						writer.Write(index2[i - 1]);
						sizeDelta += sizeof(int);
					}
				}

				//and then replace all Index1 we dropped
				writer.Seek(sizeof(int), SeekOrigin.Begin);
				for (int i = 0; i < index1.Length; i++)
				{
					// Example: data "ab\0cd\0" in ASCII with index1 {0, 3} stores 0 and 3 + 4 = 7,
					// since the int after the first '\0' shifts "cd" by four bytes.
					writer.Write(index1[i] + offsetToRecords[index1[i]]);
				}
			}
			this.fileName = fileName;
		}

		public FileBasedLookup(string fileName)
		{
			this.fileName = fileName;
		}

		public IDisposable OpenRead()
		{
			// Reuses the open unit, so repeated OpenRead calls share one reader, and disposing the
			// returned object closes it for all of them.
			if (currentUow == null || currentUow.disposed)
				currentUow = new UnitOfWork(this);

			return currentUow;
		}

		public IEnumerable<int> Lookup(string str, int entriesLimit)
		{
			// Queries shorter than three chars yield nothing, and the query is lower-cased before
			// matching.
			if (str == null || str.Length < 3)
				return new int[0];

			if (currentUow != null && !currentUow.disposed)
				return Lookup_Private(str.ToLower(), entriesLimit);

			// Without an open unit, a temporary one is opened for this call; the results are
			// already gathered into a list, so they stay usable after it closes.
			using (UnitOfWork uow = new UnitOfWork(this))
			{
				currentUow = uow;
				return Lookup_Private(str.ToLower(), entriesLimit);
			}
		}

		public IEnumerable<int> Lookup(string str)
		{
			return Lookup(str, 20);
		}

		private IEnumerable<int> Lookup_Private(string s, int entriesLimit)
		{
			// Words separated by spaces are intersected. Each word is capped at entriesLimit
			// before intersecting, so the result can miss matches that lie beyond the cap. A query
			// made only of spaces returns an empty result.
			if (s.IndexOf(' ') == -1)
				return Lookup_Private_Single(s, entriesLimit);

			List<int> commonResults = null;
			foreach (string c in s.Split(' '))
			{
				if (c.Length > 0)
				{
					List<int> result = new List<int>(Lookup_Private_Single(c, entriesLimit));
					// The first non-empty word seeds the result, and each later word removes
					// values it lacks; RemoveAt(i--) steps back so the element shifted into slot i
					// is checked too.
					if (commonResults == null)
						commonResults = result;
					else
						for (int i = 0; i < commonResults.Count; i++)
							if (!result.Contains(commonResults[i]))
								commonResults.RemoveAt(i--);
				}
			}
			if (commonResults == null)
				commonResults = new List<int>();
			return commonResults;
		}

		/// <summary>
		/// Each char of s narrows [lowerBound, upperBound] to the entries whose char at that
		/// position equals it, with FindFirst giving the new low end and FindLast the new high end;
		/// -1 from either means nothing matches.
		/// </summary>
		private IEnumerable<int> Lookup_Private_Single(string s, int entriesLimit)
		{
			int lowerBound = 0;
			int upperBound = currentUow.length - 1;
			if (upperBound < 0) return new int[0];
			for (int i = 0; i < s.Length; i++)
			{
				char ch = s[i];
				lowerBound = FindFirst(lowerBound, upperBound, ch, i);
				if (lowerBound == -1)
					break;
				upperBound = FindLast(lowerBound, upperBound, ch, i);
				if (upperBound == -1)
					break;
			}

			List<int> listValues = new List<int>();
			if (lowerBound != -1 && upperBound != -1)
			{
				List<int> offsets = new List<int>();
				int count = 0;
				int start = 1 + lowerBound;
				currentUow.reader.BaseStream.Seek(start * sizeof(int), SeekOrigin.Begin);
				// The offsets are contiguous ints, so one seek reads them in order; count only
				// reaches entriesLimit when the limit is positive, so 0 or a negative limit reads
				// the whole range.
				for (int i = lowerBound; i <= upperBound; i++)
				{
					offsets.Add(currentUow.reader.ReadInt32());
					if (++count == entriesLimit)
						break;
				}

				foreach (int offset in offsets)
				{
					currentUow.reader.BaseStream.Seek(currentUow.offsetToStrings + offset, SeekOrigin.Begin);
					char c;
					// The value sits right after the string's '\0', so the chars are skipped
					// before reading it.
					do
					{
						c = currentUow.reader.ReadChar();
					}
					while (c > 0);
					int value = currentUow.reader.ReadInt32();
					listValues.Add(value);
				}
			}
			return listValues;
		}

		/// <summary>
		/// Here upper holds the low end of the range and lower the high end, as
		/// Lookup_Private_Single passes them. The midpoint rounds down: entries below c move the
		/// low end to m, and others pull the high end to m, which keeps a possible first match.
		/// When m equals the low end, the low end jumps to the high end so the loop ends. Example:
		/// range 0..1 with entry 0 below c moves to 1, which is then checked.
		/// </summary>
		private int FindFirst(int upper, int lower, char c, int cindex)
		{
			while (upper != lower)
			{
				int m = (upper + lower) / 2;
				LookupEntry lookupEntry = new LookupEntry(this, m);
				if (lookupEntry.CompareTo(cindex, c) < 0)
				{
					if (upper == m)
						upper = lower;
					else
						upper = m;
				}
				else
					lower = m;
			}
			LookupEntry le = new FileBasedLookup.LookupEntry(this, upper);
			if (le.CompareTo(cindex, c) == 0)
				return upper;

			return -1;
		}

		/// <summary>
		/// Again upper is the low end and lower the high end. The midpoint rounds up so the low end
		/// can move to m without stalling; entries above c pull the high end to m, and when m
		/// already is the high end the loop stops with the low end as the candidate, returned only
		/// if its char equals c.
		/// </summary>
		private int FindLast(int upper, int lower, char c, int cindex)
		{
			while (upper != lower)
			{
				int m = (upper + lower + 1) / 2;
				LookupEntry lookupEntry = new LookupEntry(this, m);
				if (lookupEntry.CompareTo(cindex, c) > 0)
				{
					if (lower == m)
						break;
					lower = m;
				}
				else
					upper = m;
			}
			LookupEntry le = new FileBasedLookup.LookupEntry(this, upper);
			if (le.CompareTo(cindex, c) == 0)
				return upper;

			return -1;
		}

		public struct LookupEntry
		{
			private FileBasedLookup lookup;
			private int index;

			public LookupEntry(FileBasedLookup lookup, int index)
			{
				this.index = index;
				this.lookup = lookup;
			}

			/// <summary>
			/// Compares the char at position cindex of entry index with c: a string that ends
			/// before cindex sorts below everything, and a terminator at cindex compares as '\0'.
			/// It throws unless a unit is open, so FindFirst and FindLast only work inside a Lookup
			/// or OpenRead scope.
			/// </summary>
			public int CompareTo(int cindex, char c)
			{
				if (lookup.currentUow == null || lookup.currentUow.disposed || lookup.currentUow.reader.BaseStream == null)
					throw new InvalidOperationException("Use OpenRead()!");

				int start = 1 + index;
				lookup.currentUow.reader.BaseStream.Seek(start * sizeof(int), SeekOrigin.Begin);
				int offset = lookup.currentUow.reader.ReadInt32();
				lookup.currentUow.reader.BaseStream.Seek(lookup.currentUow.offsetToStrings + offset, SeekOrigin.Begin);
				for (int i = 0; i < cindex; i++)
				{
					if (lookup.currentUow.reader.ReadChar() == 0)
						return -1;
				}
				char v = lookup.currentUow.reader.ReadChar();
				return v.CompareTo(c);
			}
		}
	}
}
