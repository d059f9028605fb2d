/*
 * Builds and searches a disk file that maps sorted strings to int values by prefix. The writing
 * constructor lays out a leading count, a table of byte offsets, then each null-terminated string
 * followed by its int; UnitOfWork reopens the file read-only and computes where the strings begin.
 * Lookup narrows the sorted table one query character at a time with FindFirst and FindLast, whose
 * probes go through LookupEntry.CompareTo, then reads the int after each matching string. Every
 * step seeks the one BinaryReader held in currentUow, so OpenRead keeps it open across several
 * lookups.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Alnotor
{
    public class FileBasedLookup
    {
        string fileName;

        /// <summary>
        /// Reader shared by Lookup, the search helpers and LookupEntry; a disposed unit counts as
        /// none.
        /// </summary>
        UnitOfWork currentUow;

        /// <summary>
        /// index1 gives the char position in data where each table entry's string starts, in table
        /// order; index2 supplies the int stored after each terminator, read at the position of the
        /// char just before it.
        /// </summary>
        public FileBasedLookup(string fileName, char[] data, int[] index1, IList<int> index2)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Create))
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                // UnitOfWork reads this leading int as the entry count and places the strings
                // right after that many table ints.
                writer.Write(data.Length);

                // Zeros reserve the offset table so the strings can be written first; they are
                // overwritten once byte offsets are known.
                for (int i = 0; i < index1.Length; i++)
                {
                    writer.Write(0);
                }

                int[] firstTableOffsets = new int[index1.Length];
                int stringsOffset = 0;

                for (int i = 0; i < data.Length; i++)
                {
                    char c = data[i];
                    // BinaryWriter encodes chars as UTF-8 by default, so one char may take several
                    // bytes; the position change measures that width.
                    long tmp = writer.BaseStream.Position;
                    writer.Write(c);
                    long delta = writer.BaseStream.Position - tmp;
                    // Records the extra bytes before char position i: bytes beyond the first for
                    // multi-byte chars, plus four per stored int. Example: for "a\0b...", position
                    // 2 gets 4, so that string starts at byte 2 + 4 = 6 of the strings area.
                    firstTableOffsets[i] += stringsOffset;
                    stringsOffset += (int)delta - 1;
                    if (c == '\0')
                    {
                        writer.Write(index2[i - 1]);
                        stringsOffset += sizeof(int);
                    }
                }

                writer.Seek(sizeof(int), SeekOrigin.Begin);

                for (int i = 0; i < index1.Length; i++)
                {
                    // Char position plus the extra bytes before it gives the string's byte offset
                    // from offsetToStrings.
                    writer.Write(index1[i] + firstTableOffsets[index1[i]]);
                }
            }

            this.fileName = fileName;
        }

        public FileBasedLookup(string fileName)
        {
            this.fileName = fileName;
        }

        /// <summary>
        /// While the returned unit stays undisposed, every Lookup reads through it instead of
        /// reopening the file.
        /// </summary>
        public IDisposable OpenRead()
        {
            if (currentUow == null || currentUow.disposed)
                currentUow = new UnitOfWork(this);

            return currentUow;
        }

        public IEnumerable<int> Lookup(string str, int entriesLimit)
        {
            // Queries shorter than three characters return no matches without opening the file.
            if (str == null || str.Length < 3)
                return new int[] { };

            if (currentUow != null && !currentUow.disposed)
                return Lookup_Private(str.ToLower(), entriesLimit);

            // The result is already a filled list when the using block closes the temporary
            // reader, so nothing reads the file afterwards.
            using (var unit = new UnitOfWork(this))
            {
                currentUow = unit;
                return Lookup_Private(str.ToLower(), entriesLimit);
            }
        }

        public IEnumerable<int> Lookup(string str)
        {
            return Lookup(str, 20);
        }

        /// <summary>
        /// A phrase is searched whole and word by word: word results are intersected, and
        /// whole-phrase matches are appended without duplicates, or used alone when the
        /// intersection is empty. Example: {1,2,3} and {2,3,4} give {2,3}; phrase matches {5} make
        /// {2,3,5}.
        /// </summary>
        private IEnumerable<int> Lookup_Private(string s, int entriesLimit)
        {
            if (s.IndexOf(' ') == -1)
                return Lookup_Private_Single(s, entriesLimit);

            List<int> result = null;

            List<int> fullMatches = new List<int>(Lookup_Private_Single(s, entriesLimit));

            //Здесь ишем каждое слово по отдельности, чтоб добавить к результирующему массиву.

            foreach (string sub in s.Split(' '))
            {
                if (sub.Length > 0)
                {
                    List<int> tmpMatches = new List<int>(Lookup_Private_Single(sub, entriesLimit));
                    if (result == null)
                    {
                        result = tmpMatches;
                    }
                    else
                    {
                        for (int i = result.Count - 1; i > -1; i--)
                        {
                            if (!tmpMatches.Contains(result[i]))
                            {
                                result.RemoveAt(i);
                            }
                        }
                    }
                }
            }

            if (result == null || result.Count == 0)
            {
                result = fullMatches;
            }
            else
            {
                //Здесь совмещаем результаты по отдельности ищущихся подстрок и всей строки (!!! фразы !!!)
                foreach (int fullMatch in fullMatches)
                {
                    if (!result.Contains(fullMatch))
                        result.Add(fullMatch);
                }
            }

            return result;
        }

        private IEnumerable<int> Lookup_Private_Single(string s, int entriesLimit)
        {
            int up = 0;
            // up is the low end and lo the high end of the candidate range; an empty file leaves
            // lo at -1.
            int lo = currentUow.length - 1;
            if (lo < 0) return new int[] { };

            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];

                // Each character narrows the range to entries having c at position i, so the final
                // range holds every entry starting with s.
                up = FindFirst(up, lo, c, i);

                if (up == -1)
                    break;

                lo = FindLast(up, lo, c, i);

                if (lo == -1)
                    break;
            }

            List<int> result = new List<int>();

            if (up != -1 && lo != -1)
            {
                List<int> offsets = new List<int>();

                int limitCounter = 0;
                const int firstTableOffsetsTableOffset = 4;

                {
                    int offset = firstTableOffsetsTableOffset + up * sizeof(int);
                    currentUow.reader.BaseStream.Seek(offset, SeekOrigin.Begin);
                }

                // The cap only triggers when the counter equals entriesLimit, so zero or a
                // negative limit reads the whole range.
                for (int i = up; i <= lo; i++)
                {
                    offsets.Add(currentUow.reader.ReadInt32());
                    if (++limitCounter == entriesLimit)
                        break;
                }

                foreach (int offset in offsets)
                {
                    currentUow.reader.BaseStream.Seek(currentUow.offsetToStrings + offset, SeekOrigin.Begin);

                    char c;
                    // Skipping to the terminator leaves the reader on the int stored after the
                    // string.
                    do
                    {
                        c = currentUow.reader.ReadChar();
                    }
                    while (c > '\0');

                    int index = currentUow.reader.ReadInt32();
                    result.Add(index);
                }
            }

            return result;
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
            /// Compares by char code, so only entries stored in lower case can match the lowercased
            /// query's letters. A string ending before cindex gives -1, one ending at cindex reads
            /// its '\0' and sorts below any nonzero c, and any read failure also gives -1.
            /// </summary>
            public int CompareTo(int cindex, char c)
            {
                if (lookup.currentUow == null || lookup.currentUow.disposed || lookup.currentUow.reader.BaseStream == null)
                    throw new System.InvalidOperationException("Use OpenRead()!");

                const int firstTableOffsetsTableOffset = 4;
                var reader = lookup.currentUow.reader;

                try
                {
                    {
                        int offset = firstTableOffsetsTableOffset + index * sizeof(int);
                        reader.BaseStream.Seek(offset, SeekOrigin.Begin);
                    }

                    int stringOffset = reader.ReadInt32();

                    {
                        int offset = lookup.currentUow.offsetToStrings + stringOffset;
                        reader.BaseStream.Seek(offset, SeekOrigin.Begin);
                    }

                    for (int i = 0; i < cindex; i++)
                    {
                        char tmp = reader.ReadChar();
                        if (tmp == '\0')
                            return -1;
                    }

                    char currentChar = reader.ReadChar();
                    return currentChar.CompareTo(c);
                }
                catch (Exception)
                {
                    return -1;
                }
            }
        }

        class UnitOfWork : IDisposable
        {
            public BinaryReader reader;
            public int length;
            public int offsetToStrings;
            public bool disposed;

            /// <summary>
            /// An empty file gives zero entries; offsetToStrings skips the count plus one int per
            /// entry.
            /// </summary>
            public UnitOfWork(FileBasedLookup lookup)
            {
                FileStream stream = new FileStream(lookup.fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                this.reader = new BinaryReader(stream);
                reader.BaseStream.Seek(0, SeekOrigin.Begin);
                length = stream.Length == 0 ? 0 : reader.ReadInt32();
                offsetToStrings = (1 + length) * sizeof(int);
            }

            public void Dispose()
            {
                reader.Close();
                disposed = true;
            }
        }

        /// <summary>
        /// Finds the first entry in the range whose char at cindex is not less than c; upper is the
        /// low index and lower the high one. Returns it only if that char equals c.
        /// </summary>
        private int FindFirst(int upper, int lower, char c, int cindex)
        {
            while (upper != lower)
            {
                int avg = (upper + lower) / 2;

                LookupEntry entry = new LookupEntry(this, avg);

                if (entry.CompareTo(cindex, c) < 0)
                {
                    // The midpoint rounds down, so with two entries left avg equals upper; jumping
                    // to lower ends the loop instead of repeating forever. Example: range 4..5
                    // with entry 4 below c gives avg 4, then upper 5.
                    if (upper == avg)
                        upper = lower;
                    else
                        upper = avg;
                }
                else
                {
                    lower = avg;
                }
            }

            LookupEntry last = new LookupEntry(this, upper);
            if (last.CompareTo(cindex, c) == 0)
            {
                return upper;
            }
            return -1;
        }

        /// <summary>
        /// Starting from the first match, finds the last entry whose char at cindex equals c; the
        /// midpoint rounds up so avg stays above upper.
        /// </summary>
        private int FindLast(int upper, int lower, char c, int cindex)
        {
            while (upper != lower)
            {
                int avg = (upper + lower + 1) / 2;

                LookupEntry entry = new LookupEntry(this, avg);

                if (entry.CompareTo(cindex, c) > 0)
                {

                    // Example: range 7..8 with entry 8 greater than c gives avg 8 == lower, so the
                    // loop stops and 7 is returned after the check.
                    if (lower == avg)
                    {
                        break;
                    }
                    lower = avg;
                }
                else
                {
                    upper = avg;
                }
            }

            LookupEntry last = new LookupEntry(this, upper);
            if (last.CompareTo(cindex, c) == 0)
            {
                return upper;
            }
            return -1;
        }
    }
}
