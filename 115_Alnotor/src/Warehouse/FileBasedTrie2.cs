/*
 * Stores string keys with typed values as a ternary search tree kept in two streams. The entries
 * stream holds the tree nodes. The values stream starts with a version code and a 32-bit key
 * count, and values are appended after that header. Both streams are either files next to the
 * given path or memory streams, and after construction every node or value read or write goes
 * through the current UnitOfWork; lookups and inserts open a unit for one call when none is open,
 * or reuse the one a caller opened with OpenRead or OpenReadWrite. A new tree uses an uncompressed
 * node layout that allows inserts, and CompressTrieEntries rewrites it into a compact read-only
 * layout whose root offset sits in the first four bytes; in both layouts node offset 0 means the
 * root to the entries indexer and "no link" inside a node, and value offset 0 means "no value".
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    public class FileBasedTrie2 : IDisposable
    {
        string entries_fileName;
        /// <summary>
        /// Path of the values file, always the entries path with ".3" appended to the file name.
        /// </summary>
        string vals_fileName;
        /// <summary>
        /// Set only by the parameterless constructor (entries_inmemory is later replaced by
        /// CompressTrieEntries); while vals_inmemory is non-null, UnitOfWork opens these streams
        /// instead of the files.
        /// </summary>
        MemoryStream entries_inmemory;
        MemoryStream vals_inmemory;
        /// <summary>
        /// Unit of work whose accessors back every node and value access; members treat a null or
        /// disposed one as none being open.
        /// </summary>
        UnitOfWork currentUof;

        /// <summary>
        /// Opens or creates a file-backed trie. With clear set, the entries file and the companion
        /// ".1" and ".2" files are truncated to empty, and a fresh values file gets the header with
        /// a count of 0; the same fresh header is written when the entries file does not exist.
        /// Otherwise the values header must match VersionCode or FileLoadException is thrown, and
        /// the existing entries are read in the compact layout.
        /// </summary>
        public FileBasedTrie2(string fileName, bool clear)
        {
            entries_fileName = fileName;
            vals_fileName = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileName(fileName) + ".3");
            string tfn, bfn;
            if (clear)
            {
                File.Create(entries_fileName).Close();

                tfn = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileName(fileName) + ".1");
                bfn = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileName(fileName) + ".2");
                File.Create(tfn).Close();
                File.Create(bfn).Close();
            }

            if (!File.Exists(entries_fileName) || clear)
            {
                IsCompressedFormat = false;

                // Header: the version bytes, then a 32-bit key count starting at 0, which
                // ReadCount finds right after the version bytes.
                using (FileStream fsVALS = File.Create(vals_fileName))
                {
                    fsVALS.Write(VersionCode, 0, VersionCode.Length);
                    BinaryWriter bw = new BinaryWriter(fsVALS);
                    bw.Write((int)0);
                }
            }
            else
            {
                byte[] buf = new byte[VersionCode.Length];
                using (FileStream fsVALS = File.OpenRead(vals_fileName))
                    fsVALS.Read(buf, 0, buf.Length);

                for (int i = 0; i < buf.Length; i++)
                    if (buf[i] != VersionCode[i])
                    {
                        throw new FileLoadException(String.Format("Файл трае создан другой версией ZalvaVik (версия файла - {0}, версия программы - {1}).",
                            Encoding.ASCII.GetString(buf), Encoding.ASCII.GetString(VersionCode)),
                             entries_fileName);
                    }

                // An existing file is taken to be in the compact layout, so it can be searched but
                // not written: writing a node in that layout throws.
                IsCompressedFormat = true;
            }

            // The entries view has no stream of its own; it reads through currentUof, so it works
            // only while a unit of work is open.
            entries = new TrieEntry_FileBasedArray(this);
        }

        public FileBasedTrie2(string fileName)
            : this(fileName, false)
        {
        }
        /// <summary>
        /// Creates an empty trie held in two memory streams; it starts uncompressed, so keys can be
        /// added, and SaveTo can later write it to disk.
        /// </summary>
        public FileBasedTrie2()
        {
            string fn = "in-memory";
            entries_fileName = fn;
            vals_fileName = Path.Combine(Path.GetDirectoryName(fn), Path.GetFileName(fn) + ".3");

            entries_inmemory = new MemoryStream();
            vals_inmemory = new MemoryStream();

            MemoryStream fsVALS = vals_inmemory;
            fsVALS.Write(VersionCode, 0, VersionCode.Length);
            BinaryWriter bw = new BinaryWriter(fsVALS);
            bw.Write((int)0);

            IsCompressedFormat = false;
            entries = new TrieEntry_FileBasedArray(this);
        }

        /// <summary>
        /// Written at the start of the values stream and compared on open; its length is also the
        /// offset of the key count.
        /// </summary>
        private static byte[] VersionCode = Encoding.ASCII.GetBytes("TRIE2.2>");
        /// <summary>
        /// Type tag stored as one byte before each value; WriteValue and ReadValue must agree on
        /// these numbers.
        /// </summary>
        enum TypeCode
        {
            Int32 = 0,
            Int64 = 1,
            String = 2,
            ArrayList = 60,
            DualOffset = 61
        };


        bool _IsCompressedFormat = false;
        /// <summary>
        /// Chooses the node layout for the entries indexer: false for the fixed-field layout that
        /// allows inserts, true for the compact layout from CompressTrieEntries, in which writing a
        /// node throws.
        /// </summary>
        private bool IsCompressedFormat
        {
            get { return _IsCompressedFormat; }
            set { _IsCompressedFormat = value; }
        }

        /// <summary>
        /// Saves an in-memory trie. It compresses the node stream in memory, which expects
        /// currentUof to be non-null, and then copies both streams to fileName and to fileName plus
        /// ".3". It also creates empty ".1" and ".2" files. The file names then point to the saved
        /// files, but vals_inmemory stays set, so later units of work still use the memory streams.
        /// </summary>
        public void SaveTo(string fileName)
        {
            if (entries_inmemory == null)
                throw new InvalidOperationException("Непозволительная операция для не in-memory трае.");

            CompressTrieEntries(fileName);

            this.entries_fileName = fileName;
            this.vals_fileName = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileName(fileName) + ".3");

            // MemoryStream.WriteTo copies the whole buffer regardless of the current position.
            using (FileStream fs = File.Create(entries_fileName))
                this.entries_inmemory.WriteTo(fs);

            using (FileStream fs = File.Create(vals_fileName))
                this.vals_inmemory.WriteTo(fs);

            string tfn, bfn;
            tfn = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileName(fileName) + ".1");
            bfn = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileName(fileName) + ".2");
            File.Create(tfn).Close();
            File.Create(bfn).Close();
        }

        /// <summary>
        /// Inserts a new key; a key that already holds a value makes AddInternal throw
        /// ArgumentException. Without an open unit, a writable one is opened and disposed around
        /// this one call.
        /// </summary>
        public void Add(string str, object tag)
        {
            if (currentUof == null || currentUof.disposed)
                using (UnitOfWork uof = new UnitOfWork(this, true))
                {
                    currentUof = uof;
                    AddInternal(str, tag, false);
                }
            else
                AddInternal(str, tag, false);
        }

        /// <summary>
        /// Cached key count; -1 means it has not yet been read from the values header.
        /// </summary>
        int count = -1;
        public int Count
        {
            get
            {
                if (count != -1)
                    return count;

                if (currentUof == null || currentUof.disposed)
                {
                    using (UnitOfWork uof = new UnitOfWork(this, true))
                    {
                        currentUof = uof;
                        count = ReadCount();
                    }
                }
                else
                    count = ReadCount();

                return count;
            }
        }

        /// <summary>
        /// Reads the count that follows the version bytes in the values header; currentUof must be
        /// set.
        /// </summary>
        private int ReadCount()
        {
            currentUof.valsAccessor.reader.BaseStream.Seek(VersionCode.Length, SeekOrigin.Begin);
            return currentUof.valsAccessor.reader.ReadInt32();
        }
        /// <summary>
        /// Updates the cached count and writes it to the header.
        /// </summary>
        private void IncreaseCount()
        {
            // AddInternal reads Count before this runs, so the cache holds the stored count rather
            // than -1 when it is incremented.
            count++;
            currentUof.valsAccessor.writer.BaseStream.Seek(VersionCode.Length, SeekOrigin.Begin);
            currentUof.valsAccessor.writer.Write(count);
        }

        /// <summary>
        /// The getter returns the value of an exact key or null. The setter inserts the key, or
        /// overwrites the value of an existing key without changing the count.
        /// </summary>
        public object this[string str]
        {
            get
            {
                if (currentUof == null || currentUof.disposed)
                    using (UnitOfWork uof = new UnitOfWork(this, false))
                    {
                        currentUof = uof;
                        return SearchTrie(str);
                    }
                else
                    return SearchTrie(str);

            }
            set
            {
                if (currentUof == null || currentUof.disposed)
                    using (UnitOfWork uof = new UnitOfWork(this, true))
                    {
                        currentUof = uof;
                        AddInternal(str, value, true);
                    }
                else
                    AddInternal(str, value, true);
            }
        }

        /// <summary>
        /// Opens a read-only unit for a batch of calls, or returns the one already open; the caller
        /// disposes it, after which members open their own units again.
        /// </summary>
        public IDisposable OpenRead()
        {
            if (currentUof == null || currentUof.disposed)
            {
                currentUof = new UnitOfWork(this, false);
                return currentUof;
            }
            else
                return currentUof;
        }
        /// <summary>
        /// Like OpenRead but guarantees write access: an open read-only unit, which has no writer,
        /// is disposed and replaced by a writable one.
        /// </summary>
        public IDisposable OpenReadWrite()
        {
            if (currentUof == null || currentUof.disposed)
            {
                currentUof = new UnitOfWork(this, true);
                return currentUof;
            }
            else
                if (currentUof.entriesAccessor.writer == null)
                {
                    currentUof.Dispose();
                    currentUof = new UnitOfWork(this, true);
                    return currentUof;
                }
                else
                    return currentUof;
        }

        /// <summary>
        /// Inserts str by walking from the root: an equal character is consumed and the down link
        /// followed, a smaller one goes left, a larger one right. When a link is missing, one node
        /// is appended and the first loop breaks; the second loop chains the remaining characters
        /// as down links, and the last node gets the value offset. Example: with "ab" stored (root
        /// 'a', down 'b'), adding "ac" matches 'a' and moves to 'b'. There 'c' &gt; 'b' with no
        /// right link, so a new 'c' node becomes the right child of 'b' and takes the value.
        /// </summary>
        private void AddInternal(string str, object tag, bool replace)
        {
            TrieEntry te = new TrieEntry();
            long pos = 0;
            int ind = 0;

            // An empty trie gets a root holding the first character, appended to the empty stream
            // and so placed at offset 0; the walk then matches it.
            if (Count == 0)
            {
                te.c = str[0];
                pos = entries.WriteEntry(te);
            }
            else
                te = entries[0];

            long next;
            char ch;

            while (ind < str.Length)
            {
                ch = str[ind];

                if (ch == te.c)
                {
                    next = te.downIndex;
                    ind++;

                    if (ind == str.Length)
                    {
                        // The key's last character ends on an existing node. If that node already
                        // has a value, Add throws and the setter relinks the node to a new value;
                        // the old value bytes stay in the values stream because WriteValue always
                        // appends. Returning here skips IncreaseCount.
                        if (te.tagIndex != 0)
                        {
                            if (!replace)
                                throw new ArgumentException(String.Format("Ключ '{0}' уже находится в трае.", str));

                            te.tagIndex = WriteValue(tag);
                            entries[pos] = te;
                            return;
                        }

                        // The path exists but carries no value, as for "ab" when only "abc" was
                        // stored; both loops end and the value is attached to this node below,
                        // counting as a new key.
                        break;
                    }
                }
                else
                    if (ch < te.c)
                        next = te.leftIndex;
                    else
                        next = te.rightIndex;

                // Offset 0 is the root and never a child, so it marks a missing link.
                if (next > 0)
                {
                    te = entries[next];
                    pos = next;
                    continue;
                }

                #region write in x y or z

                // No link in the needed direction, so one node is appended. After a match, ind
                // already points at the next character, which becomes the down child. After a
                // mismatch, the new sibling holds the unmatched character itself. Either way,
                // ind++ consumes the character stored in the new node.
                TrieEntry nte = new TrieEntry();
                long npos = entries.Allocate();
                nte.c = str[ind];

                if (ch == te.c)
                    te.downIndex = npos;
                else
                    if (ch < te.c)
                        te.leftIndex = npos;
                    else
                        te.rightIndex = npos;

                // The parent is rewritten in place with the same character, so its size is
                // unchanged and the new node still lands at the stream end that Allocate returned.
                entries[pos] = te;
                entries[npos] = nte;

                te = nte;
                pos = npos;
                ind++;

                break;
                #endregion
            }

            // Each remaining character becomes the down child of the previous one, appended at the
            // stream end.
            for (; ind < str.Length; ind++)
            {
                TrieEntry nte = new TrieEntry();
                long npos = entries.Allocate();
                nte.c = str[ind];

                te.downIndex = npos;
                entries[pos] = te;
                entries[npos] = nte;

                pos = npos;
                te = nte;
            }

            // Only the node for the key's last character carries the value offset.
            te.tagIndex = WriteValue(tag);
            entries[pos] = te;

            IncreaseCount();
        }

        /// <summary>
        /// Rewrites the entries stream into the compact layout, reading the old nodes through
        /// currentUof's entries accessor, which must be open. For files, the result goes to a
        /// temporary file in fileName's folder, the open entries stream is closed, and the
        /// temporary file replaces fileName and is reopened writable. For memory, a new stream
        /// replaces entries_inmemory, and fileName is not used.
        /// </summary>
        public void CompressTrieEntries(string fileName)
        {
            bool inMemory = false;
            if (currentUof.entriesAccessor.reader.BaseStream is MemoryStream)
                inMemory = true;

            if (!inMemory)
            {
                string folder = Path.GetDirectoryName(fileName);
                string tempFileName = Path.Combine(folder, "product.trie.temp");
                using (FileStream br = new FileStream(tempFileName, FileMode.Create))
                using (BinaryReader br_in = new BinaryReader(br))
                using (BinaryWriter bw = new BinaryWriter(br))
                    _compressTrieEntries(br_in, bw);

                // The entries file has to be closed before it can be deleted and replaced by the
                // temporary file.
                currentUof.entriesAccessor.reader.BaseStream.Close();

                File.Delete(fileName);
                File.Move(tempFileName, fileName);

                // The new accessor is writable and belongs to currentUof, so disposing the unit
                // closes it.
                currentUof.entriesAccessor = new FileAccessor(fileName, true);
            }
            else
            {
                // Compact nodes go into a new stream while the old one is still read through
                // currentUof during the pass; entries_inmemory is swapped only afterwards.
                MemoryStream ms = new MemoryStream();
                BinaryReader br_in = new BinaryReader(ms);
                BinaryWriter bw = new BinaryWriter(ms);
                _compressTrieEntries(br_in, bw);
                entries_inmemory.Dispose();
                entries_inmemory = ms;
                currentUof.entriesAccessor = new FileAccessor(entries_inmemory, true);
            }

            // Set only after the pass, because the pass reads the old nodes through the indexer,
            // which picks the layout from this flag; from here on, node writes throw.
            IsCompressedFormat = true;
        }

        /// <summary>
        /// After a child is written, stores its new offset in the parent on top of the stack. The
        /// parent's colour has already moved past the child's slot, so 1 means the child was left,
        /// 2 right and 3 down. The entry is a class instance, so the change is still there when the
        /// parent itself is written.
        /// </summary>
        private void UpdateParentEntryOffset(System.Collections.Generic.List<TrieEntry> stackEntries, System.Collections.Generic.List<byte> stackColors, long newOffset)
        {
            if (stackEntries.Count == 0)
                return;

            TrieEntry te = stackEntries[stackEntries.Count - 1];
            switch (stackColors[stackColors.Count - 1])
            {
                case 1:
                    te.leftIndex = newOffset;
                    break;
                case 2:
                    te.rightIndex = newOffset;
                    break;
                case 3:
                    te.downIndex = newOffset;
                    break;
            }
        }

        /// <summary>
        /// Advances the top entry's colour to its next child slot and, if the link is non-zero,
        /// pushes that child with colour 0 so it is finished before its parent goes on.
        /// </summary>
        private void _processColorTrieEntry(System.Collections.Generic.List<TrieEntry> stackEntries, System.Collections.Generic.List<byte> stackColors, long index)
        {
            stackColors[stackColors.Count - 1] += 1;
            if (index != 0)
            {
                stackEntries.Add(entries[index]);
                stackColors.Add(0);
            }
        }

        /// <summary>
        /// Writes every node reachable from the root in post-order without recursion. Colour 0
        /// means the left child is next, 1 the right, and 2 the down child. Colour 3 means all
        /// children are written, so the node is written, popped and its offset patched into its
        /// parent. Children therefore always come before their parent, which keeps every link a
        /// positive backward distance; the root is written last.
        /// </summary>
        private void _compressTrieEntries(BinaryReader br, BinaryWriter bw)
        {
            TrieEntry te = null;
            System.Collections.Generic.List<TrieEntry> stackEntries = new System.Collections.Generic.List<TrieEntry>();
            System.Collections.Generic.List<byte> stackColors = new System.Collections.Generic.List<byte>();

            long currentLevelParentOffset = 0;
            // Reserves four bytes for the root offset, which is patched after the pass; this also
            // puts every node at offset 4 or more, so 0 still means no link.
            bw.Write((int)0);

            stackEntries.Add(entries[0]);
            stackColors.Add(0);
            while (stackEntries.Count != 0)
            {
                te = stackEntries[stackEntries.Count - 1];
                switch (stackColors[stackColors.Count - 1])
                {
                    case 0:
                        _processColorTrieEntry(stackEntries, stackColors, te.leftIndex);
                        break;
                    case 1:
                        _processColorTrieEntry(stackEntries, stackColors, te.rightIndex);
                        break;
                    case 2:
                        _processColorTrieEntry(stackEntries, stackColors, te.downIndex);
                        break;
                    case 3:
                        currentLevelParentOffset = WriteCompressedEntry(bw, te);
                        stackEntries.RemoveAt(stackEntries.Count - 1);
                        stackColors.RemoveAt(stackColors.Count - 1);
                        UpdateParentEntryOffset(stackEntries, stackColors, currentLevelParentOffset);
                        break;
                }
            }

            // Holds the offset of the last entry written, which is the root because it is popped
            // last.
            if (currentLevelParentOffset != 0)
            {
                bw.Seek(0, SeekOrigin.Begin);
                bw.Write((int)currentLevelParentOffset);
            }
        }

        /// <summary>
        /// Decodes one link of a compact node. Byte 0 means none, 255 means a 32-bit distance
        /// follows, and any other byte is the distance itself. The distance is subtracted from the
        /// node's start position; for example, a node at 400 with 255 and 390 links to offset 10.
        /// </summary>
        private long ReadCompressedTrieOffset(BinaryReader br, long position)
        {
            byte readedByte = br.ReadByte();
            long offset = 0;
            if (readedByte == 0)
                return 0;

            if (readedByte == 255)
                offset = br.ReadInt32();
            else
                offset = readedByte;

            offset = position - offset;
            return offset;
        }

        /// <summary>
        /// Encodes a link as its backward distance from the node start: 0 for none, one byte for
        /// distances up to 254, otherwise the byte 255 followed by a 32-bit distance. Example: a
        /// node at 100 with its left child at 60 gets the single byte 40. A distance of 0 cannot
        /// occur because children are written before their parent.
        /// </summary>
        private void WriteCompressedTrieOffset(BinaryWriter bw, long offset, long position)
        {
            if (offset == 0) // Nothing to write
            {
                bw.Write((byte)0);
            }
            else
            {
                long diff = position - offset;
                if (diff < 255)
                {
                    byte b = (byte)diff;
                    bw.Write(b);
                }
                else
                {
                    bw.Write((byte)TrieOffsetPrefix);
                    int integer = (int)diff;
                    bw.Write((int)integer);
                }
            }
        }

        const byte TrieOffsetPrefix = 255;
        /// <summary>
        /// Writes a compact node: its character, then three links encoded relative to the node's
        /// start, then the value offset as 32 bits. Returns the start so the parent can link to it.
        /// </summary>
        private long WriteCompressedEntry(BinaryWriter bw, TrieEntry entry)
        {
            long entryOffset = bw.BaseStream.Position;
            bw.Write(entry.c);
            WriteCompressedTrieOffset(bw, entry.leftIndex, entryOffset);
            WriteCompressedTrieOffset(bw, entry.rightIndex, entryOffset);
            WriteCompressedTrieOffset(bw, entry.downIndex, entryOffset);
            bw.Write((int)entry.tagIndex);
            return entryOffset;
        }

        /// <summary>
        /// Exact-key lookup from the root. An equal character is consumed and the down link
        /// followed; otherwise the walk goes left or right. When a link is 0, the search succeeds
        /// only if every character was consumed, and te is then the node of the last character. An
        /// empty key never enters the loop, so te stays blank and null is returned.
        /// </summary>
        private object SearchTrie(string str)
        {
            TrieEntry te = new TrieEntry();
            long nextLevelPointer = 0;

            if (Count == 0)
                return null;

            int ind = 0;
            while (ind < str.Length)
            {
                char ch = str[ind];
                te = entries[nextLevelPointer];

                if (ch == te.c)
                {
                    nextLevelPointer = te.downIndex;
                    ind++;
                }
                else
                    if (ch < te.c)
                        nextLevelPointer = te.leftIndex;
                    else
                        nextLevelPointer = te.rightIndex;

                if (nextLevelPointer == 0)
                {
                    if (ind == str.Length)
                        break;
                    else
                        return null;
                }
            }

            // A node that lies on a stored path but ends no key has value offset 0, so a prefix of
            // a longer key returns null.
            if (te.tagIndex == 0)
                return null;

            return ReadValue(te.tagIndex);
        }

        /// <summary>
        /// Appends value as a type byte plus payload and returns its start offset, which becomes a
        /// node's tagIndex; the offset lies past the header, so it is never 0. An ArrayList is
        /// written as its count followed by each item through a recursive call, so lists may nest.
        /// Any other type, null included, throws ArgumentException.
        /// </summary>
        private long WriteValue(object value)
        {
            currentUof.valsAccessor.writer.BaseStream.Seek(0, SeekOrigin.End);
            long pos = currentUof.valsAccessor.writer.BaseStream.Position;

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
                // BinaryWriter stores the string with a length prefix, which ReadString expects.
                currentUof.valsAccessor.writer.Write((string)value);
            }
            else if (value is ArrayList)
            {
                ArrayList list = value as ArrayList;
                currentUof.valsAccessor.writer.Write((byte)TypeCode.ArrayList);
                currentUof.valsAccessor.writer.Write(list.Count);
                foreach (object item in list)
                    WriteValue(item);
            }
            else if (value is DualOffset)
            {
                DualOffset doff = (DualOffset)value;
                currentUof.valsAccessor.writer.Write((byte)TypeCode.DualOffset);
                currentUof.valsAccessor.writer.Write(doff.First);
                currentUof.valsAccessor.writer.Write(doff.Second);
            }
            else
                throw new ArgumentException();

            return pos;
        }

        private object ReadValue(long fileIndex)
        {
            currentUof.valsAccessor.reader.BaseStream.Seek(fileIndex, SeekOrigin.Begin);
            return ReadValue();
        }
        /// <summary>
        /// Decodes from the current position, so list items are read back to back in the order
        /// WriteValue wrote them; an unknown type byte throws ArgumentException.
        /// </summary>
        private object ReadValue()
        {
            TypeCode code = (TypeCode)currentUof.valsAccessor.reader.ReadByte();
            if (code == TypeCode.Int32)
                return currentUof.valsAccessor.reader.ReadInt32();
            else if (code == TypeCode.Int64)
                return currentUof.valsAccessor.reader.ReadInt64();
            else if (code == TypeCode.String)
                return currentUof.valsAccessor.reader.ReadString();
            else if (code == TypeCode.ArrayList)
            {
                int count = currentUof.valsAccessor.reader.ReadInt32();
                ArrayList list = new ArrayList(count);
                for (int i = 0; i < count; i++)
                    list.Add(ReadValue());
                return list;
            }
            else if (code == TypeCode.DualOffset)
            {
                int offsetOntology = currentUof.valsAccessor.reader.ReadInt32();
                int offsetSpecifity = currentUof.valsAccessor.reader.ReadInt32();
                return new DualOffset(offsetOntology, offsetSpecifity);
            }
            else
                throw new ArgumentException();
        }

        /// <summary>
        /// WriteValue rejects null, so a stored key never yields null and a non-null value means
        /// the key exists.
        /// </summary>
        public bool Contains(string str)
        {
            object value = this[str];
            return value != null;
        }

        /// <summary>
        /// At most maxElements of the entries whose keys start with the prefix (all when it is not
        /// above 0); null as FindAllStartsWith gives.
        /// </summary>
        public System.Collections.DictionaryEntry[] FindAllStartsWith(string prefix, int maxElements)
        {
            System.Collections.DictionaryEntry[] all = FindAllStartsWith(prefix);
            // The kept entries are the first ones in collection order: the prefix's own entry,
            // then a pre-order walk, which is not sorted by key.
            if (all == null || maxElements <= 0 || all.Length <= maxElements)
                return all;
            var result = new System.Collections.DictionaryEntry[maxElements];
            System.Array.Copy(all, result, maxElements);
            return result;
        }

        /// <summary>
        /// Returns all keys that start with prefix, with their values; it returns null for an empty
        /// trie or an absent prefix. The unit it opens for the call has write access.
        /// </summary>
        public System.Collections.DictionaryEntry[] FindAllStartsWith(string prefix)
        {
            if (currentUof == null || currentUof.disposed)
                using (UnitOfWork uof = new UnitOfWork(this, true))
                {
                    currentUof = uof;
                    return FindAllStartsWith_Private(prefix);
                }
            else
                return FindAllStartsWith_Private(prefix);
        }
        /// <summary>
        /// Walks to the node of the prefix's last character as SearchTrie does, then reports that
        /// node's own value under the prefix and everything below its down link. An empty prefix
        /// skips the walk and leaves nextLevelPointer at 0, so the result is an empty array.
        /// </summary>
        private System.Collections.DictionaryEntry[] FindAllStartsWith_Private(string str)
        {
            TrieEntry te = new TrieEntry();
            long nextLevelPointer = 0;

            if (Count == 0)
                return null;

            int ind = 0;
            while (ind < str.Length)
            {
                char ch = str[ind];
                te = entries[nextLevelPointer];

                if (ch == te.c)
                {
                    nextLevelPointer = te.downIndex;
                    ind++;
                }
                else
                    if (ch < te.c)
                        nextLevelPointer = te.leftIndex;
                    else
                        nextLevelPointer = te.rightIndex;

                if (nextLevelPointer == 0)
                {
                    if (ind == str.Length)
                        break;
                    else
                        return null;
                }
            }

            ArrayList tags = new ArrayList();

            if (te.tagIndex != 0)
                tags.Add(new System.Collections.DictionaryEntry(str, ReadValue(te.tagIndex)));

            // nextLevelPointer is the down link of the last matched node; CollectTags also walks
            // that child's siblings under the same prefix.
            if (nextLevelPointer != 0)
                CollectTags(str, tags, entries[nextLevelPointer]);

            return tags.ToArray(typeof(System.Collections.DictionaryEntry)) as System.Collections.DictionaryEntry[];
        }

        /// <summary>
        /// Collects the tags similar to specified.
        /// </summary>
        /// <param name="prefix">The prefix.</param>
        /// <param name="tags">The collected tags.</param>
        /// <param name="entry">The entry.</param>
        private void CollectTags(string prefix, ArrayList tags, TrieEntry entry)
        {
            // Each node's key is the prefix plus its character; left and right siblings share the
            // prefix, while the down subtree extends it by this character.
            if (entry.tagIndex != 0)
                tags.Add(new System.Collections.DictionaryEntry(prefix + entry.c, ReadValue(entry.tagIndex)));

            if (entry.leftIndex != 0)
                CollectTags(prefix, tags, entries[entry.leftIndex]);

            if (entry.rightIndex != 0)
                CollectTags(prefix, tags, entries[entry.rightIndex]);

            if (entry.downIndex != 0)
                CollectTags(prefix + entry.c, tags, entries[entry.downIndex]);
        }

        public System.Collections.DictionaryEntry[] FindAllPrefixesFor(string prefix)
        {
            return FindAllPrefixesFor(prefix, '\0');
        }
        /// <summary>
        /// Looks for keys made of a leading part of str, followed by stopSymbol and any tail; the
        /// overload without a stop symbol uses '\0'.
        /// </summary>
        public System.Collections.DictionaryEntry[] FindAllPrefixesFor(string prefix, char stopSymbol)
        {
            if (currentUof == null || currentUof.disposed)
                using (UnitOfWork uof = new UnitOfWork(this, true))
                {
                    currentUof = uof;
                    return FindAllPrefixesFor_Private(prefix, stopSymbol);
                }
            else
                return FindAllPrefixesFor_Private(prefix, stopSymbol);
        }
        /// <summary>
        /// Walks str through the tree like SearchTrie. At each node passed on a left or right step
        /// whose character is stopSymbol, it collects that node's down subtree under the consumed
        /// part plus stopSymbol. Nodes matched by str's own characters add nothing. Example with
        /// stop '\0' and the key "ab\0x": searching "abc" matches 'a' and 'b', then meets the '\0'
        /// node while looking for 'c', and returns "ab\0x". An empty trie gives null.
        /// </summary>
        private System.Collections.DictionaryEntry[] FindAllPrefixesFor_Private(string str, char stopSymbol)
        {
            TrieEntry te = new TrieEntry();
            long nextLevelPointer = 0;

            if (Count == 0)
                return null;

            ArrayList tags = new ArrayList();

            int ind = 0;
            while (ind < str.Length)
            {
                char ch = str[ind];
                te = entries[nextLevelPointer];

                if (ch == te.c)
                {
                    ind++;
                    nextLevelPointer = te.downIndex;
                }
                else
                {
                    if (te.c == stopSymbol)
                    {
                        // The stop node's own value is reported under the consumed part, without
                        // the stop character.
                        if (te.tagIndex != 0)
                            tags.Add(new System.Collections.DictionaryEntry(str.Substring(0, ind), ReadValue(te.tagIndex)));

                        if (te.downIndex != 0)
                            CollectTags(str.Substring(0, ind) + stopSymbol, tags, entries[te.downIndex]);
                    }
                    
                    if (ch < te.c)
                        nextLevelPointer = te.leftIndex;
                    else
                        nextLevelPointer = te.rightIndex;
                }

                // Unlike SearchTrie, a missing link just ends the walk and keeps what was
                // collected.
                if (nextLevelPointer == 0)
                    break;
            }

            return tags.ToArray(typeof(System.Collections.DictionaryEntry)) as System.Collections.DictionaryEntry[];
        }

        /// <summary>
        /// Disposes the current unit if it is still open, which closes file streams while memory
        /// streams stay open.
        /// </summary>
        public void Dispose()
        {
            if (currentUof != null && !currentUof.disposed)
                currentUof.Dispose();
        }

        /// <summary>
        /// Holds the accessors for the entries and values streams for one batch of operations;
        /// disposed marks it finished, so the trie opens a new one.
        /// </summary>
        private class UnitOfWork : IDisposable
        {
            public FileAccessor entriesAccessor;
            public FileAccessor valsAccessor;

            public bool disposed;

            /// <summary>
            /// A file-backed trie opens both files read-write for every unit. write only decides
            /// whether writers are created, so read-only units have null writers, which
            /// OpenReadWrite checks.
            /// </summary>
            public UnitOfWork(FileBasedTrie2 trie, bool write)
            {
                if (trie.vals_inmemory == null)
                {
                    entriesAccessor = new FileAccessor(trie.entries_fileName, write);
                    valsAccessor = new FileAccessor(trie.vals_fileName, write);
                }
                else
                {
                    entriesAccessor = new FileAccessor(trie.entries_inmemory, write);
                    valsAccessor = new FileAccessor(trie.vals_inmemory, write);
                }
            }

            public void Dispose()
            {
                entriesAccessor.Dispose();
                valsAccessor.Dispose();
                disposed = true;
            }
        }
        /// <summary>
        /// Wraps one stream with a reader and an optional writer that share its position, so a seek
        /// through one moves the other.
        /// </summary>
        private class FileAccessor : IDisposable
        {
            string file;
            Stream fs;
            public BinaryReader reader;
            public BinaryWriter writer;

            /// <summary>
            /// The chained constructor runs first, so file ends up holding the path;
            /// FileMode.OpenOrCreate makes a missing file an empty one instead of failing.
            /// </summary>
            public FileAccessor(string file, bool write)
                : this(new FileStream(file, FileMode.OpenOrCreate, FileAccess.ReadWrite), write)
            {
                this.file = file;
            }

            public FileAccessor(Stream fs, bool write)
            {
                file = "in-memory";
                this.fs = fs;

                reader = new BinaryReader(fs);
                if (write) writer = new BinaryWriter(fs);
            }
            /// <summary>
            /// Memory streams are left open because they hold the trie's data and are reused by the
            /// next unit.
            /// </summary>
            public void Dispose()
            {
                if (!(fs is MemoryStream))
                    fs.Close();
            }
        }

        /// <summary>
        /// One tree node. leftIndex and rightIndex lead to siblings with smaller and larger
        /// characters at the same key position, downIndex leads to the next key position, and
        /// tagIndex leads to the value. A 0 in any of these means none.
        /// </summary>
        private class TrieEntry
        {
            public char c;
            public long leftIndex;
            public long rightIndex;
            public long downIndex;
            public long tagIndex;
        }

        FileBasedTrie2.TrieEntry_FileBasedArray entries;

        /// <summary>
        /// Random-access view of the nodes in the current unit's entries stream, addressed by byte
        /// offset; offset 0 always means the root, which the compact layout redirects through the
        /// stored root offset.
        /// </summary>
        private class TrieEntry_FileBasedArray
        {
            protected FileBasedTrie2 trie;

            public TrieEntry_FileBasedArray(FileBasedTrie2 trie)
            {
                this.trie = trie;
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
            /// Returns the stream end as the offset the next appended node will get; nothing is
            /// written, so a node must be written there before allocating again.
            /// </summary>
            public long Allocate()
            {
                return trie.currentUof.entriesAccessor.reader.BaseStream.Length;
            }

            /// <summary>
            /// Appends the node at the stream end and returns its offset.
            /// </summary>
            public long WriteEntry(TrieEntry entry)
            {
                writer.BaseStream.Seek(0, SeekOrigin.End);
                return WriteEntry_Private(entry);
            }


            /// <summary>
            /// Fixed-field layout: the character as BinaryWriter encodes it (UTF-8 by default),
            /// then four 32-bit fields for left, right, down and value, so an ASCII character gives
            /// a 17-byte node.
            /// </summary>
            private void ReadUncompressedTrie(FileBasedTrie2.TrieEntry entry)
            {
                entry.c = reader.ReadChar();
                entry.leftIndex = reader.ReadInt32();
                entry.rightIndex = reader.ReadInt32();
                entry.downIndex = reader.ReadInt32();
                entry.tagIndex = reader.ReadInt32();
            }

            /// <summary>
            /// Compact layout: links are decoded relative to the node's start, which is captured
            /// before the character is read.
            /// </summary>
            private void ReadCompressedTrie(TrieEntry entry)
            {
                long position = reader.BaseStream.Position;

                entry.c = reader.ReadChar();
                entry.leftIndex = trie.ReadCompressedTrieOffset(reader, position);
                entry.rightIndex = trie.ReadCompressedTrieOffset(reader, position);
                entry.downIndex = trie.ReadCompressedTrieOffset(reader, position);
                entry.tagIndex = reader.ReadInt32();
            }

            /// <summary>
            /// Root offset read from the first four bytes of a compact stream and cached after the
            /// first root read; -1 means not read yet.
            /// </summary>
            long _compressedTreePosition = -1;

            /// <summary>
            /// The getter seeks to fileIndex and decodes a node in the layout set by
            /// IsCompressedFormat. The setter overwrites the node at fileIndex and throws in the
            /// compact layout.
            /// </summary>
            public TrieEntry this[long fileIndex]
            {
                get
                {
                    reader.BaseStream.Seek(fileIndex, SeekOrigin.Begin);

                    TrieEntry entry = new TrieEntry();
                    if (trie.IsCompressedFormat)
                    {
                        // Offset 0 holds the root offset rather than a node, so callers can use 0
                        // for the root in both layouts.
                        if (fileIndex == 0)
                        {
                            if (_compressedTreePosition == -1)
                                _compressedTreePosition = reader.ReadInt32();

                            reader.BaseStream.Seek(_compressedTreePosition, SeekOrigin.Begin);
                        }
                        ReadCompressedTrie(entry);
                    }
                    else
                    {
                        ReadUncompressedTrie(entry);
                    }
                 
                    return entry;
                }
                set
                {
                    writer.BaseStream.Seek(fileIndex, SeekOrigin.Begin);
                    WriteEntry_Private(value);
                }
            }

            /// <summary>
            /// Links are cast to 32 bits, so offsets must fit in an int.
            /// </summary>
            private void WriteEntry_PrivateUncompressed(TrieEntry entry)
            {
                writer.Write(entry.c);
                writer.Write((int)entry.leftIndex);
                writer.Write((int)entry.rightIndex);
                writer.Write((int)entry.downIndex);
                writer.Write((int)entry.tagIndex);
            }

            /// <summary>
            /// Always throws, so a compact trie accepts no inserts or overwrites.
            /// </summary>
            private void WriteEntry_PrivateCompressed(TrieEntry entry)
            {
                throw new Exception("Динамическое добавление сжатого индекса запрещено.");
            }

            /// <summary>
            /// Returns the position where the node starts, which WriteEntry hands back as the new
            /// node's offset.
            /// </summary>
            private long WriteEntry_Private(TrieEntry entry)
            {
                long position = writer.BaseStream.Position;
                if (trie.IsCompressedFormat)
                    WriteEntry_PrivateCompressed(entry);
                else
                    WriteEntry_PrivateUncompressed(entry);

                return position;
            }
        }
    }
}
