/*
 * Keeps a string-keyed map in four files side by side: 12-byte entry records, branch records in
 * ".1", length-prefixed keys in ".2", and typed values in ".3", whose first int is the key count.
 * Each entry stores a whole key and a linked list of branches. A branch says that a key first
 * differing from the entry's key at a given position with a given char, or ending there when the
 * char is '\0', lives at another entry. Add, the indexer and both Find methods start at the root
 * entry at offset 0 and follow these branches. All file access goes through currentUof, which
 * public members open for one call unless OpenRead or OpenReadWrite left one open.
 */
using System;
using System.IO;
using System.Collections;

namespace Alnotor.Warehouse
{
	public class FileBasedTrie
	{
		private string entries_fileName;
		private string difs_fileName;
		private string keys_fileName;
		private string vals_fileName;

		/// <summary>
		/// Opens one file for reading and writing, missing files being created, with a reader and,
		/// when write is true, a writer over the same stream; they share one position, so every
		/// member seeks before using it.
		/// </summary>
		private class FileAccessor : IDisposable
		{
			private string file;
			private FileStream fs;
			public BinaryReader reader;
			public BinaryWriter writer;

			public FileAccessor(string file, bool write)
			{
				this.file = file;
				this.fs = new FileStream(file, FileMode.OpenOrCreate, FileAccess.ReadWrite);
				reader = new BinaryReader(fs);
				if (write)
					writer = new BinaryWriter(fs);
			}
			public void Dispose()
			{
				fs.Close();
			}
		}

		/// <summary>
		/// In-memory form of an entry: difIndex is the byte offset of its first branch in the ".1"
		/// file or -1, strIndex the offset of its key in ".2", tagIndex the offset of its value in
		/// ".3", and str is filled when the entry is read.
		/// </summary>
		private class TrieEntry
		{
			public string str;

			public long strIndex;
			public long tagIndex;
			public long difIndex;

			public TrieEntry() { }
		}

		/// <summary>
		/// Branch record: position is where a key leaves the owning entry's key, c is the char that
		/// key has there ('\0' when it ends there), entryIndex is the byte offset of its entry, and
		/// nextDifIndex is the next branch of the same entry or -1.
		/// </summary>
		private class TrieEntry_Dif
		{
			public char c;
			public int position;
			public long entryIndex;
			public long nextDifIndex;

			public TrieEntry_Dif() { }
		}

		private class TrieEntry_FileBasedArray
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
					// WriteEntry_Private writes 12 bytes per entry. Callers only test this
					// against zero.
					return trie.currentUof.entriesAccessor.reader.BaseStream.Length / 12;
				}
			}

			protected BinaryReader reader
			{
				get { return trie.currentUof.entriesAccessor.reader; }
			}
			protected BinaryWriter writer
			{
				get { return trie.currentUof.entriesAccessor.writer; }
			}

			/// <summary>
			/// Entries are addressed by byte offset, so the next free one is the current file
			/// length, and the first entry written to an empty file sits at offset 0.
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
					TrieEntry result = new TrieEntry();
					result.difIndex = reader.ReadInt32();
					result.strIndex = reader.ReadInt32();
					result.tagIndex = reader.ReadInt32();
					result.str = trie.ReadKey(result.strIndex);
					return result;
				}
				set
				{
					writer.BaseStream.Seek(fileIndex, SeekOrigin.Begin);
					WriteEntry_Private(value);
				}
			}

			private long WriteEntry_Private(TrieEntry entry)
			{
				long start = writer.BaseStream.Position;
				// The long offsets are written as 32-bit ints, so every record is exactly 12 bytes
				// and the indexer setter can overwrite one in place.
				writer.Write((int)entry.difIndex);
				writer.Write((int)entry.strIndex);
				writer.Write((int)entry.tagIndex);
				return start;
			}
		}

		private class TrieEntry_Dif_FileBasedArray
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
				get { return trie.currentUof.difsAccessor.reader; }
			}
			protected BinaryWriter writer
			{
				get { return trie.currentUof.difsAccessor.writer; }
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
					reader.BaseStream.Seek(fileIndex, SeekOrigin.Begin);
					TrieEntry_Dif result = new TrieEntry_Dif();
					result.c = reader.ReadChar();
					result.entryIndex = reader.ReadInt32();
					result.nextDifIndex = reader.ReadInt32();
					result.position = reader.ReadByte();
					return result;
				}
				set
				{
					writer.BaseStream.Seek(fileIndex, SeekOrigin.Begin);
					WriteDif_Private(value);
				}
			}

			private long WriteDif_Private(TrieEntry_Dif dif)
			{
				long start = writer.BaseStream.Position;
				// Write(char) uses UTF-8 here, so a record takes 10 to 12 bytes, and records are
				// reached only through offsets stored in entries and other records.
				writer.Write(dif.c);
				writer.Write((int)dif.entryIndex);
				writer.Write((int)dif.nextDifIndex);
				// position is kept in one byte, so only values 0 to 255 are stored unchanged.
				writer.Write((byte)dif.position);
				return start;
			}
		}

		private TrieEntry_FileBasedArray entries;
		private TrieEntry_Dif_FileBasedArray difs;

		/// <summary>
		/// Bundles the four open files for one batch of work; disposed lets members see that
		/// currentUof can no longer be used.
		/// </summary>
		private class UnitOfWork : IDisposable
		{
			public FileAccessor entriesAccessor;
			public FileAccessor difsAccessor;
			public FileAccessor keysAccessor;
			public FileAccessor valsAccessor;
			public bool disposed;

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

		private UnitOfWork currentUof;

		public FileBasedTrie(string fileName, bool clear)
		{
			this.entries_fileName = fileName;
			// The other three files use the entry file's name with ".1", ".2" and ".3" appended,
			// in the same folder.
			this.difs_fileName = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileName(fileName) + ".1");
			this.keys_fileName = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileName(fileName) + ".2");
			this.vals_fileName = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileName(fileName) + ".3");
			// Clearing truncates all four files and writes a zero count at the start of the values
			// file, so stored values begin at byte 4.
			if (clear)
			{
				File.Create(entries_fileName).Close();
				File.Create(difs_fileName).Close();
				File.Create(keys_fileName).Close();
				File.Create(vals_fileName).Close();
				Stream stream = File.Create(vals_fileName);
				new BinaryWriter(stream).Write(0);
				stream.Close();
			}

			entries = new TrieEntry_FileBasedArray(this);
			difs = new TrieEntry_Dif_FileBasedArray(this);
		}

		public FileBasedTrie(string fileName)
			: this(fileName, false)
		{
		}

		/// <summary>
		/// Adds a new key and throws ArgumentException if it already exists; the indexer setter
		/// replaces the value instead.
		/// </summary>
		public void Add(string str, object tag)
		{
			if (currentUof != null && !currentUof.disposed)
			{
				AddInternal(str, tag, false);
				return;
			}
			using (UnitOfWork uow = new UnitOfWork(this, true))
			{
				currentUof = uow;
				AddInternal(str, tag, false);
			}
		}

		/// <summary>
		/// Reads the stored key count from the first int of the values file, opening a writable
		/// unit if none is open.
		/// </summary>
		public int Count
		{
			get
			{
				if (currentUof != null && !currentUof.disposed)
					return ReadCount();
				using (UnitOfWork uow = new UnitOfWork(this, true))
				{
					currentUof = uow;
					return ReadCount();
				}
			}
		}

		private int ReadCount()
		{
			currentUof.valsAccessor.reader.BaseStream.Seek(0, SeekOrigin.Begin);
			return currentUof.valsAccessor.reader.ReadInt32();
		}

		private void IncreaseCount()
		{
			int count = ReadCount();
			currentUof.valsAccessor.writer.BaseStream.Seek(0, SeekOrigin.Begin);
			currentUof.valsAccessor.writer.Write(count + 1);
		}

		/// <summary>
		/// Getting returns null for a missing key; WriteValue rejects null, so a stored key never
		/// yields null, which Contains relies on.
		/// </summary>
		public object this[string str]
		{
			get
			{
				if (currentUof != null && !currentUof.disposed)
					return SearchTrie(str);
				using (UnitOfWork uow = new UnitOfWork(this, false))
				{
					currentUof = uow;
					return SearchTrie(str);
				}
			}
			set
			{
				if (currentUof != null && !currentUof.disposed)
					AddInternal(str, value, true);
				else
				{
					using (UnitOfWork uow = new UnitOfWork(this, true))
					{
						currentUof = uow;
						AddInternal(str, value, true);
					}
				}
			}
		}

		/// <summary>
		/// Returns whatever unit is open, read-only or writable; disposing it closes the files for
		/// every member until another one is opened.
		/// </summary>
		public IDisposable OpenRead()
		{
			if (currentUof != null && !currentUof.disposed)
				return currentUof;

			currentUof = new UnitOfWork(this, false);
			return currentUof;
		}

		/// <summary>
		/// A read-only unit is closed and reopened writable, and the entry accessor's writer stands
		/// for the mode of all four files.
		/// </summary>
		public IDisposable OpenReadWrite()
		{
			if (currentUof != null && !currentUof.disposed)
			{
				if (currentUof.entriesAccessor.writer != null)
					return currentUof;

				currentUof.Dispose();
				currentUof = new UnitOfWork(this, true);
				return currentUof;
			}

			currentUof = new UnitOfWork(this, true);
			return currentUof;
		}

		private void AddInternal(string str, object tag, bool replace)
		{
			// A stored count of zero means the trie is empty, so the key becomes the first entry
			// written, at offset 0 when the entry file is empty.
			if (Count == 0)
			{
				TrieEntry rootEntry = new TrieEntry();
				IncreaseCount();
				rootEntry.strIndex = WriteKey(str);
				rootEntry.tagIndex = WriteValue(tag);
				rootEntry.difIndex = -1;
				entries.WriteEntry(rootEntry);
				return;
			}

			// strIndex marks how many leading chars are already known to match, since an entry
			// reached through a branch at position p shares its first p chars with the path that
			// led to it.
			long entryIndex = 0;
			long difIndex = 0;
			int strIndex = 0;
		start:
			TrieEntry currentEntry = entries[entryIndex];
			int i;
			int minCount = Math.Min(currentEntry.str.Length, str.Length);
			for (i = strIndex; i < minCount; i++)
				if (currentEntry.str[i] != str[i])
					break;

			char c;
			if (i == minCount)
			{
				if (currentEntry.str.Length == str.Length)
				{
					// An existing key throws for Add; for the indexer the new value is appended
					// and tagIndex is rewritten, leaving the old value bytes in the file unused.
					if (!replace)
						throw new ArgumentException();

					currentEntry.tagIndex = WriteValue(tag);
					entries[entryIndex] = currentEntry;
					return;
				}
				if (currentEntry.str.Length > str.Length)
				{
					// A new key that is a proper prefix of the entry branches on '\0' at its own
					// length. An existing '\0' link at that position is followed like any other.
					c = '\0';
				}
				else
					c = str[i];
			}
			else
				c = str[i];

			// Follow the branch with the same char at the same position; if there is one, the key
			// continues from that entry.
			difIndex = currentEntry.difIndex;
			while (difIndex != -1)
			{
				TrieEntry_Dif currentEntryDif = difs[difIndex];
				if (currentEntryDif.c == c && currentEntryDif.position == i)
				{
					strIndex = i;
					entryIndex = currentEntryDif.entryIndex;
					goto start;
				}
				difIndex = currentEntryDif.nextDifIndex;
			}

			// No branch fits, so a new entry is made. Example: with root "car", adding "cat" stops
			// at i = 2 with c = 't' and adds branch ('t', 2), and adding "ca" ends inside "car"
			// and adds branch ('\0', 2).
			long tagIndex = WriteValue(tag);
			difIndex = difs.Allocate();

			TrieEntry_Dif dif = new TrieEntry_Dif();
			dif.c = c;
			dif.position = i;
			// The new branch goes to the head of the entry's list, and the entry is rewritten in
			// place, which leaves the entry file length, and so the next Allocate, unchanged.
			dif.nextDifIndex = currentEntry.difIndex;
			currentEntry.difIndex = difIndex;
			entries[entryIndex] = currentEntry;

			entryIndex = entries.Allocate();
			dif.entryIndex = entryIndex;
			difs[difIndex] = dif;

			TrieEntry entry = new TrieEntry();
			entry.strIndex = WriteKey(str);
			entry.tagIndex = tagIndex;
			entry.difIndex = -1;
			entries[entryIndex] = entry;

			IncreaseCount();
		}

		/// <summary>
		/// Keys are appended with BinaryWriter's length prefix, and the returned offset is what
		/// ReadKey seeks to.
		/// </summary>
		private long WriteKey(string s)
		{
			currentUof.keysAccessor.writer.BaseStream.Seek(0, SeekOrigin.End);
			long start = currentUof.keysAccessor.writer.BaseStream.Position;
			currentUof.keysAccessor.writer.Write(s);
			return start;
		}

		private string ReadKey(long fileIndex)
		{
			currentUof.keysAccessor.reader.BaseStream.Seek(fileIndex, SeekOrigin.Begin);
			return currentUof.keysAccessor.reader.ReadString();
		}

		/// <summary>
		/// The numbers are the tag byte stored before each value in the ".3" file, so changing them
		/// makes existing files unreadable.
		/// </summary>
		private enum TypeCode
		{
			Int32 = 0,
			Int64 = 1,
			String = 2,
			ArrayList = 60
		}

		/// <summary>
		/// Writes a tag byte and the payload at the end of the values file and returns where it
		/// starts. An ArrayList writes its count and then each item the same way, so nested lists
		/// work, and any other type, null included, throws ArgumentException.
		/// </summary>
		private long WriteValue(object value)
		{
			currentUof.valsAccessor.writer.BaseStream.Seek(0, SeekOrigin.End);
			long start = currentUof.valsAccessor.writer.BaseStream.Position;
			if (value is int)
			{
				currentUof.valsAccessor.writer.Write((byte)TypeCode.Int32);
				currentUof.valsAccessor.writer.Write((int)value);
			}
			else if (value is long)
			{
				currentUof.valsAccessor.writer.Write((byte)TypeCode.Int64);
				currentUof.valsAccessor.writer.Write((long)value);
			}
			else if (value is string)
			{
				currentUof.valsAccessor.writer.Write((byte)TypeCode.String);
				currentUof.valsAccessor.writer.Write((string)value);
			}
			else if (value is ArrayList)
			{
				ArrayList arrayList = value as ArrayList;
				currentUof.valsAccessor.writer.Write((byte)TypeCode.ArrayList);
				currentUof.valsAccessor.writer.Write(arrayList.Count);
				foreach (object item in arrayList)
					WriteValue(item);
			}
			else
				throw new ArgumentException();

			return start;
		}

		private object ReadValue(long fileIndex)
		{
			currentUof.valsAccessor.reader.BaseStream.Seek(fileIndex, SeekOrigin.Begin);
			return ReadValue();
		}

		/// <summary>
		/// Reads from the current position, so list items come back one after another in the order
		/// WriteValue wrote them.
		/// </summary>
		private object ReadValue()
		{
			TypeCode type = (TypeCode)currentUof.valsAccessor.reader.ReadByte();
			if (type == TypeCode.Int32)
				return currentUof.valsAccessor.reader.ReadInt32();
			else if (type == TypeCode.Int64)
				return currentUof.valsAccessor.reader.ReadInt64();
			else if (type == TypeCode.String)
				return currentUof.valsAccessor.reader.ReadString();
			else if (type == TypeCode.ArrayList)
			{
				int count = currentUof.valsAccessor.reader.ReadInt32();
				ArrayList arrayList = new ArrayList(count);
				for (int i = 0; i < count; i++)
					arrayList.Add(ReadValue());
				return arrayList;
			}
			else
				throw new ArgumentException();
		}

		/// <summary>
		/// Follows the same branches as AddInternal and returns the value once a reached entry's
		/// key equals str, or null when no branch fits. Example: with root "car" and branch ('t',
		/// 2), searching "cat" mismatches at 2, follows the branch and matches "cat" from position
		/// 2.
		/// </summary>
		private object SearchTrie(string str)
		{
			long entryIndex = 0;
			long difIndex = 0;
			int strIndex = 0;

			if (entries.Count == 0)
				return null;

		start:
			TrieEntry currentEntry = entries[entryIndex];
			int i;
			int minCount = Math.Min(currentEntry.str.Length, str.Length);
			for (i = strIndex; i < minCount; i++)
				if (currentEntry.str[i] != str[i])
					break;

			char c;
			if (i == minCount)
			{
				if (currentEntry.str.Length == str.Length)
					return ReadValue(currentEntry.tagIndex);

				if (currentEntry.str.Length > str.Length)
					c = '\0';
				else
					c = str[i];
			}
			else
				c = str[i];

			difIndex = currentEntry.difIndex;
			while (difIndex != -1)
			{
				TrieEntry_Dif currentEntryDif = difs[difIndex];
				if (currentEntryDif.c == c && currentEntryDif.position == i)
				{
					strIndex = i;
					entryIndex = currentEntryDif.entryIndex;
					goto start;
				}
				difIndex = currentEntryDif.nextDifIndex;
			}
			return null;
		}

		public bool Contains(string str)
		{
			return this[str] != null;
		}

		public DictionaryEntry[] FindAllStartsWith(string prefix)
		{
			if (currentUof != null && !currentUof.disposed)
				return FindAllStartsWith_Private(prefix);

			using (UnitOfWork uow = new UnitOfWork(this, true))
			{
				currentUof = uow;
				return FindAllStartsWith_Private(prefix);
			}
		}

		private DictionaryEntry[] FindAllStartsWith_Private(string prefix)
		{
			string str = prefix;
			long entryIndex = 0;
			long difIndex = -1;
			int strIndex = 0;

			if (entries.Count == 0)
				return new DictionaryEntry[0];

		start:
			TrieEntry currentEntry = entries[entryIndex];

			int i;
			int minCount = Math.Min(currentEntry.str.Length, str.Length);
			for (i = strIndex; i < minCount; i++)
				if (currentEntry.str[i] != str[i])
					break;

			char c;
			if (i == minCount)
			{
				// The whole prefix matched within this entry's key, so the entry and every entry
				// branching from it at or after the prefix length start with the prefix; an empty
				// prefix collects every entry from the root.
				if (minCount == str.Length)
				{
					ArrayList tags = new ArrayList();
					CollectTags(i, tags, currentEntry);
					return tags.ToArray(typeof(DictionaryEntry)) as DictionaryEntry[];
				}
				if (currentEntry.str.Length > str.Length)
					c = '\0';
				else
					c = str[i];
			}
			else
				c = str[i];

			difIndex = currentEntry.difIndex;
			while (difIndex != -1)
			{
				TrieEntry_Dif currentEntryDif = difs[difIndex];
				if (currentEntryDif.c == c && currentEntryDif.position == i)
				{
					strIndex = i;
					entryIndex = currentEntryDif.entryIndex;
					goto start;
				}
				difIndex = currentEntryDif.nextDifIndex;
			}
			return new DictionaryEntry[0];
		}

		/// <summary>
		/// Adds entry and recurses into branches at position cIndex or later; branches before
		/// cIndex lead to keys that differ from the entry before the prefix ends. Recursion depth
		/// grows with the length of the branch chain.
		/// </summary>
		private void CollectTags(int cIndex, ArrayList tags, TrieEntry entry)
		{
			long difIndex = entry.difIndex;
			tags.Add(new DictionaryEntry(entry.str, ReadValue(entry.tagIndex)));
			while (difIndex != -1)
			{
				TrieEntry_Dif currentEntryDif = difs[difIndex];
				if (currentEntryDif.position >= cIndex)
					CollectTags(cIndex, tags, entries[currentEntryDif.entryIndex]);
				difIndex = currentEntryDif.nextDifIndex;
			}
		}

		public DictionaryEntry[] FindAllPrefixesFor(string prefix)
		{
			return FindAllPrefixesFor(prefix, '\0');
		}

		public DictionaryEntry[] FindAllPrefixesFor(string prefix, char stopSymbol)
		{
			if (currentUof != null && !currentUof.disposed)
				return FindAllPrefixesFor_Private(prefix, stopSymbol);

			using (UnitOfWork uow = new UnitOfWork(this, true))
			{
				currentUof = uow;
				return FindAllPrefixesFor_Private(prefix, stopSymbol);
			}
		}

		/// <summary>
		/// Gathers entries whose keys are prefixes of str along the branch path. It reads through
		/// currentUof, so a unit must already be open when it is called directly.
		/// </summary>
		public DictionaryEntry[] FindAllPrefixesFor_Private(string str, char stopSymbol)
		{
			bool foundStop = false;
			long entryIndex = 0;
			long difIndex = -1;
			int strIndex = 0;

			if (entries.Count == 0)
				return new DictionaryEntry[0];

			ArrayList resultList = new ArrayList();
		start:
			TrieEntry currentEntry = entries[entryIndex];

			int i;
			int minCount = Math.Min(currentEntry.str.Length, str.Length);
			for (i = strIndex; i < minCount; i++)
			{
				if (currentEntry.str[i] != str[i])
				{
					// If the entry's key has stopSymbol where it first differs from str, foundStop
					// makes this entry and the entries branching from it after that position part
					// of the result.
					if (currentEntry.str[i] == stopSymbol)
					{
						foundStop = true;
						break;
					}
					else
						break;
				}
			}

			char c;
			if (i == minCount)
			{
				// The entry's whole key matched, so it is a prefix of str. Example: keys "a", "ab"
				// and "abc" added in that order with str "abcd" are each visited and returned.
				if (minCount == currentEntry.str.Length)
				{
					resultList.Add(new DictionaryEntry(currentEntry.str, ReadValue(currentEntry.tagIndex)));
				}
				if (currentEntry.str.Length > str.Length)
					c = '\0';
				else if (i < str.Length)
					c = str[i];
				else
					c = '\0';
			}
			else
				if (i < str.Length)
				{
					if (foundStop)
					{
						resultList.Add(new DictionaryEntry(currentEntry.str, ReadValue(currentEntry.tagIndex)));
					}
					c = str[i];
				}
				else
					c = '\0';

			difIndex = currentEntry.difIndex;
			// -1 marks that no branch continues the walk; if several branches matched, the last
			// one in the list would win.
			entryIndex = -1;
			while (difIndex != -1)
			{
				TrieEntry_Dif currentEntryDif = difs[difIndex];

				// With foundStop, branches past i share the entry's chars through i, stop symbol
				// included, so their whole subtrees are added.
				if (foundStop && currentEntryDif.position > i)
				{
					currentEntry = entries[currentEntryDif.entryIndex];
					CollectTags(i, resultList, currentEntry);
				}

				if (currentEntryDif.c == c && currentEntryDif.position == i)
				{
					strIndex = i;
					entryIndex = currentEntryDif.entryIndex;
				}
				else if (currentEntryDif.c == '\0' && currentEntryDif.position <= i)
				{
					currentEntry = entries[currentEntryDif.entryIndex];
					resultList.Add(new DictionaryEntry(currentEntry.str, ReadValue(currentEntry.tagIndex)));
				}
				difIndex = currentEntryDif.nextDifIndex;
			}
			// foundStop is reset so the next entry is judged only on its own key.
			if (entryIndex != -1)
			{
				foundStop = false;
				goto start;
			}

			return resultList.ToArray(typeof(DictionaryEntry)) as DictionaryEntry[];
		}
	}
}
