/*
 * Reads and writes a binary package description made of a fixed 100-byte header, ASCII app and
 * provider names, and six ordered sections of strings, directories, files, registry hives,
 * registry keys and links. One constructor parses an existing file section by section through a
 * temporary stream; the other starts an empty model that AddString, AddRegistryHive and AddKey
 * fill. GetBytes lays the sections out in a fixed order, fills in the header counts and offsets,
 * and writes the marshalled header into the first 100 bytes. Save writes that buffer to disk.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace Alnotor
{
    class File000
    {
        private byte[] _bBuffer;
        /// <summary>
        /// Raw ASCII bytes of the names; the string constructor stores them without a trailing
        /// zero, while bytes read from a file keep whatever padding they had, which the getters
        /// trim.
        /// </summary>
        private byte[] _bAppName;
        private byte[] _bProvider;
        /// <summary>
        /// GetBytes writes the lists in this order, strings, dirs, files, hives, keys, links, and
        /// the header offsets follow that order.
        /// </summary>
        public List<CabCEString> Strings;
        public List<CabCEDirectory> Dirs;
        public List<CabCEFile> Files;
        public List<CabCERegHive> Hives;
        public List<CabCERegKey> Keys;
        public List<CabCELink> Links;
        /// <summary>
        /// Open only while the file-path constructor runs; it is closed before that constructor
        /// returns.
        /// </summary>
        private Stream _stream;

        /// <summary>
        /// Get Application Name
        /// </summary>
        public string AppName
        {
            // Decodes as ASCII and strips NUL padding from both ends, so a name read with trailing
            // zeros comes back without them.
            get { return ASCIIEncoding.ASCII.GetString(_bAppName).Trim('\0'); }
        }

        /// <summary>
        /// Get Provider Name
        /// </summary>
        public string Provider
        {
            get { return ASCIIEncoding.ASCII.GetString(_bProvider).Trim('\0'); }
        }

        /// <summary>
        /// With Pack = 1 and sequential layout the fields add up to 6*4 + 3*8 + 6*2 + 6*4 + 6*2 + 4
        /// = 100 bytes, matching _nHeaderSize, and their order is the byte order on disk.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct HEADERDATA
        {
            public uint signature;
            public uint reserved1;
            public uint cbLength;
            public uint reserved2;
            public uint reserved3;
            public uint targetArch;
            public Int64 minversion;
            public Int64 maxversion;
            public Int64 buildversion;
            public ushort cStrings;
            public ushort cDirs;
            public ushort cFiles;
            public ushort cRegHives;
            public ushort cRegKeys;
            public ushort cLinks;
            public uint offStrings;
            public uint offDirs;
            public uint offFiles;
            public uint offRegHives;
            public uint offRegKeys;
            public uint offLinks;
            public ushort offAppName;
            public ushort cbAppName;
            public ushort offProvider;
            public ushort cbProvider;
            public ushort offUnsupported;
            public ushort cbUnsupported;
            public uint reserved4;
        }
        private HEADERDATA _header;
        public HEADERDATA Header { get { return _header; } }
        /// <summary>
        /// Must equal the marshalled size of HEADERDATA; both the reader and GetBytes copy exactly
        /// this many header bytes.
        /// </summary>
        private int _nHeaderSize = 100;
        /// <summary>
        /// Starts from a zeroed header; counts, offsets and cbLength are only filled in when
        /// GetBytes runs.
        /// </summary>
        public File000(string strAppName, string strProvider)
        {
            _bAppName = ASCIIEncoding.ASCII.GetBytes(strAppName);
            _bProvider = ASCIIEncoding.ASCII.GetBytes(strProvider);

            _header = new HEADERDATA();
            Strings = new List<CabCEString>();
            Dirs = new List<CabCEDirectory>();
            Files = new List<CabCEFile>();
            Hives = new List<CabCERegHive>();
            Keys = new List<CabCERegKey>();
            Links = new List<CabCELink>();
        }

        public File000(string strFileName)
        {
            _stream = System.IO.File.OpenRead(strFileName);

            // The header has to be read first, because each later reader seeks to an offset and
            // loops over a count taken from _header.
            _ReadHeader();
            _ReadStrings();
            _ReadDirs();
            _ReadFiles();
            _ReadRegHives();
            _ReadRegKeys();
            _ReadLinks();

            _stream.Close();
            _stream.Dispose();

        }

        /// <summary>
        /// Save File
        /// </summary>
        /// <param name="strFileName"></param>
        /// <returns></returns>
        public bool Save(string strFileName)
        {
            // Any exception from building or writing the buffer is logged and turned into false;
            // FileMode.Create overwrites an existing file.
            try
            {
                Byte[] bBuf = GetBytes();

                using (BinaryWriter writer = new BinaryWriter(System.IO.File.Open(strFileName, FileMode.Create, FileAccess.Write, FileShare.Read)))
                {
                    writer.Write(bBuf);
                }

                return true;
            }
            catch (Exception exc)
            {
                Log.Write("File000.Save " + strFileName, exc);
                return false;
            }
        }

        /// <summary>
        /// Deduplicates by exact text: an existing equal string returns its id, otherwise the new
        /// id is one above the largest id present. With ids 1 and 2 stored, a new string gets 3; in
        /// an empty list it gets 1, so 0 is never handed out.
        /// </summary>
        public ushort AddString(string str)
        {
            ushort nId = 0;
            foreach (CabCEString cabStr in Strings)
            {
                if (cabStr.Data == str)
                    return cabStr.Id;

                if (cabStr.Id > nId)
                    nId = cabStr.Id;
            }

            nId++;
            CabCEString newCabStr = new CabCEString();
            newCabStr.Id = nId;
            newCabStr.Data = str;

            Strings.Add(newCabStr);

            return nId;
        }

        /// <summary>
        /// Builds a hive from a backslash path: the first segment picks the root and each later
        /// segment becomes a string id. For "HKEY_LOCAL_MACHINE\Software\Foo", Root is 3 and Data
        /// is [id("Software"), id("Foo"), 0]. A hive that CabCERegHive.Equals finds already stored
        /// returns the existing id, and the id computed here is dropped.
        /// </summary>
        public ushort AddRegistryHive(string strPath)
        {
            ushort nId = 0;

            foreach (CabCERegHive cabHive in Hives)
            {
                if (cabHive.Id > nId)
                    nId = cabHive.Id;
            }

            nId++;
            CabCERegHive newCabHive = new CabCERegHive();
            newCabHive.Id = nId;

            // Convert hive from path
            string[] arrPath = strPath.Split('\\');

            switch (arrPath[0])
            {
                case "HKEY_CLASSES_ROOT": newCabHive.Root = 1; break;

                case "HKEY_CURRENT_USER": newCabHive.Root = 2; break;

                case "HKEY_LOCAL_MACHINE": newCabHive.Root = 3; break;

                case "HKEY_USERS": newCabHive.Root = 4; break;

                // An unknown root returns 0xFFFF before any segment is added to the string table.
                default: return 0xFFFF;
            }

            List<ushort> arrIds = new List<ushort>();

            // Index 0 is the root name, so segments start at index 1.
            for (int nIndex = 1; nIndex < arrPath.Length; nIndex++)
            {
                ushort nStrId = AddString(arrPath[nIndex]);
                arrIds.Add(nStrId);
            }
            // Appends 0 to end the id list; AddString never returns 0, so the terminator cannot
            // clash with a real string id.
            arrIds.Add(0);
            newCabHive.Data = arrIds.ToArray();

            foreach (CabCERegHive cabHive in Hives)
            {
                if (cabHive.Equals(newCabHive))
                    return cabHive.Id;
            }

            Hives.Add(newCabHive);

            return newCabHive.Id;
        }

        /// <summary>
        /// Each call adds a new key holding one value under the given hive, with an id one above
        /// the largest present (1 when Keys is empty); keys are not deduplicated.
        /// </summary>
        private ushort AddRegistryKey(ushort nHive, string strValue, Object objValue)
        {
            Dictionary<string, object> arrValues = new Dictionary<string, object>();
            arrValues.Add(strValue, objValue);

            ushort nId = 0;

            foreach (CabCERegKey cabKey in Keys)
            {
                if (cabKey.Id > nId)
                    nId = cabKey.Id;
            }

            nId++;
            CabCERegKey newCabKey = new CabCERegKey();
            newCabKey.Id = nId;
            newCabKey.Hive = nHive;
            newCabKey.IsExpandVars = false;
            newCabKey.Data = arrValues;

            Keys.Add(newCabKey);

            return newCabKey.Id;
        }

        /// <summary>
        /// Returns false when the path's root is not one of the four known hive names.
        /// </summary>
        public bool AddKey(string strPath, string strValue, Object objValue)
        {
            ushort nHive = AddRegistryHive(strPath);
            if (nHive == 0xFFFF)
                return false;
            if (AddRegistryKey(nHive, strValue, objValue) != 0xFFFF)
                return true;
            return false;
        }

        /// <summary>
        /// Works in two passes. The first sums each entry's Size to set section offsets, counts and
        /// total length. The second copies each entry's Bytes into place. The layout only holds if
        /// every Size equals its Bytes length. With a 3-byte app name and a 4-byte provider,
        /// offAppName is 100, offProvider 103 and offStrings 107.
        /// </summary>
        public Byte[] GetBytes()
        {
            int nContentSize = _nHeaderSize;

            // Recalculate data according to inited buffers

            _header.cbAppName = (ushort)(_bAppName.Length);
            _header.offAppName = (ushort)nContentSize;
            nContentSize += _bAppName.Length;

            _header.cbProvider = (ushort)_bProvider.Length;
            _header.offProvider = (ushort)nContentSize;
            nContentSize += _bProvider.Length;

            _header.cStrings = (ushort)Strings.Count;
            _header.offStrings = (ushort)nContentSize;
            foreach (CabCEString cabStr in Strings)
            {
                nContentSize += cabStr.Size;
            }

            _header.cDirs = (ushort)Dirs.Count;
            _header.offDirs = (ushort)nContentSize;
            foreach (CabCEDirectory cabDir in Dirs)
            {
                nContentSize += cabDir.Size;
            }

            _header.cFiles = (ushort)Files.Count;
            _header.offFiles = (ushort)nContentSize;
            foreach (CabCEFile cabFile in Files)
            {
                nContentSize += cabFile.Size;
            }

            _header.cRegHives = (ushort)(Hives.Count);
            _header.offRegHives = (ushort)nContentSize;
            foreach (CabCERegHive cabHive in Hives)
            {
                nContentSize += cabHive.Size;
            }

            _header.cRegKeys = (ushort)Keys.Count;
            _header.offRegKeys = (ushort)nContentSize;
            foreach (CabCERegKey cabKey in Keys)
            {
                nContentSize += cabKey.Size;
            }

            _header.cLinks = (ushort)Links.Count;
            _header.offLinks = (ushort)nContentSize;
            foreach (CabCELink cabLink in Links)
            {
                nContentSize += cabLink.Size;
            }

            // cbLength is the whole buffer, header included.
            _header.cbLength = (uint)nContentSize;

            // Fill buffer 
            Byte[] bBuffer = new Byte[nContentSize];

            // Data starts right after the header area; the header is written last, once every
            // header field is known.
            int nCurrentPos = _nHeaderSize;
            Array.Copy(_bAppName, 0, bBuffer, nCurrentPos, _bAppName.Length);
            nCurrentPos += _bAppName.Length;
            Array.Copy(_bProvider, 0, bBuffer, nCurrentPos, _bProvider.Length);
            nCurrentPos += _bProvider.Length;

            foreach (CabCEString cabStr in Strings)
            {
                Byte[] arrBytes = cabStr.Bytes;
                Array.Copy(arrBytes, 0, bBuffer, nCurrentPos, arrBytes.Length);
                nCurrentPos += arrBytes.Length;
            }

            foreach (CabCEDirectory cabDir in Dirs)
            {
                Byte[] arrBytes = cabDir.Bytes;
                Array.Copy(arrBytes, 0, bBuffer, nCurrentPos, arrBytes.Length);
                nCurrentPos += arrBytes.Length;
            }

            foreach (CabCEFile cabFile in Files)
            {
                Byte[] arrBytes = cabFile.Bytes;
                Array.Copy(arrBytes, 0, bBuffer, nCurrentPos, arrBytes.Length);
                nCurrentPos += arrBytes.Length;
            }

            foreach (CabCERegHive cabHive in Hives)
            {
                Byte[] arrBytes = cabHive.Bytes;
                Array.Copy(arrBytes, 0, bBuffer, nCurrentPos, arrBytes.Length);
                nCurrentPos += arrBytes.Length;
            }

            foreach (CabCERegKey cabKey in Keys)
            {
                Byte[] arrBytes = cabKey.Bytes;
                Array.Copy(arrBytes, 0, bBuffer, nCurrentPos, arrBytes.Length);
                nCurrentPos += arrBytes.Length;
            }

            foreach (CabCELink cabLink in Links)
            {
                Byte[] arrBytes = cabLink.Bytes;
                Array.Copy(arrBytes, 0, bBuffer, nCurrentPos, arrBytes.Length);
                nCurrentPos += arrBytes.Length;
            }

            // Generate header bytes
            Byte[] bHdr = new Byte[_nHeaderSize];
            // Marshals the updated header through unmanaged memory to get its 100-byte image, then
            // frees that memory.
            IntPtr buffer = Marshal.AllocHGlobal(_nHeaderSize);
            Marshal.StructureToPtr(_header, buffer, true);
            Marshal.Copy(buffer, bHdr, 0, _nHeaderSize);
            Marshal.FreeHGlobal(buffer);

            // Copy header bytes to file content
            Array.Copy(bHdr, 0, bBuffer, 0, bHdr.Length);

            return bBuffer;
        }

        /// <summary>
        /// Reads the fixed header, then uses its offset and length pairs to seek to the app name
        /// and provider bytes.
        /// </summary>
        private bool _ReadHeader()
        {
            Byte[] arrBytes = new Byte[_nHeaderSize];
            _stream.Read(arrBytes, 0, arrBytes.Length);

            int nIndex = 0;
            _header = GetHeader(arrBytes, ref nIndex);

            _bAppName = new Byte[_header.cbAppName];
            _stream.Seek((long)_header.offAppName, SeekOrigin.Begin);
            _stream.Read(_bAppName, 0, _bAppName.Length);

            _bProvider = new Byte[_header.cbProvider];
            _stream.Seek((long)_header.offProvider, SeekOrigin.Begin);
            _stream.Read(_bProvider, 0, _bProvider.Length);

            return true;
        }


        private bool _ReadStrings()
        {
            Strings = new List<CabCEString>();
            // Each section reader seeks to its own offset, so it does not depend on where the
            // previous reader stopped; the entry constructors read from the current position.
            _stream.Seek((long)_header.offStrings, SeekOrigin.Begin);

            for (int nStr = 0; nStr < _header.cStrings; nStr++)
            {
                CabCEString cabStr = new CabCEString(_stream);
                Strings.Add(cabStr);
            }

            return true;
        }

        private bool _ReadDirs()
        {
            Dirs = new List<CabCEDirectory>();
            _stream.Seek((long)_header.offDirs, SeekOrigin.Begin);

            for (int nStr = 0; nStr < _header.cDirs; nStr++)
            {
                CabCEDirectory cabDir = new CabCEDirectory(_stream);
                Dirs.Add(cabDir);
            }

            return true;
        }
        private bool _ReadFiles()
        {
            Files = new List<CabCEFile>();
            _stream.Seek((long)_header.offFiles, SeekOrigin.Begin);

            for (int nStr = 0; nStr < _header.cFiles; nStr++)
            {
                CabCEFile cabFile = new CabCEFile(_stream);
                Files.Add(cabFile);
            }

            return true;
        }
        private bool _ReadRegHives()
        {
            Hives = new List<CabCERegHive>();
            _stream.Seek((long)_header.offRegHives, SeekOrigin.Begin);

            for (int nStr = 0; nStr < _header.cRegHives; nStr++)
            {
                CabCERegHive cabHive = new CabCERegHive(_stream);
                Hives.Add(cabHive);
            }

            return true;
        }
        private bool _ReadRegKeys()
        {
            Keys = new List<CabCERegKey>();
            _stream.Seek((long)_header.offRegKeys, SeekOrigin.Begin);

            for (int nStr = 0; nStr < _header.cRegKeys; nStr++)
            {
                CabCERegKey cabKey = new CabCERegKey(_stream);
                Keys.Add(cabKey);
            }

            return true;
        }
        private bool _ReadLinks()
        {
            Links = new List<CabCELink>();
            _stream.Seek((long)_header.offLinks, SeekOrigin.Begin);

            for (int nStr = 0; nStr < _header.cLinks; nStr++)
            {
                CabCELink cabLink = new CabCELink(_stream);
                Links.Add(cabLink);
            }

            return true;
        }

        /// <summary>
        /// Copies _nHeaderSize bytes from bBuffer at nIndex into unmanaged memory and marshals them
        /// into a HEADERDATA; bBuffer must hold at least nIndex + 100 bytes.
        /// </summary>
        private HEADERDATA GetHeader(byte[] bBuffer, ref int nIndex)
        {
            int nSize = _nHeaderSize;
            IntPtr buffer = Marshal.AllocHGlobal(nSize);
            Marshal.Copy(bBuffer, nIndex, buffer, nSize);
            HEADERDATA st = (HEADERDATA)Marshal.PtrToStructure(buffer, typeof(HEADERDATA));
            Marshal.FreeHGlobal(buffer);

            // Moves the caller's index past the header, so a caller can continue parsing from the
            // returned position.
            nIndex += nSize;

            return st;
        }
    }

}
