/*
 * Stores string keys with typed values in a trie kept in four files: entry records, branch ("dif")
 * records, length-prefixed key strings, and tagged value records after a 4-byte count header.
 * Every record is addressed by its byte offset, the root entry sits at offset 0, and -1 ends a
 * branch list. Each entry keeps a full key, and each dif hangs off an entry and records the
 * position and character where a later key first differs from it, so lookups compare from that
 * position on and follow the matching dif. All reads and writes go through currentUof, the open
 * set of streams. Public members reuse an open unit or open one for a single call, and OpenRead
 * and OpenReadWrite let callers keep one open across calls until they dispose it.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public class FileBasedTrie
	{
		/// <summary>
		/// The entries file is the path passed in, and the other three take the suffixes .1, .2 and
		/// .3 in the same directory.
		/// </summary>
		string entries_fileName;
		string difs_fileName;
		string keys_fileName;
		string vals_fileName;

        /// <summary>
        /// Neither record array owns a stream; both read and write through the trie's currentUof,
        /// so they work only while a unit is open.
        /// </summary>
        TrieEntry_FileBasedArray entries;
		TrieEntry_Dif_FileBasedArray difs;
		
        /// <summary>
        /// A one-call unit stays referenced after disposal with disposed set, which is why each
        /// member checks both null and disposed before reusing it.
        /// </summary>
        UnitOfWork currentUof;
		
        public FileBasedTrie(string fileName, bool clear)
		{
			entries_fileName = fileName;
			difs_fileName = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileName(fileName) + ".1");
			keys_fileName = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileName(fileName) + ".2");
			vals_fileName = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileName(fileName) + ".3");
            
			// Truncates all four files and writes a count of 0 as the header of the values file;
			// WriteValue appends records after it.
			if (clear)
			{
				File.Create(entries_fileName).Close();
                File.Create(difs_fileName).Close();
                File.Create(keys_fileName).Close();
				File.Create(vals_fileName).Close();
				FileStream fs = File.Create(vals_fileName);
				BinaryWriter writer = new BinaryWriter(fs);
				writer.Write(0);
				fs.Close();
			}

			entries = new TrieEntry_FileBasedArray(this);
			difs = new TrieEntry_Dif_FileBasedArray(this);
		}

		public FileBasedTrie(string fileName) : this(fileName, false)
		{
		}

		/// <summary>
		/// Add refuses an existing key: AddInternal runs with replace false and throws
		/// ArgumentException on an exact match.
		/// </summary>
		public void Add(string str, object tag)
		{
            if (currentUof != null && !currentUof.disposed)
                AddInternal(str, tag, false);
            else
                using (UnitOfWork uof = new UnitOfWork(this, true))
                {
                    // currentUof must be set before AddInternal runs, because every file access
                    // inside it goes through this unit.
                    currentUof = uof;
                    AddInternal(str, tag, false);
                }
		}

        /// <summary>
        /// The count comes from the Int32 header of the values file, not from the length of the
        /// entries file.
        /// </summary>
        public int Count
        {
            get
            {
                if (currentUof != null && !currentUof.disposed)
                    return ReadCount();
                else
                {
                    UnitOfWork uof = new UnitOfWork(this, true);
                    try
                    {
                        currentUof = uof;
                        return ReadCount();
                    }
                    finally
                    {
                        if (uof != null)
                            ((IDisposable)uof).Dispose();
                    }
                }
            }
        }

		private int ReadCount()
		{
			// Reader and writer share one FileStream per file, so every access seeks first.
			currentUof.valsAccessor.reader.BaseStream.Seek(0, SeekOrigin.Begin);
			return currentUof.valsAccessor.reader.ReadInt32();
		}

		/// <summary>
		/// Read-modify-write of the header: a count of 3 is read and 4 is written back at offset 0
		/// of the values file.
		/// </summary>
		private void IncreaseCount()
		{
			int cur_val = ReadCount();
			currentUof.valsAccessor.writer.BaseStream.Seek(0, SeekOrigin.Begin);
			currentUof.valsAccessor.writer.Write(cur_val+1);
		}

		/// <summary>
		/// The getter returns null for a missing key. The setter adds the key, or if it exists,
		/// appends a new value record and points the entry at it, leaving the earlier record in the
		/// file.
		/// </summary>
		public object this[string str]
		{
            get
            {
                if (currentUof != null && !currentUof.disposed)
                    return SearchTrie(str);
                else
                {
                    // Lookups outside an open unit use a unit with no writer.
                    UnitOfWork uof = new UnitOfWork(this, false);
                    try
                    {
                        currentUof = uof;
                        return SearchTrie(str);
                    }
                    finally
                    {
                        if (uof != null)
                            ((IDisposable)uof).Dispose();
                    }
                }
            }
            set
            {
                if (currentUof != null && !currentUof.disposed)
                    AddInternal(str, value, true);
                else
                    using (UnitOfWork uof = new UnitOfWork(this, true))
                    {
                        currentUof = uof;
                        AddInternal(str, value, true);
                    }
            }
        }

        /// <summary>
        /// Returns the open unit whatever its mode, or else opens one without a writer. Disposing
        /// the returned object closes the files and ends reuse.
        /// </summary>
        public IDisposable OpenRead()
        {
            if (currentUof != null && !currentUof.disposed)
                return currentUof;

            currentUof = new UnitOfWork(this, false);
            return currentUof;
        }

        public IDisposable OpenReadWrite()
        {
            // A unit without a writer is closed first. The FileStream constructor used by
            // FileAccessor lets other handles only read, so reopening the same four files for
            // read-write while it is open would fail.
            if (currentUof != null && !currentUof.disposed)
                if (currentUof.entriesAccessor.writer != null)
                    return currentUof;
                else
                {
                    currentUof.Dispose();
                    currentUof = new UnitOfWork(this, true);
                    return currentUof;
                }
            else
            {
                currentUof = new UnitOfWork(this, true);
                return currentUof;
            }
        }
        
        /// <summary>
        /// Walks the trie like SearchTrie. On an exact key match it replaces the value or throws;
        /// otherwise it attaches a new entry through a new dif on the last entry reached. Example:
        /// with root "car", adding "cat" stops at position 2 where 'r' and 't' differ, so a dif
        /// ('t', 2) on the root points to a new entry "cat". Adding "ca" then reaches position 2
        /// with the shorter key used up, which gives a dif ('\0', 2).
        /// </summary>
        private void AddInternal(string str, object tag, bool replace)
		{
			TrieEntry entry;
			TrieEntry_Dif dif;
			long entryIndex = 0;
			long difIndex = 0;
			int position = 0;
			char c;

			// The first key becomes the root entry: the entries file is empty, so WriteEntry
			// appends it at offset 0.
			if (Count == 0)
			{
				entry = new TrieEntry();
				IncreaseCount();
				entry.strIndex = WriteKey(str);
				entry.tagIndex = WriteValue(tag);
				entry.difIndex = -1;
				entries.WriteEntry(entry);
				return;
			}

			do
			{
				entry = entries[entryIndex];
                // position is not reset between entries. An entry reached through a dif at
                // position p shares its first p characters with the key, so the comparison resumes
                // there.
                int len = Math.Min(entry.str.Length, str.Length);
                for (; position < len; position++)
					if (entry.str[position] != str[position])
						break;
                if (position == len)
                {
                    if (entry.str.Length == str.Length)
                    {
                        if (!replace)
                            throw new ArgumentException();
                        entry.tagIndex = WriteValue(tag);
                        entries[entryIndex] = entry;
                        return;
                    }
					// '\0' stands for the key ending before the entry's key does; a longer key
					// uses its next character instead.
					if (entry.str.Length > str.Length)
					{
						c = '\0';
					}
                    else
                        c = str[position];
                }
                else
					c = str[position];

                bool found = false;
                difIndex = entry.difIndex;
				// Searches the entry's dif list for a branch made at this exact position with this
				// character. If none matches, the key is new, and the loop ends with entry,
				// position and c describing where to attach it.
				while(difIndex != -1)
				{
					dif = difs[difIndex];
					if (dif.c == c && dif.position == position)
					{
						entryIndex = dif.entryIndex;
						found = true;
						break;
					}
					difIndex = dif.nextDifIndex;
				}
				if (!found)
					break;
            } while (true);
			
            //неуспешный поиск, добавляем...

			long tagIndex = WriteValue(tag);
			// The value has already been written before any trie record changes, so an unsupported
			// tag type throws ArgumentException before the structure is touched.
			difIndex = difs.Allocate();
			dif = new TrieEntry_Dif();
			dif.c = c;
			dif.position = position;
			// The new dif is pushed onto the head of the entry's dif list, and the entry is
			// rewritten in place to point at it.
			dif.nextDifIndex = entry.difIndex;
			entry.difIndex = difIndex;
			entries[entryIndex] = entry;

			// Allocate returns the current file length, so the new entry lands at the end. The dif
			// can only be written once this offset is known.
			entryIndex = entries.Allocate();
			dif.entryIndex = entryIndex;
			difs[difIndex] = dif;

			// The parent's TrieEntry object is reused for the new entry. Only its three offsets
			// are stored; the writer ignores its str field.
			entry.strIndex = WriteKey(str);
			entry.tagIndex = tagIndex;
			entry.difIndex = -1;
			entries[entryIndex] = entry;

			IncreaseCount();
		}

		/// <summary>
		/// Keys are appended as BinaryWriter length-prefixed strings and addressed by the offset
		/// where each one starts.
		/// </summary>
		private long WriteKey(string s)
		{
			currentUof.keysAccessor.writer.BaseStream.Seek(0, SeekOrigin.End);
			long pos = currentUof.keysAccessor.writer.BaseStream.Position;
			currentUof.keysAccessor.writer.Write(s);
			return pos;
		}

		private string ReadKey(long fileIndex)
		{
			currentUof.keysAccessor.reader.BaseStream.Seek(fileIndex, SeekOrigin.Begin);
			return currentUof.keysAccessor.reader.ReadString();
		}

		private enum TypeCode
		{
			Int32 = 0,
			Int64 = 1,
			String = 2,
			ArrayList = 60,
		}

		/// <summary>
		/// Each value is a type-code byte followed by its payload. An ArrayList writes its count
		/// and then each item recursively, so nested lists work. Any other type, null included,
		/// throws ArgumentException. The returned offset is that of the type byte.
		/// </summary>
		private long WriteValue(object value)
		{
			currentUof.valsAccessor.writer.BaseStream.Seek(0, SeekOrigin.End);
			long pos = currentUof.valsAccessor.writer.BaseStream.Position;
			if (value is Int32)
			{
				currentUof.valsAccessor.writer.Write((byte)TypeCode.Int32);
				currentUof.valsAccessor.writer.Write((Int32) value);
			}
			else if (value is Int64)
			{
				currentUof.valsAccessor.writer.Write((byte)TypeCode.Int64);
				currentUof.valsAccessor.writer.Write((Int64)value);
			}
			else if (value is string)
			{
				currentUof.valsAccessor.writer.Write((byte)TypeCode.String);
				currentUof.valsAccessor.writer.Write((string)value);
			}
            else if (value is ArrayList)
            {
                ArrayList vals = value as ArrayList;
                currentUof.valsAccessor.writer.Write((byte)TypeCode.ArrayList); //код типа
                currentUof.valsAccessor.writer.Write(vals.Count);
                foreach (object item in vals)
                    WriteValue(item);
            }
            else throw new ArgumentException();
			return pos;
		}

		private object ReadValue(long fileIndex)
		{
			currentUof.valsAccessor.reader.BaseStream.Seek(fileIndex, SeekOrigin.Begin);
			return ReadValue();
		}

		/// <summary>
		/// Mirrors WriteValue from the current stream position, so each nested item is read right
		/// after the previous one.
		/// </summary>
		private object ReadValue()
		{
            TypeCode typeCode = (TypeCode)currentUof.valsAccessor.reader.ReadByte();
			if (typeCode == TypeCode.Int32)
				return currentUof.valsAccessor.reader.ReadInt32();
			else if (typeCode == TypeCode.Int64)
				return currentUof.valsAccessor.reader.ReadInt64();
			else if (typeCode == TypeCode.String)
				return currentUof.valsAccessor.reader.ReadString();
            else if (typeCode == TypeCode.ArrayList)
            {
                int count = currentUof.valsAccessor.reader.ReadInt32();
                ArrayList list = new ArrayList(count);
                for (int i = 0; i < count; i++)
                    list.Add(ReadValue());
                return list;
            }
			else throw new ArgumentException();
		}

		/// <summary>
		/// Follows the same descent as AddInternal, returning the stored value when the lengths
		/// match exactly and null when no dif matches. Example: with root "car" and dif ('t', 2),
		/// the search for "cat" stops at position 2, takes the dif, and then matches fully in entry
		/// "cat".
		/// </summary>
		private object SearchTrie(string str)
		{
			TrieEntry entry;
			TrieEntry_Dif dif;
			long entryIndex = 0;
			long difIndex = 0;
			int position = 0;

			// Emptiness is judged here by the length of the entries file rather than by the count
			// header.
			if (entries.Count == 0)
				return null;

			do
            {
                entry = entries[entryIndex];
                int len = Math.Min(entry.str.Length, str.Length);
                for (; position < len; position++)
					if (entry.str[position] != str[position])
						break;
				char c;
                if (position == len)
                {
                    if (entry.str.Length == str.Length)
						return ReadValue(entry.tagIndex);
					if (entry.str.Length > str.Length)
						c = '\0';
					else
                        c = str[position];
                }
                else
					c = str[position];

                bool found = false;
                difIndex = entry.difIndex;
				while(difIndex != -1)
				{
					dif = difs[difIndex];
					if (dif.c == c && dif.position == position)
					{
						entryIndex = dif.entryIndex;
						found = true;
						break;
					}
					difIndex = dif.nextDifIndex;
				}
				if (!found)
					return null;
			} while (true);
		}

		/// <summary>
		/// Stored values are never null, since WriteValue throws on null, so null here means the
		/// key is absent.
		/// </summary>
		public bool Contains(string str)
		{
			return this[str] != null;
		}

		public DictionaryEntry[] FindAllStartsWith(string prefix)
		{
            if (currentUof != null && !currentUof.disposed)
                return FindAllStartsWith_Private(prefix);
            else
            {
                // Unlike the indexer getter, this one-call unit is opened with a writer.
                UnitOfWork uof = new UnitOfWork(this, true);
                try
                {
                    currentUof = uof;
                    return FindAllStartsWith_Private(prefix);
                }
                finally
                {
                    if (uof != null)
                        ((IDisposable)uof).Dispose();
                }
            }
		}

		/// <summary>
		/// Descends as in SearchTrie until the prefix is used up, then gathers the entry reached
		/// and its deeper branches. Example: prefix "ca" with root "car" and difs ('t', 2) to "cat"
		/// and ('b', 0) to "bus" stops at the root with position 2 and returns "car" and "cat". An
		/// empty prefix stops at the root with position 0 and returns every key.
		/// </summary>
		private DictionaryEntry[] FindAllStartsWith_Private(string prefix)
		{
			string str = prefix;
			TrieEntry entry;
			TrieEntry_Dif dif;
			long entryIndex = 0;
			long difIndex = -1;
			int position = 0;

			if (entries.Count == 0)
				return new DictionaryEntry[0];

			do
            {
                entry = entries[entryIndex];
                int len = Math.Min(entry.str.Length, str.Length);
                for (; position < len; position++)
					if (entry.str[position] != str[position])
						break;
				char c;
                if (position == len)
                {
                    // len equals the prefix length only when the whole prefix has matched this
                    // entry.
                    if (len == str.Length)
                    {
                        ArrayList tags = new ArrayList();
                        CollectTags(position, tags, entry);
                        return tags.ToArray(typeof(DictionaryEntry)) as DictionaryEntry[];
                    }
					if (entry.str.Length > str.Length)
						c = '\0';
					else
                        c = str[position];
                }
                else
					c = str[position];

                bool found = false;
                difIndex = entry.difIndex;
				while(difIndex != -1)
				{
					dif = difs[difIndex];
					if (dif.c == c && dif.position == position)
					{
						entryIndex = dif.entryIndex;
						found = true;
						break;
					}
					difIndex = dif.nextDifIndex;
				}
				if (!found)
					return new DictionaryEntry[0];
			} while (true);
		}

		/// <summary>
		/// Adds the entry, then recurses only into difs at cIndex or later. A branch at an earlier
		/// position differs from the entry before the prefix ends, so its keys do not start with
		/// the prefix.
		/// </summary>
		private void CollectTags(int cIndex, ArrayList tags, TrieEntry entry)
		{
			TrieEntry_Dif dif;
			long difIndex = entry.difIndex;

            tags.Add(new DictionaryEntry(entry.str, ReadValue(entry.tagIndex)));

			while(difIndex != -1)
			{
				dif = difs[difIndex];
                if (dif.position >= cIndex)
				    CollectTags(cIndex, tags, entries[dif.entryIndex]);
				difIndex = dif.nextDifIndex;
			}
		}

		/// <summary>
		/// With '\0' as the stop symbol, the stop rule only applies where a compared key holds '\0'
		/// at the point of difference.
		/// </summary>
		public DictionaryEntry[] FindAllPrefixesFor(string prefix)
		{
			return FindAllPrefixesFor(prefix, '\0');
		}

        public DictionaryEntry[] FindAllPrefixesFor(string prefix, char stopSymbol)
        {
            if (currentUof != null && !currentUof.disposed)
                return FindAllPrefixesFor_Private(prefix, stopSymbol);
            else
            {
                UnitOfWork uof = new UnitOfWork(this, true);
                try
                {
                    currentUof = uof;
                    return FindAllPrefixesFor_Private(prefix, stopSymbol);
                }
                finally
                {
                    if (uof != null)
                        ((IDisposable)uof).Dispose();
                }
            }
        }

        /// <summary>
        /// Collects stored keys that the walk finds to be prefixes of str. It also collects keys
        /// whose character at the first difference from str is stopSymbol, along with their
        /// branches beyond that point. Needs currentUof open, which the overload above arranges.
        /// Example: with "ab.x" as the root entry, str "abc" and stop symbol '.', the comparison
        /// stops at index 2 where the entry holds '.', so "ab.x" is returned.
        /// </summary>
        public DictionaryEntry[] FindAllPrefixesFor_Private(string str, char stopSymbol)
		{
			TrieEntry entry;
			TrieEntry_Dif dif;
			bool collect = false;
			long entryIndex = 0;
			long difIndex = -1;
			int position = 0;

			if (entries.Count == 0)
				return new DictionaryEntry[0];
            
            ArrayList tags = new ArrayList();
			
			do
            {
				entry = entries[entryIndex];
                int len = Math.Min(entry.str.Length, str.Length);
                for (; position < len; position++)
				{
					if (entry.str[position] != str[position])
					{
						// A mismatch on the stop symbol marks this entry, and its branches after
						// this position, for collection.
						if (entry.str[position] == stopSymbol)
							collect = true;
						break;
					}
				}
				char c;
                if (position == len)
                {
                    // The entry's whole key matched, so it is a prefix of str or equal to it.
                    if (len == entry.str.Length)
						tags.Add(new DictionaryEntry(entry.str, ReadValue(entry.tagIndex)));
					
					if (entry.str.Length > str.Length)
						c = '\0';
                    else if (position < str.Length)
                        c = str[position];
                    else
                        c = '\0';
                }
                else if (position < str.Length)
					if (collect)
					{
						tags.Add(new DictionaryEntry(entry.str, ReadValue(entry.tagIndex)));
						c = str[position];
					}
					else
						c = str[position];
                else
					c = '\0';

				difIndex = entry.difIndex;
                
                // The dif list is scanned to the end without breaking, because other difs besides
                // the branch to follow may also add results.
                entryIndex = -1;
                bool found = false;
				while(difIndex != -1)
				{
					dif = difs[difIndex];
                    // While collecting, branches made after the mismatch position share the
                    // entry's stop symbol there, so they are gathered together with their
                    // subtrees.
                    if (collect && dif.position > position)
					{
						entry = entries[dif.entryIndex];
						CollectTags(position, tags, entry);
					}
					if (dif.c == c && dif.position == position)
					{
						entryIndex = dif.entryIndex;
						found = true;
					}
                    else if (dif.c == '\0' && dif.position <= position)
                    {
                        entry = entries[dif.entryIndex];
						tags.Add(new DictionaryEntry(entry.str, ReadValue(entry.tagIndex)));
                    }
					difIndex = dif.nextDifIndex;
				}

				if (!found)
					return tags.ToArray(typeof(DictionaryEntry)) as DictionaryEntry[];
				// collect applies only to the entry where the stop symbol was met.
				collect = false;
			} while (true);
		}

        /// <summary>
        /// Opens all four files together in one mode and closes them together; disposed tells the
        /// trie that this unit can no longer be reused.
        /// </summary>
        class UnitOfWork : IDisposable
        {
            public FileAccessor entriesAccessor;
            public FileAccessor difsAccessor;
            public FileAccessor keysAccessor;
            public FileAccessor valsAccessor;
            public bool disposed = false;

            public UnitOfWork(FileBasedTrie trie, bool write)
            {
                entriesAccessor = new FileAccessor(trie.entries_fileName, write);
                difsAccessor = new FileAccessor(trie.difs_fileName, write);
                keysAccessor = new FileAccessor(trie.keys_fileName, write);
                valsAccessor = new FileAccessor(trie.vals_fileName, write);
            }

            public void Dispose()
            {
                entriesAccessor.Dispose();
                difsAccessor.Dispose();
                keysAccessor.Dispose();
                valsAccessor.Dispose();
                disposed = true;
            }
        }

        /// <summary>
        /// Opens the file read-write even for a unit without a writer, creating it if missing, but
        /// builds a writer only when write is true. Reader and writer share the one stream, which
        /// Dispose closes.
        /// </summary>
        class FileAccessor : IDisposable
        {
            private string file;
            private FileStream fs;

            public BinaryReader reader;
            public BinaryWriter writer;

            public FileAccessor(string file, bool write)
            {
                this.file = file;
                fs = new FileStream(file, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                reader = new BinaryReader(fs);
                if (write)
                    writer = new BinaryWriter(fs);
            }

            #region IDisposable Members

            public void Dispose()
            {
                fs.Close();
            }

            #endregion
        }

        /// <summary>
        /// On disk an entry is difIndex, strIndex and tagIndex as 32-bit ints, 12 bytes in all. str
        /// is filled from the keys file when the entry is read and is never written with the
        /// record.
        /// </summary>
        class TrieEntry
		{
			public string str;
			public long strIndex;
			public long tagIndex;
			public long difIndex;
		}

		/// <summary>
		/// c and position mark where a key first differs from the owning entry, with c set to '\0'
		/// when that key ends there. entryIndex is the branch's entry and nextDifIndex is the next
		/// sibling or -1. position is stored in one byte.
		/// </summary>
		class TrieEntry_Dif
		{
			public char c;
			public int position;
			public long entryIndex;
			public long nextDifIndex;
		}
		
        class TrieEntry_FileBasedArray
		{
			protected FileBasedTrie trie;

            public TrieEntry_FileBasedArray(FileBasedTrie trie)
			{
				this.trie = trie;
			}

			public long Count
			{
				get
				{
					// The record count is the file length divided by the fixed 12-byte record
					// size.
					return trie.currentUof.entriesAccessor.reader.BaseStream.Length / 12;
				}
			}

			protected BinaryReader reader
            {
				get
				{
					return trie.currentUof.entriesAccessor.reader;
				}
			}
			
			protected BinaryWriter writer
            {
				get
				{
					return trie.currentUof.entriesAccessor.writer;
				}
			}

			/// <summary>
			/// The next free slot is the byte offset at the end of the file. Nothing is written
			/// there until the indexer setter is called with it.
			/// </summary>
			public long Allocate()
			{
				return trie.currentUof.entriesAccessor.reader.BaseStream.Length;
			}

			public long WriteEntry(TrieEntry entry)
			{
				writer.BaseStream.Seek(0, SeekOrigin.End);
				return WriteEntry_Private(entry);
			}

			public TrieEntry this[long fileIndex]
            {
				get
				{
					reader.BaseStream.Seek(fileIndex, SeekOrigin.Begin);
					TrieEntry entry = new TrieEntry();
					// The field order on disk is difIndex, strIndex, tagIndex, matching
					// WriteEntry_Private.
					entry.difIndex = reader.ReadInt32();
					entry.strIndex = reader.ReadInt32();
					entry.tagIndex = reader.ReadInt32();
					entry.str = trie.ReadKey(entry.strIndex);
					return entry;
				}
				set
				{
					writer.BaseStream.Seek(fileIndex, SeekOrigin.Begin);
					WriteEntry_Private(value);
				}
			}

			/// <summary>
			/// Each offset is written as a 32-bit int, and the return value is the offset where the
			/// record starts.
			/// </summary>
			private long WriteEntry_Private(TrieEntry entry)
			{
				long pos = writer.BaseStream.Position;
				writer.Write((int)entry.difIndex);
				writer.Write((int)entry.strIndex);
				writer.Write((int)entry.tagIndex);
				return pos;
			}
		}

		class TrieEntry_Dif_FileBasedArray
		{
            private FileBasedTrie trie;

			public TrieEntry_Dif_FileBasedArray(FileBasedTrie trie)
			{
				this.trie = trie;
			}

			public long Count
			{
				get
				{
					return trie.currentUof.difsAccessor.reader.BaseStream.Length / 20;
				}
			}

			protected BinaryReader reader
            {
				get
				{
					return trie.currentUof.difsAccessor.reader;
				}
			}
			
			protected BinaryWriter writer
            {
				get
				{
					return trie.currentUof.difsAccessor.writer;
				}
			}

			public long Allocate()
			{
				return trie.currentUof.difsAccessor.reader.BaseStream.Length;
			}

			public long WriteDif(TrieEntry_Dif dif)
			{
				writer.BaseStream.Seek(0, SeekOrigin.End);
				return WriteDif_Private(dif);
			}

			public TrieEntry_Dif this[long fileIndex]
            {
				get
				{
					// The read order is char, entryIndex, nextDifIndex, then position as one byte,
					// matching WriteDif_Private.
					reader.BaseStream.Seek(fileIndex, SeekOrigin.Begin);
					TrieEntry_Dif dif = new TrieEntry_Dif();
					dif.c = reader.ReadChar();
					dif.entryIndex = reader.ReadInt32();
					dif.nextDifIndex = reader.ReadInt32();
					dif.position = reader.ReadByte();
					return dif;
				}
				set
				{
					writer.BaseStream.Seek(fileIndex, SeekOrigin.Begin);
					WriteDif_Private(value);
				}
			}

			private long WriteDif_Private(TrieEntry_Dif dif)
			{
				long pos = writer.BaseStream.Position;
				writer.Write(dif.c);
				writer.Write((int)dif.entryIndex);
				writer.Write((int)dif.nextDifIndex);
				writer.Write((byte)dif.position);
				return pos;
			}
		}

    }
}
