/*
 * Stores string keys with typed values in a ternary search tree kept in two streams, either files
 * or memory streams: an entries stream of tree nodes and a values stream that begins with a
 * version code and an Int32 key count, followed by the serialized values. Every public operation
 * runs inside a unit of work held in currentUof. If none is active, the operation opens one for
 * its own duration, so nested helpers reach the streams through that shared field. Keys can be
 * added only in the uncompressed node layout. CompressTrieEntries rewrites the nodes into a
 * compact read-only layout with relative links, and SaveTo uses it to write an in-memory trie to
 * disk.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;


namespace Alnotor.Warehouse
{

    /// <summary>
    /// Keeps the nodes in the entries file and the values in a sibling file whose name adds ".3".
    /// Node position 0 addresses the root, and a link of 0 means no link.
    /// </summary>
    [ComVisible(false)]
    public class FileBasedTrie2 : IDisposable
    {
        /// <summary>
        /// Written at the start of the values stream of every new trie and compared byte by byte
        /// when an existing file is opened; its length is also the offset of the stored key count.
        /// </summary>
        static byte[] VersionCode = Encoding.ASCII.GetBytes("TRIE2.2>");

        string entries_fileName;
        string vals_fileName;

        MemoryStream entries_inmemory;
        MemoryStream vals_inmemory;

        TrieEntry_FileBasedArray entries;


        /// <summary>
        /// Cached key count; -1 means the count has not been read from the values stream yet.
        /// </summary>
        int count = -1;


        /// <summary>
        /// With clear set, creates or truncates the entries file and the empty ".1" and ".2"
        /// sibling files, then writes a fresh values header; otherwise an existing entries file is
        /// opened in the compressed format after its values file passes the version check.
        /// </summary>
        public FileBasedTrie2(string fileName, bool clear)
        { 
            entries_fileName = fileName;
            vals_fileName = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileName(fileName) + ".3");
            if(clear)
            {
                var f = File.Create(entries_fileName); f.Close();
                var f2 = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileName(fileName) + ".1");
                var f3 = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileName(fileName) + ".2");
                var f4 = File.Create(f2); f4.Close();
                var f5 = File.Create(f3); f5.Close();
            }
            // A missing entries file is handled like clear, except that the entries file itself is
            // not created here.
            if(!File.Exists(entries_fileName) || clear)
            {
                //create new trie
                IsCompressedFormat = false;
                using (var fvs = File.Create(vals_fileName))
                { 
                    //first version code
                    fvs.Write(VersionCode, 0, VersionCode.Length);

                    //then count
                    var br = new BinaryWriter(fvs);
                    // The zero count sits right after the version code, where ReadCount and
                    // IncreaseCount expect it.
                    br.Write(0); //count=0 yet
                }
            }
            else
            {
                //check version code
                var versionCode = new byte[VersionCode.Length];
                using (var fvs = File.OpenRead(vals_fileName))
                { 
                    //first version code
                    fvs.Read(versionCode, 0, versionCode.Length);
                }
                // Any differing byte rejects the file; the exception text shows both version codes
                // and the entries file name.
                for (int i = 0; i < versionCode.Length; i++)
				{
				    if(versionCode[i] != VersionCode[i])
                    {
                        throw new Exception(
                            string.Format(LR.Get("Файл трае создан другой версией ZalvaVik (версия файла - {0}, версия программы - {1}). {2}"), 
                                Encoding.ASCII.GetString(versionCode, 0, versionCode.Length),
                                Encoding.ASCII.GetString(VersionCode, 0, VersionCode.Length),
                                entries_fileName));
                    }
				}
                // Files opened this way are treated as already compressed, so lookups work but
                // adding a key throws in WriteEntry_PrivateCompressed.
                IsCompressedFormat = true;
            }
            // The node array keeps only a reference to the trie and resolves the streams through
            // currentUof on every access, so it needs no stream here.
            entries = new TrieEntry_FileBasedArray(this);
        }

        public FileBasedTrie2(string fileName)
            : this(fileName, false)
        { }


        /// <summary>
        /// Builds an in-memory trie on two MemoryStreams; the derived file names are not opened
        /// while vals_inmemory is set, because UnitOfWork prefers the memory streams.
        /// </summary>
        public FileBasedTrie2()
        {
            //IN-MEMORY trie
            string fileName = "in-memory";
            entries_fileName = fileName;
            vals_fileName = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileName(fileName) + ".3");
            entries_inmemory = new MemoryStream();
            vals_inmemory = new MemoryStream();

            // Same header layout as a file-based trie; the stream is left positioned at its end,
            // and every later read or write seeks first.
            var fvs = vals_inmemory;

            //first version code
            fvs.Write(VersionCode, 0, VersionCode.Length);

            //then count
            var br = new BinaryWriter(fvs);
            br.Write(0); //count=0 yet

            IsCompressedFormat = false;
            entries = new TrieEntry_FileBasedArray(this);
        }



        /// <summary>
        /// True once the node layout is compressed; it selects the read path in the node indexer
        /// and makes any node write throw.
        /// </summary>
        bool IsCompressedFormat{ get; set; }


        /// <summary>
        /// For an in-memory trie only: compresses the nodes first, then writes the entries stream
        /// to fileName and the values stream to fileName plus ".3", and creates empty ".1" and ".2"
        /// files. CompressTrieEntries reads through currentUof, so a unit of work must have been
        /// created before this call; a disposed one still works here because disposing leaves
        /// memory streams open.
        /// </summary>
        public void SaveTo(string fileName)
        {
            if(entries_inmemory == null)
                throw new InvalidOperationException("Непозволительная операция для не in-memory трае.");

            CompressTrieEntries(fileName);

            // After the names change, the trie still works on its memory streams, because
            // UnitOfWork checks vals_inmemory first.
            entries_fileName = fileName;
            vals_fileName = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileName(fileName) + ".3");

            using (var fs = File.Create(entries_fileName))
            {
                // MemoryStream.WriteTo copies the whole buffer regardless of the stream's current
                // position.
                entries_inmemory.WriteTo(fs);
            }

            using (var fvs = File.Create(vals_fileName))
            {
                vals_inmemory.WriteTo(fvs);
            }

            var f = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileName(fileName) + ".1");
            File.Create(f).Close();
            var f2 = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileName(fileName) + ".2");
            File.Create(f2).Close();
        }

        /// <summary>
        /// Adds a new key and throws ArgumentException if the key already has a value. Inside an
        /// active unit of work it reuses that unit, which must then have been opened for writing;
        /// otherwise it opens a write unit of work just for this call.
        /// </summary>
        public void Add(string str, object tag)
        {
            if (currentUof == null || currentUof.disposed)
            {
                // Assigning the field inside using makes the unit of work visible to AddInternal
                // and its helpers, and marks it disposed when the call ends.
                using (currentUof = new UnitOfWork(this, true))
                {
                    AddInternal(str, tag, false);
                }
            }
            else
            {
                AddInternal(str, tag, false);
            }
        }



        /// <summary>получить количество уникальных элементов в дереве</summary>
        public int Count
        {
            get {
                // The cache is filled on the first read and then kept in step by IncreaseCount, so
                // the stored count is read from the stream once per trie object.
                if (count != -1) return count; //return in-memry cached value

                //fetch
                if(currentUof == null || currentUof.disposed)
                {
                    using(currentUof = new UnitOfWork(this, true))
                    {
                        count = ReadCount();
                    }
                }
                else
                {
                    count = ReadCount();
                }

                return count;
            }
        }

        /// <summary>
        /// Reads the Int32 that follows the version code in the values stream.
        /// </summary>
        private int ReadCount()
        {
            currentUof.valsAccessor.reader.BaseStream.Seek(VersionCode.Length, SeekOrigin.Begin);
            return currentUof.valsAccessor.reader.ReadInt32();
        }


        /// <summary>
        /// Relies on count already holding the stored value; AddInternal reads Count before any
        /// change, which loads the cache.
        /// </summary>
        private void IncreaseCount()
        {
            //count increased here
            count++;

            //write to vals file
            currentUof.valsAccessor.writer.BaseStream.Seek(VersionCode.Length, SeekOrigin.Begin);
            currentUof.valsAccessor.writer.Write(count);
        }



        /// <summary>получить или задать значение ключа</summary>
        /// <param name="str">ключ</param>
        /// <returns>значение</returns>
        public object this[string str]
        {
            // Lookups open a read-only unit of work; a missing key, or a key whose node has no
            // value, gives null.
            get {
                if(currentUof == null || currentUof.disposed)
                {
                    using(currentUof = new UnitOfWork(this, false))
                    {
                        return SearchTrie(str);
                    }
                }
                else
                {
                    return SearchTrie(str);
                }
            }
            // Adds the key, or replaces its value when it already has one. A replacement appends
            // the new value to the values stream and repoints the node to it without changing the
            // count.
            set
            {
                if(currentUof == null || currentUof.disposed)
                {
                    using(currentUof = new UnitOfWork(this, true))
                    {
                        AddInternal(str, value, true);
                    }
                }
                else
                {
                    AddInternal(str, value, true);
                }
            }
        }


        /// <summary>
        /// Opens trie file for read-only access or for read-write access when transaction already created.
        /// </summary>
        public IDisposable OpenRead()
        {
            // An active unit of work is returned as it is, even one opened for writing. The caller
            // disposes the returned object, and after that each operation again opens its own unit
            // of work.
            if(currentUof != null && !currentUof.disposed)
            {
                //transaction already started, return it
                return currentUof;
            }
            else
            {
                //create transaction
                currentUof = new UnitOfWork(this, false);
                return currentUof;
            }
        }

        /// <summary>
        /// A write needs the writer that only a write-mode accessor has, so an active read-only
        /// unit of work is disposed and replaced by a write one.
        /// </summary>
        public IDisposable OpenReadWrite()
        {
            if(currentUof != null && !currentUof.disposed)
            {
                if(currentUof.entriesAccessor.writer == null)
                {
                    currentUof.Dispose();
                    currentUof = new UnitOfWork(this, true);
                    return currentUof;
                }
                else
                {
                    //transaction already started, return it
                    return currentUof;
                }
            }
            else
            {
                //create transaction
                currentUof = new UnitOfWork(this, true);

                return currentUof;
            }
        }

        /// <summary>
        /// Holds one accessor for the entries stream and one for the values stream, both opened in
        /// the same mode, over the files or over the trie's memory streams when vals_inmemory is
        /// set.
        /// </summary>
        class UnitOfWork : IDisposable
        {
            public FileAccessor entriesAccessor;
            public FileAccessor valsAccessor;

            /// <summary>
            /// Set by Dispose; callers test it to decide whether to open a new unit of work.
            /// </summary>
            public bool disposed = false;
            public UnitOfWork(FileBasedTrie2 trie, bool write)
            {
                if(trie.vals_inmemory == null)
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

        UnitOfWork currentUof = null;

        /// <summary>
        /// Wraps one stream with a reader and, in write mode, a writer. Both share the stream
        /// position, which is why every read and write in the trie seeks first.
        /// </summary>
        class FileAccessor : IDisposable
        {
            string file;
            Stream fs;

            public BinaryReader reader;
            public BinaryWriter writer;

            public FileAccessor(string file, bool write)
            {

                this.file = file;
                // An IOException while opening gets one retry after 500 ms; a failure of any type
                // on the retry is logged and rethrown.
                try
                {
                    CreateFileStream(write);
                }
                catch (IOException ex)
                {
                    Log.Write("FileAccessor1", ex);
                    //on slow devices IOException raised
                    System.Threading.Thread.Sleep(500); //wait small and try again
                    try
                    {
                        CreateFileStream(write);
                    }
                    catch (Exception ex2)
                    {
                        Log.Write("FileAccessor2", ex2);
                        throw;
                    }
                }
                reader = new BinaryReader(fs);
                if(write)
                    writer = new BinaryWriter(fs);
            }

            /// <summary>IN-MEMORY access only</summary>
            public FileAccessor(Stream fs, bool write)
            {
                this.file = "in-memory";
                this.fs = fs;

                reader = new BinaryReader(fs);
                if(write)
                    writer = new BinaryWriter(fs);
            }

            private void CreateFileStream(bool write)
            {
                // Write mode opens or creates the file for reading and writing; read mode requires
                // the file to exist.
                if (write)
                    fs = new FileStream(file, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                else
                    fs = new FileStream(file, FileMode.Open, FileAccess.Read);
            }


            public void Dispose()
            {
                // Memory streams are left open so an in-memory trie keeps its data across units of
                // work.
                if(!(fs is MemoryStream))
                    fs.Close();
            }
        }


        /// <summary>
        /// One tree node. left and right lead to nodes with a smaller or greater character at the
        /// same key position, and down leads to the next position after c matches. A link of 0
        /// means none, and a tagIndex of 0 means no value, since position 0 of the values stream
        /// holds the version code.
        /// </summary>
        class TrieEntry
        {
            public char c;

            public long leftIndex;
            public long rightIndex;
            public long downIndex;

            public long tagIndex;
        }


        /// <summary>
        /// Marks a compressed link whose delta follows as a full Int32; smaller deltas fit in the
        /// single byte itself.
        /// </summary>
        const byte TrieOffsetPrefix = 0xff;


        /// <summary>
        /// Reads and writes nodes at stream positions through the current unit of work's entries
        /// accessor, and chooses the layout from IsCompressedFormat.
        /// </summary>
        class TrieEntry_FileBasedArray 
        {
            protected FileBasedTrie2 trie;

            public TrieEntry_FileBasedArray(FileBasedTrie2 trie)
            {
                this.trie = trie;
            }



            protected BinaryReader reader
            {
                get {
                    return trie.currentUof.entriesAccessor.reader;
                }
            }

            protected BinaryWriter writer
            {
                get {
                    return trie.currentUof.entriesAccessor.writer;
                }
            }



            /// <summary>
            /// Returns the next free position without writing anything. The caller must write the
            /// node there before the next Allocate, or both calls return the same position.
            /// </summary>
            public long Allocate()
            {
                var length = trie.currentUof.entriesAccessor.reader.BaseStream.Length;
                return length;
            }


            /// <summary>
            /// Appends the node at the end of the stream and returns its start position.
            /// </summary>
            public long WriteEntry(TrieEntry entry)
            {
                //Allocate
                writer.BaseStream.Seek(0, SeekOrigin.End);
                return WriteEntry_Private(entry);
            }



            /// <summary>
            /// Root position read from the first Int32 of a compressed entries stream, cached after
            /// the first root access.
            /// </summary>
            long _compressedTreePosition = -1;


             /// <summary>
             /// Uncompressed layout: the character, written by BinaryWriter in UTF-8 and so taking
             /// one to three bytes, then four Int32 values for the three links and the value
             /// position.
             /// </summary>
             private void ReadUncompressedTrie(TrieEntry entry)
            {
                entry.c = reader.ReadChar();

                entry.leftIndex = reader.ReadInt32();
                entry.rightIndex = reader.ReadInt32();
                entry.downIndex = reader.ReadInt32();

                entry.tagIndex = reader.ReadInt32();
            }

            /// <summary>
            /// The links are decoded relative to the position where this node's character starts,
            /// the same position WriteCompressedEntry used when encoding them.
            /// </summary>
            private void ReadCompressedTrie(TrieEntry entry)
            {
                long beginPosition = reader.BaseStream.Position;

                entry.c = reader.ReadChar();

                entry.leftIndex = trie.ReadCompressedTrieOffset(reader, beginPosition);
                entry.rightIndex = trie.ReadCompressedTrieOffset(reader, beginPosition);
                entry.downIndex = trie.ReadCompressedTrieOffset(reader, beginPosition);

                entry.tagIndex = reader.ReadInt32();
            }


            /// <summary>
            /// Index 0 always means the root. In the compressed layout the first four bytes hold
            /// the root's real position, so the getter follows that pointer instead of reading a
            /// node at 0.
            /// </summary>
            public TrieEntry this[long fileIndex]
            {
                get {
                    reader.BaseStream.Seek(fileIndex, SeekOrigin.Begin);

                    var entry = new TrieEntry();
                    if(trie.IsCompressedFormat)
                    {
                        if(fileIndex == 0)
                        {
                            if(_compressedTreePosition == -1)
                            {
                                _compressedTreePosition = reader.ReadInt32();
                            }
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
                // Writes at the given position: either the end returned by Allocate, or an
                // existing node whose character, and therefore byte size, is unchanged, so its
                // neighbour is not overwritten.
                set {
                    writer.BaseStream.Seek(fileIndex, SeekOrigin.Begin);
                    WriteEntry_Private(value);
                }
            }


            /// <summary>
            /// Mirrors ReadUncompressedTrie field for field; changing the order in either one makes
            /// stored files unreadable.
            /// </summary>
            private void WriteEntry_PrivateUncompressed(TrieEntry entry)
            {
                writer.Write((char)entry.c);

                writer.Write((int)entry.leftIndex);
                writer.Write((int)entry.rightIndex);
                writer.Write((int)entry.downIndex);

                writer.Write((int)entry.tagIndex);
            }


            /// <summary>
            /// Compressed nodes hold relative links computed once during compression, so they have
            /// no write path, and any add after compression throws here.
            /// </summary>
            private void WriteEntry_PrivateCompressed(TrieEntry entry)
            {
                throw new Exception("Динамическое добавление сжатого индекса запрещено.");
            }

            /// <summary>
            /// Returns the position where the write started, which WriteEntry hands back as the new
            /// node's index.
            /// </summary>
            private long WriteEntry_Private(TrieEntry entry)
            {
                long position = writer.BaseStream.Position;

                if(trie.IsCompressedFormat)
                {
                    WriteEntry_PrivateCompressed(entry);
                }
                else
                {
                    WriteEntry_PrivateUncompressed(entry);
                }

                return position;
            }
        }



        /// <summary>
        /// Walks the tree like SearchTrie: a matching character consumes that character and follows
        /// down, a smaller one follows left and a larger one right. At the first null link it
        /// creates the missing node, then chains one down node per remaining character, and finally
        /// stores the value on the node of the last character. For example, with "ab" stored as a
        /// linked down to b, adding "ac" matches a, moves to b, finds c greater with no right link,
        /// adds c as b's right node and tags it.
        /// </summary>
        private void AddInternal(string str, object tag, bool replace)
        {
            var entry = new TrieEntry();
            long index = 0;
            int offset = 0;

            // An empty tree gets its root from the key's first character; for a new trie the
            // entries stream is empty, so WriteEntry returns position 0.
            if (Count == 0)
            {
                entry.c = str[0];
                index = entries.WriteEntry(entry);
            }
            else
            {
                // Otherwise the walk starts at the root, which index 0 always addresses.
                entry = entries[0];
            }

            while (offset < str.Length)
            {
                char c = str[offset];

                long nextIndex;

                if (c == entry.c)
                {
                    nextIndex = entry.downIndex;
                    offset++;
                    // The whole key is consumed on this node. An empty tag lets the code after the
                    // loops store the value here; an existing tag is replaced only when replace is
                    // set.
                    if (offset == str.Length)
                    {
                        //нашли совпадение по всему слову
                        if (entry.tagIndex == 0)
                        {
                            //тут нету значения, значит просто записываем его в эту запись
                            break;
                        }

                        //если тут уже записано значение и не указан флаг replace
                        if (!replace)
                            throw new ArgumentException(string.Format(LR.Get("Ключ '{0}' уже находится в трае."), str));

                        //иначе просто меняем значение
                        entry.tagIndex = WriteValue(tag);
                        // Rewriting the node is all a replace needs; the count stays the same
                        // because the key already existed.
                        entries[index] = entry;
                        return;
                    }
                }
                else if (c < entry.c)
                {
                    nextIndex = entry.leftIndex;
                }
                else
                {
                    nextIndex = entry.rightIndex;
                }

                // The root is never a child, so a link of 0 ends the walk.
                if (nextIndex > 0)
                {
                    //we go into the trie while non-null link is found for the chain
                    entry = entries[nextIndex];
                    index = nextIndex;
                }
                else
                {
                    //create missed entry
                    TrieEntry newEntry = new TrieEntry();
                    long newIndex = entries.Allocate();
                    // After a match, offset has already moved on, so the new down node takes the
                    // next character; after a left or right step it takes the same character c.
                    newEntry.c = str[offset];


                    //link in parent index
                    if (c == entry.c)
                    {
                        entry.downIndex = newIndex;
                    }
                    else if (c < entry.c)
                    {
                        entry.leftIndex = newIndex;
                    }
                    else
                    {
                        entry.rightIndex = newIndex;
                    }

                    //write updates
                    entries[index] = entry;

                    //write new entry
                    entries[newIndex] = newEntry;

                    //we will go deeper for each new char in word
                    entry = newEntry;
                    index = newIndex;
                    // offset moves past the character just stored, and from here the key can only
                    // continue through down links.
                    offset++;
                    break;
                }
            } //while

            //create rest entries
            while (offset < str.Length)
            {
                // Each remaining character becomes a new node hanging down from the previous one.
                // The parent's rewrite keeps the stream length, so the allocated position is still
                // the end when the child is written.
                TrieEntry newEntry = new TrieEntry();
                long newIndex = entries.Allocate();
                newEntry.c = str[offset];


                //link in parent index
                entry.downIndex = newIndex;

                //write updates
                entries[index] = entry;


                entries[newIndex] = newEntry;

                index = newIndex;
                entry = newEntry;
                offset++;
            }

            //write tag (value)
            entry.tagIndex = WriteValue(tag);
            // The node of the last character receives the value position and is rewritten in
            // place; IncreaseCount then updates both the cache and the stored count.
            entries[index] = entry;

            IncreaseCount();
        }


        /// <summary>
        /// Rewrites the nodes into the compressed layout through a post-order walk, replaces the
        /// entries stream with the result and switches the trie to the read-only compressed format.
        /// It reads through currentUof, so a unit of work must exist. The values stream is left as
        /// it is, so every tagIndex stays valid.
        /// </summary>
        public void CompressTrieEntries(string fileName)
        {
            bool inmemory = false;

            if(currentUof.entriesAccessor.reader.BaseStream is MemoryStream)
                inmemory = true;

            // For files, the result goes to a temporary file in fileName's folder, which then
            // replaces fileName, and the new entries accessor is opened for writing.
            if(!inmemory)
            {
                //Copy entries to temp trie
                string dir = Path.GetDirectoryName(fileName);
                var tempFile = Path.Combine(dir, "product.trie.temp");
                using (var fs = new FileStream(tempFile, FileMode.Create))
                {
                    using (var br = new BinaryReader(fs))
                    using (var bw = new BinaryWriter(fs))
                    {
                        _compressTrieEntries(br, bw);
                    }
                }


                //Replace file
                currentUof.entriesAccessor.reader.BaseStream.Close();
                File.Delete(fileName);
                File.Move(tempFile, fileName);
                currentUof.entriesAccessor = new FileAccessor(fileName, true);
            }
            else
            {
                // For memory, the result is built in a new MemoryStream that becomes both
                // entries_inmemory and the current accessor's stream.
                var msTemporary = new System.IO.MemoryStream();
                var bwMsTemporary = new BinaryReader(msTemporary);
                var brMsTemporary = new BinaryWriter(msTemporary);

                _compressTrieEntries(bwMsTemporary, brMsTemporary);

                entries_inmemory.Close();
                entries_inmemory = msTemporary;
                currentUof.entriesAccessor = new FileAccessor(entries_inmemory, true);
            }

            // Set only after the walk, because _compressTrieEntries reads the source nodes through
            // the uncompressed layout.
            IsCompressedFormat = true;
        }

        /// <summary>
        /// Stores a child's new position in the parent now on top of the stack. The parent's color
        /// was already advanced past the link that pushed the child, so 1 means left, 2 right and 3
        /// down; an empty stack means the root was just written.
        /// </summary>
        private void UpdateParentEntryOffset(List<TrieEntry> stackEntries, List<byte> stackColors, long newOffset)
        {
            if(stackEntries.Count == 0)
                return;

            switch(stackColors[stackColors.Count - 1])
            {
                case 1:
                    stackEntries[stackEntries.Count - 1].leftIndex = newOffset;
                    break;

                case 2:
                    stackEntries[stackEntries.Count - 1].rightIndex = newOffset;
                    break;

                case 3:
                    stackEntries[stackEntries.Count - 1].downIndex = newOffset;
                    break;

            }
        }

        /// <summary>
        /// Advances the top node to its next link and pushes that child with color 0 when the link
        /// is not null, so the color records which links have been handled.
        /// </summary>
        private void _processColorTrieEntry(List<TrieEntry> stackEntries, List<byte> stackColors, long index)
        {
            stackColors[stackColors.Count - 1] ++;
            if(index != 0)
            {
                stackEntries.Add(entries[index]);
                stackColors.Add(0);
            }
        }


        /// <summary>
        /// Iterative post-order walk: each node pushes its left, right and down children in turn
        /// and is written only when all of them are done, so every child lies before its parent and
        /// each link delta is positive. Each written node updates the in-memory copy of its parent,
        /// so the parent is encoded with the new positions. For a root 'a' with one down child 'b',
        /// 'b' takes 1 + 3 + 4 = 8 bytes at position 4, 'a' follows at 12, and its down link is
        /// stored as the single byte 8.
        /// </summary>
        private void _compressTrieEntries(BinaryReader br, BinaryWriter bw)
        {
            TrieEntry currentEntry = null;
            var entryStack = new List<TrieEntry>();
            var colorsStack = new List<byte>();

            long currentEntryIndex = 0;

            // The first four bytes are reserved for the root position, which also keeps every node
            // away from position 0, the null link.
            bw.Write(0); //reserve for first entry offset
            entryStack.Add(entries[0]);
            colorsStack.Add(0);


            while(entryStack.Count != 0)
            { 
                currentEntry = entryStack[entryStack.Count - 1];

                switch(colorsStack[colorsStack.Count -1])
                {
                    case 0: //left link
                        _processColorTrieEntry(entryStack, colorsStack, currentEntry.leftIndex);
                        break;

                    case 1: //right link
                        _processColorTrieEntry(entryStack, colorsStack, currentEntry.rightIndex);
                        break;

                    case 2: //down link
                        _processColorTrieEntry(entryStack, colorsStack, currentEntry.downIndex);
                        break;

                    case 3: //parent

                        //Write entry itself
                        currentEntryIndex = WriteCompressedEntry(bw, currentEntry);

                        entryStack.RemoveAt(entryStack.Count - 1);
                        colorsStack.RemoveAt(colorsStack.Count - 1);

                        //Write offset in parent entry
                        UpdateParentEntryOffset(entryStack, colorsStack, currentEntryIndex);
                        break;
                }
            }


            // The root is written last, so its position is the last one returned; it goes into the
            // reserved first Int32.
            if(currentEntryIndex != 0)
            {
                bw.Seek(0, SeekOrigin.Begin);
                bw.Write((int)currentEntryIndex);
            }
        }



        /// <summary>if 1 byte contains 255, then following 4 int is offset, else 1 byte contains offset</summary>
        private long ReadCompressedTrieOffset(BinaryReader br, long position)
        {
            //read and recalculate offset
            byte b1 = br.ReadByte();
            long offset = 0;
            // A zero byte is the null link. Otherwise the stored value is the distance back from
            // this node's start, so a node at 300 with byte 20 links to the node at 280.
            if(b1 == 0)
            {
                //its null pointer
                return 0;
            }
            else
            {
                if(b1 == TrieOffsetPrefix)
                {
                    //read int32
                    offset = br.ReadInt32();
                }
                else
                {
                    offset = b1;
                }
                //recalc
                offset = position - offset;
            }
            return offset;
        }

        /// <summary>if 1 byte contains 255, then following 4 int is offset, else 1 byte contains offset</summary>
        private void WriteCompressedTrieOffset(BinaryWriter bw, long offset, long position)
        {
            // Deltas below 255 take one byte; 255 and more take the marker plus an Int32, five
            // bytes in all, so a node at 1000 linking to 100 writes 0xFF and then 900. A delta of
            // 0 cannot occur because children are written first, so the zero byte stays free for
            // null.
            if(offset == 0)
            {
                bw.Write((byte)0);
            }
            else
            { 
                long offset2 = position - offset;
                if (offset2 < TrieOffsetPrefix)
                {
                    byte b1 = (byte)offset2;
                    bw.Write(b1);
                }
                else
                {
                    bw.Write(TrieOffsetPrefix); //extended int offset
                    int i = (int)offset2;
                    bw.Write(i);
                }
            }
        }

        /// <summary>
        /// Writes the character, the three links relative to this node's start, and the value
        /// position as a plain Int32, because that position indexes the separate values stream.
        /// </summary>
        private long WriteCompressedEntry(BinaryWriter bw, TrieEntry entry)
        {
            long position = bw.BaseStream.Position;

            bw.Write(entry.c);

            WriteCompressedTrieOffset(bw, entry.leftIndex, position);
            WriteCompressedTrieOffset(bw, entry.rightIndex, position);
            WriteCompressedTrieOffset(bw, entry.downIndex, position);

            bw.Write((int)entry.tagIndex);

            return position;
        }


        /// <summary>
        /// Makes the same comparisons as AddInternal without creating nodes. Returns null when a
        /// null link appears before the key is consumed; otherwise returns the value of the node
        /// that matched the last character, or null when that node has none.
        /// </summary>
        private object SearchTrie(string str)
        {
            var e = new TrieEntry();
            long index = 0;
            int offset = 0;

            // An empty trie has no root at position 0 to read.
            if(Count == 0)
            {
                return null;
            }
            else
            {
                // If the key ends while the down link is still set, the loop ends on its own, and
                // e is still the node matched last.
                while (offset < str.Length)
                {
                    char c = str[offset];

                    e = entries[index];

                    if(c == e.c)
                    {
                        index = e.downIndex;
                        offset ++;
                    }
                    else if(c < e.c)
                    {
                        index = e.leftIndex;
                    }
                    else
                    {
                        index = e.rightIndex;
                    }

                    if(index == 0)
                    {
                        if(offset == str.Length)
                            break; //that is all the whole word was verified
                        else
                            //so there is no such word
                            return null;
                    }
                }


                if(e.tagIndex == 0)
                {
                    return null;
                }
                else
                {
                    return ReadValue(e.tagIndex);
                }
            }
        }


        /// <summary>
        /// Appends a type byte and the payload at the end of the values stream and returns the
        /// start position, which becomes a node's tagIndex. An ArrayList writes its count and then
        /// each item recursively; the items land right after it because each call seeks to the end
        /// again. Any other type, null included, throws ArgumentException.
        /// </summary>
        private long WriteValue(object value)
        {
            currentUof.valsAccessor.writer.BaseStream.Seek(0, SeekOrigin.End);

            long position = currentUof.valsAccessor.writer.BaseStream.Position;


            if(value is int)
            {
                //4
                currentUof.valsAccessor.writer.Write((byte)TypeCode.Int32);
                currentUof.valsAccessor.writer.Write((Int32)value);
            }
            else if(value is Int64)
            {
                //8
                currentUof.valsAccessor.writer.Write((byte)TypeCode.Int64);
                currentUof.valsAccessor.writer.Write((Int64)value);
            }
            else if(value is string)
            {
                currentUof.valsAccessor.writer.Write((byte)TypeCode.String);
                currentUof.valsAccessor.writer.Write((string)value);
            }
            else if(value is ArrayList)
            {
                var arr = value as ArrayList;
                currentUof.valsAccessor.writer.Write((byte)TypeCode.ArrayList);
                currentUof.valsAccessor.writer.Write(arr.Count);
                foreach(var item in arr)
                {
                    WriteValue(item);
                }
            }
            else if(value is DualOffset)
            {
                DualOffset arr = (DualOffset)value;
                currentUof.valsAccessor.writer.Write((byte)TypeCode.DualOffset);
                currentUof.valsAccessor.writer.Write(arr.First);
                currentUof.valsAccessor.writer.Write(arr.Second);
            }
            else
            {
                throw new ArgumentException();
            }


            return position;
        }

        /// <summary>
        /// Type bytes stored in the values stream; changing a number makes existing values
        /// unreadable.
        /// </summary>
        enum TypeCode
        {
            Int32 = 0,
            Int64 = 1,
            String = 2,
            ArrayList = 60,
            DualOffset = 61
        }


        /// <summary>
        /// Seeks to a stored value. The parameterless overload reads from the current position,
        /// which lets ArrayList items be read one after another.
        /// </summary>
        private object ReadValue(long fileIndex)
        {
            currentUof.valsAccessor.reader.BaseStream.Seek(fileIndex, SeekOrigin.Begin);
            return ReadValue();
        }

        private object ReadValue()
        {
            TypeCode t = (TypeCode)currentUof.valsAccessor.reader.ReadByte();

            if(t == TypeCode.Int32)
            {
                return currentUof.valsAccessor.reader.ReadInt32();
            }
            else if(t == TypeCode.Int64)
            {
                return currentUof.valsAccessor.reader.ReadInt64();
            }
            else if(t == TypeCode.String)
            {
                // Strings use BinaryWriter's length-prefixed UTF-8 form, so ReadString consumes
                // exactly what Write(string) produced.
                return currentUof.valsAccessor.reader.ReadString();
            }
            else if(t == TypeCode.ArrayList)
            {
                var count = currentUof.valsAccessor.reader.ReadInt32();

                var ret = new ArrayList(count);
                for(int i = 0; i < count; i++)
                {
                    ret.Add(ReadValue());
                }
                return ret;
            }
            else if(t == TypeCode.DualOffset)
            {
                var first = currentUof.valsAccessor.reader.ReadInt32();
                var second = currentUof.valsAccessor.reader.ReadInt32();

                return new DualOffset(first, second);
            }
            else
            {
                throw new ArgumentException();
            }
        }


        /// <summary>
        /// A stored value is never null because WriteValue rejects null, so null from the indexer
        /// means the key is absent or its node has no value.
        /// </summary>
        public bool Contains(string str)
        {
            return this[str] != null;
        }

        /// <summary>At most limit of the entries FindAllStartsWith(prefix) gives, in its order.</summary>
        public DictionaryEntry[] FindAllStartsWith(string prefix, int limit)
        {
            // Truncates the full result instead of stopping the walk early, so the cost is that of
            // the unlimited search; the null result of an empty trie is passed through.
            DictionaryEntry[] all = FindAllStartsWith(prefix);
            if (all == null || all.Length <= limit)
                return all;
            DictionaryEntry[] result = new DictionaryEntry[limit];
            Array.Copy(all, result, limit);
            return result;
        }

        /// <summary>
        /// Returns each stored key that begins with prefix, with its value, and opens a write-mode
        /// unit of work when none is active. An empty trie or an unknown prefix gives null.
        /// </summary>
        public DictionaryEntry[] FindAllStartsWith(string prefix)
        {
            if(currentUof == null || currentUof.disposed)
            {
                using(currentUof = new UnitOfWork(this, true))
                {
                    return FindAllStartsWith_Private(prefix);
                }
            }
            else
            {
                return FindAllStartsWith_Private(prefix);
            }
        }

        /// <summary>
        /// Finds the node of the prefix's last character, then lists that node's own value under
        /// the prefix itself, followed by everything below its down link. An empty prefix skips the
        /// walk, leaving e without a tag and index at 0, so the result is an empty array.
        /// </summary>
        private DictionaryEntry[] FindAllStartsWith_Private(string str)
        {
            var e = new TrieEntry();
            long index = 0;
            int offset = 0;

            if(Count == 0)
            {
                return null;
            }
            else
            {
                while (offset < str.Length)
                {
                    char c = str[offset];

                    e = entries[index];

                    if(c == e.c)
                    {
                        index = e.downIndex;
                        offset ++;
                    }
                    else if(c < e.c)
                    {
                        index = e.leftIndex;
                    }
                    else
                    {
                        index = e.rightIndex;
                    }

                    // A prefix whose last character matches a node with no down link ends the
                    // walk here, and its own entry is still returned below.
                    if(index == 0)
                    {
                        if(offset == str.Length)
                        {
                            break;
                        }
                        //so there is no such word in the TRIE structure
                        return null;
                    }
                }


                //else - word was found

                ArrayList lst = new ArrayList();

                if(e.tagIndex != 0)
                {
                    lst.Add(new DictionaryEntry(str, ReadValue(e.tagIndex)));
                }

                // index holds the down link of the last matched node, the first node of all longer
                // keys.
                if(index != 0)
                {
                    CollectTags(str, lst, entries[index]);
                }

                return lst.ToArray(typeof(DictionaryEntry)) as DictionaryEntry[];
            }
        }

        /// <summary>
        /// Depth-first collection of each tagged node under prefix. A node's key is prefix plus its
        /// own character; left and right siblings share prefix, and only the down branch extends
        /// it. The order is node, left, right, down, so the result is not sorted.
        /// </summary>
        private void CollectTags(string prefix, ArrayList tags, TrieEntry entry)
        {
            if(entry.tagIndex != 0)
            {
                tags.Add(new DictionaryEntry(prefix + entry.c, ReadValue(entry.tagIndex)));
            }

            if(entry.leftIndex != 0)
            {
                CollectTags(prefix, tags, entries[entry.leftIndex]);
            }

            if(entry.rightIndex != 0)
            {
                CollectTags(prefix, tags, entries[entry.rightIndex]);
            }

            if(entry.downIndex != 0)
            {
                CollectTags(prefix + entry.c, tags, entries[entry.downIndex]);
            }
        }

        /// <summary>
        /// Uses '\0' as the stop symbol.
        /// </summary>
        public DictionaryEntry[] FindAllPrefixesFor(string prefix)
        {
            return FindAllPrefixesFor(prefix, '\0');
        }

        /// <summary>
        /// Opens a write-mode unit of work when none is active, like FindAllStartsWith.
        /// </summary>
        public DictionaryEntry[] FindAllPrefixesFor(string prefix, char stopSymbol)
        {
            if(currentUof == null || currentUof.disposed)
            {
                using(currentUof = new UnitOfWork(this, true))
                {
                    return FindAllPrefixesFor_Private(prefix, stopSymbol);
                }
            }
            else
            {
                return FindAllPrefixesFor_Private(prefix, stopSymbol);
            }
        }

        /// <summary>
        /// Walks str, and at each node on the search path that does not match the current character
        /// but holds stopSymbol, collects that node's value under the part of str matched so far,
        /// plus every key below it with that part and stopSymbol as prefix. This finds keys of the
        /// form P + stopSymbol + rest where P is a prefix of str; only nodes the search path passes
        /// through are checked.
        /// </summary>
        private DictionaryEntry[] FindAllPrefixesFor_Private(string str, char stopSymbol)
        {
            var e = new TrieEntry();
            long index = 0;
            int offset = 0;

            if(Count == 0)
            {
                return null;
            }
            else
            {
                ArrayList lst = new ArrayList();

                while (offset < str.Length)
                {
                    char c = str[offset];
                    e = entries[index];

                    if(c == e.c)
                    {
                        offset++;
                        index = e.downIndex;
                    }
                    else
                    {
                        // With the key "ab\0x" stored and str "abc", offset is 2 after a and b
                        // match; the '\0' node below b mismatches 'c', has no tag of its own, and
                        // CollectTags lists "ab\0x". A stored key "ab\0" would be reported as
                        // "ab".
                        if(e.c == stopSymbol)
                        { 
                            if(e.tagIndex != 0)
                            {
                                lst.Add(new DictionaryEntry(str.Substring(0, offset), ReadValue(e.tagIndex)));
                            }
                            if(e.downIndex != 0)
                            {
                                CollectTags(str.Substring(0, offset) + stopSymbol, lst, entries[e.downIndex]);
                            }
                        }
                        if(c < e.c)
                        {
                            index = e.leftIndex;
                        }
                        else
                        {
                            index = e.rightIndex;
                        }
                    }

                    // The walk ends at the first null link or when str is consumed, whichever
                    // comes first.
                    if(index == 0)
                    {
                        break;
                    }
                }


                return lst.ToArray(typeof(DictionaryEntry)) as DictionaryEntry[];
            }
        }


        /// <summary>
        /// Closes the active unit of work, if any; the memory streams of an in-memory trie stay
        /// open.
        /// </summary>
        public void Dispose()
        {
            if(currentUof != null && !currentUof.disposed)
                currentUof.Dispose();
        }
    }


    /// <summary>
    /// Pair of Int32 values stored as one tagged value; ReadValue rebuilds it from two consecutive
    /// Int32 fields.
    /// </summary>
    public struct DualOffset
    {
        public int First;
        public int Second;

        public DualOffset(int first, int second)
        {
            First = first;
            Second = second;
        }
    }
}
