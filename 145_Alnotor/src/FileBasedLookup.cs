/*
 * Writes zero-terminated strings, each followed by an int linker, into a binary file behind a
 * table of int pointers, then runs prefix searches on that file through the reader held in
 * currentUow. Lookup narrows the pointer range one character at a time with FindFirst and
 * FindLast, whose LookupEntry reads go through that same reader. Every matching pointer is then
 * followed past its string's terminator to read the linker stored there.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Alnotor
{
	//as binary file:
	//int N - length of data array
	//int[] index1 - offsets of the strings
	//data: [next char of each string]...[0][linker in index2]
	public class FileBasedLookup
	{
		private string fileName;
		private UnitOfWork currentUow;

		/// <summary>
		/// Pointer slots are written as zeros first and filled in afterwards, because a char may
		/// take several bytes in the writer's encoding, so byte positions are only known once the
		/// data is written.
		/// </summary>
		public FileBasedLookup(string fileName, char[] data, int[] index1, IList<int> index2)
		{
			using (FileStream stream = new FileStream(fileName, FileMode.Create))
			using (BinaryWriter writer = new BinaryWriter(stream))
			{
				writer.Write(data.Length);

				foreach (int i in index1)
				{
					writer.Write(0);
				}

				int[] offsets = new int[data.Length];
				int originalLength = 0;
				//[next char of each string]...[0][linker in index2]
				for (int i = 0; i < data.Length; i++)
				{
					char c = data[i];
					long pos1 = writer.BaseStream.Position;

					writer.Write(c);

					long pos2 = writer.BaseStream.Position;

					// offsets[i] counts the extra bytes written before char i (multi-byte surplus
					// plus 4 per linker); for example, one two-byte char at index 0 makes
					// offsets[1] equal 1.
					offsets[i] += originalLength;
					originalLength += (int)(pos2 - pos1 - 1);

					if (c == 0)
					{
						writer.Write(index2[i - 1]);
						originalLength += 4;
					}
				}

				writer.Seek(4, SeekOrigin.Begin);
				for (int i = 0; i < index1.Length; i++)
				{
					// Each slot gets the byte offset of its string, measured from the start of the
					// character data.
					writer.Write(index1[i] + offsets[index1[i]]);
				}
			}

			this.fileName = fileName;
		}

		public FileBasedLookup(string fileName)
		{
			this.fileName = fileName;
		}

        /// <summary>
        /// Reuses the open reader or opens a new one; lookups before the caller disposes it share
        /// that file handle.
        /// </summary>
        public IDisposable OpenRead()
        {
            if (currentUow == null || currentUow.disposed)
            {
                currentUow = new UnitOfWork(this);
            }

            return currentUow;
        }

		public IEnumerable<int> Lookup(string str, int entriesLimit)
		{
			if (str == null || str.Length < 3)
			{
				return new int[0];
			}

            // A temporary reader is closed after the search, which works because the single-word
            // search returns a filled list rather than a lazy sequence.
            if (currentUow == null || currentUow.disposed)
            {
                using (UnitOfWork uow = new UnitOfWork(this))
                {
                    currentUow = uow;

                    return Lookup_Private(str.ToLower(), entriesLimit);
                }
            }
            else
            {
                return Lookup_Private(str.ToLower(), entriesLimit);
            }
        }

        public IEnumerable<int> Lookup(string str)
		{
			return Lookup(str, 20);
		}

		/// <summary>
		/// Keeps the ids that every word returns, then appends whole-query hits not already
		/// present; if no id is common to all words, only the whole-query hits are returned.
		/// </summary>
		private IEnumerable<int> Lookup_Private(string s, int entriesLimit)
		{
			if (s.IndexOf(' ') == -1)
			{
				return Lookup_Private_Single(s, entriesLimit);
			}

			List<int> set = null;
			List<int> first = new List<int>(Lookup_Private_Single(s, entriesLimit));

			string[] strs = s.Split(' ');
			foreach (string substr in strs)
			{
				if (substr.Length > 0)
				{
					List<int> results = new List<int>(Lookup_Private_Single(substr, entriesLimit));
					if (set == null)
					{
						set = results;
					}
					else
					{
						for (int j = set.Count - 1; j > -1; j--)
						{
							//Reduce the numbers
							if (!results.Contains(set[j]))
							{
								set.RemoveAt(j);
							}
						}
					}
				}
			}

			if (set == null || set.Count == 0)
			{
				set = first;
			}
			else
			{
				//Add
				foreach (int i in first)
				{
					if (!set.Contains(i))
					{
						set.Add(i);
					}
				}

			}

			return set;
		}

		private IEnumerable<int> Lookup_Private_Single(string s, int entriesLimit)
		{
			int first = 0;
			int last = currentUow.length - 1;
			if (last < 0) return new int[0];

			//Binary search in the index
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				// Each pass narrows [first, last] to entries whose char at position i equals c.
				first = FindFirst(first, last, c, i);

				if (first == -1)
				{
					break;
				}

				last = FindLast(first, last, c, i);

				if (last == -1)
				{
					break;
				}
			}

			List<int> localLinkers = new List<int>();

			if (first != -1 && last != -1)
			{
				List<int> connectors = new List<int>();

				int entriesCounter = 0;
				// Slot n lies at byte (1 + n) * 4, after the leading count; at most entriesLimit
				// pointers are read.
				int index = 1 + first;
				//Index pointers to data
				currentUow.reader.BaseStream.Seek(index * 4, SeekOrigin.Begin);

				for (int i = first; i <= last; i++)
				{
					connectors.Add(currentUow.reader.ReadInt32());

					if (++entriesCounter == entriesLimit)
					{
						break;
					}
				}

				foreach (int connector in connectors)
				{
					//Pointers from data goto the cluster of the strings
					currentUow.reader.BaseStream.Seek(currentUow.offsetToStrings + connector, SeekOrigin.Begin);

					char c;

					do
					{
						c = currentUow.reader.ReadChar();
					}
					while (c > 0);

					int lookupId = currentUow.reader.ReadInt32();
					localLinkers.Add(lookupId);
				}
			}

			return localLinkers;
		}

		/// <summary>
		/// upper is the low end and lower the high end. An entry below c raises the low end to
		/// middle, or to the high end when they are already equal; anything else lowers the high
		/// end. The final index counts only on an exact match.
		/// </summary>
		private int FindFirst(int upper, int lower, char c, int cindex)
		{
			while (upper != lower)
			{
				int middle = (upper + lower) / 2;

				LookupEntry entry = new LookupEntry(this, middle);
				int cmp = entry.CompareTo(cindex, c);

				if (cmp < 0)
				{
					if (upper == middle)
					{
						upper = lower;
					}
					else
					{
						upper = middle;
					}
				}
				else
				{
					lower = middle;
				}
			}

			LookupEntry upperEntry = new LookupEntry(this, upper);
			int upperCmp = upperEntry.CompareTo(cindex, c);

            return upperCmp == 0 ? upper : -1;
        }

		private int FindLast(int upper, int lower, char c, int cindex)
		{
			while (upper != lower)
			{
				// Middle rounds up so upper = middle always moves; for range 3..4, entry 4 not
				// above c ends at 4, otherwise entry 3 is checked.
				int middle = (upper + lower + 1) / 2;

				LookupEntry entry = new LookupEntry(this, middle);
				int cmp = entry.CompareTo(cindex, c);

				if (cmp > 0)
				{
					if (lower == middle)
					{
						break;
					}
					lower = middle;
				}
				else
				{
					upper = middle;
				}
			}

			LookupEntry lowerEntry = new LookupEntry(this, upper);
			int lowerCmp = lowerEntry.CompareTo(cindex, c);

            return lowerCmp == 0 ? upper : -1;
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
			/// A string ending before cindex, or any read failure, returns -1; without an open
			/// reader this throws.
			/// </summary>
			public int CompareTo(int cindex, char c)
			{
				if (lookup.currentUow == null || lookup.currentUow.disposed || lookup.currentUow.reader.BaseStream == null)
				{
					throw new InvalidOperationException("Use OpenRead()!");
				}
				int index = 1 + this.index;
				try
				{
					lookup.currentUow.reader.BaseStream.Seek(index * 4, SeekOrigin.Begin);
					int connector = lookup.currentUow.reader.ReadInt32();

					lookup.currentUow.reader.BaseStream.Seek(lookup.currentUow.offsetToStrings + connector, SeekOrigin.Begin);

					for (int i = 0; i < cindex; i++)
					{
						char c_danglingLoop = lookup.currentUow.reader.ReadChar();

						if (c_danglingLoop == 0)
						{
							return -1;
						}
					}

					char c1 = lookup.currentUow.reader.ReadChar();

					return c1.CompareTo(c);
				}
				catch (Exception)
				{
					return -1;
				}
			}
		}

		/// <summary>
		/// length is the first int (0 for an empty file); offsetToStrings skips that int and length
		/// pointer slots.
		/// </summary>
		private class UnitOfWork : IDisposable
		{
			public BinaryReader reader;
			public int length;
			public int offsetToStrings;
			public bool disposed;

			public UnitOfWork(FileBasedLookup lookup)
			{
				FileStream file = new FileStream(lookup.fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
				reader = new BinaryReader(file);
				reader.BaseStream.Seek(0, SeekOrigin.Begin);
				length = file.Length == 0 ? 0 : reader.ReadInt32();

				offsetToStrings = (1 + length) * 4;
			}

			public void Dispose()
			{
				reader.Close();
				disposed = true;
			}
		}
	}
}
