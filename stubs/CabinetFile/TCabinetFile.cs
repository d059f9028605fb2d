// Stand-in for the CabinetFile library's TCabinetFile (a third-party cabinet reader no package registry serves):
// ExtractAll writes every file of a Microsoft cabinet (.cab) into OutputDirectory. It reads the cabinet format
// itself (header, folders, files, data blocks) for folders stored without compression; a compressed folder
// (MSZIP, Quantum, LZX) is refused with NotSupportedException. Only the members the data server's UpdateService
// calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CabinetFile
{
    public class TCabinetFile
    {
        private const ushort RESERVE_PRESENT = 4, PREV_CABINET = 1, NEXT_CABINET = 2;

        private readonly string fileName;

        public TCabinetFile(string fileName)
        {
            this.fileName = fileName;
        }

        public string OutputDirectory { get; set; }

        public void ExtractAll()
        {
            using (var reader = new BinaryReader(File.OpenRead(fileName)))
            {
                if (Encoding.ASCII.GetString(reader.ReadBytes(4)) != "MSCF")
                    throw new InvalidDataException(fileName + " is not a cabinet file.");
                reader.ReadBytes(12);
                uint coffFiles = reader.ReadUInt32();
                reader.ReadBytes(6);
                ushort cFolders = reader.ReadUInt16();
                ushort cFiles = reader.ReadUInt16();
                ushort flags = reader.ReadUInt16();
                reader.ReadBytes(4);
                int cbFolderReserve = 0, cbDataReserve = 0;
                if ((flags & RESERVE_PRESENT) != 0)
                {
                    ushort cbHeaderReserve = reader.ReadUInt16();
                    cbFolderReserve = reader.ReadByte();
                    cbDataReserve = reader.ReadByte();
                    reader.ReadBytes(cbHeaderReserve);
                }
                if ((flags & PREV_CABINET) != 0) { ReadString(reader); ReadString(reader); }
                if ((flags & NEXT_CABINET) != 0) { ReadString(reader); ReadString(reader); }

                var folders = new List<byte[]>();
                var folderEntries = new List<long>();
                for (int i = 0; i < cFolders; i++)
                {
                    uint coffCabStart = reader.ReadUInt32();
                    ushort cCFData = reader.ReadUInt16();
                    ushort typeCompress = reader.ReadUInt16();
                    reader.ReadBytes(cbFolderReserve);
                    if ((typeCompress & 0x000F) != 0)
                        throw new NotSupportedException("Compressed cabinet folders are not supported.");
                    long next = reader.BaseStream.Position;
                    reader.BaseStream.Position = coffCabStart;
                    var data = new MemoryStream();
                    for (int b = 0; b < cCFData; b++)
                    {
                        reader.ReadUInt32();
                        ushort cbData = reader.ReadUInt16();
                        reader.ReadUInt16();
                        reader.ReadBytes(cbDataReserve);
                        data.Write(reader.ReadBytes(cbData), 0, cbData);
                    }
                    folders.Add(data.ToArray());
                    reader.BaseStream.Position = next;
                }

                reader.BaseStream.Position = coffFiles;
                for (int i = 0; i < cFiles; i++)
                {
                    uint cbFile = reader.ReadUInt32();
                    uint uoffFolderStart = reader.ReadUInt32();
                    ushort iFolder = reader.ReadUInt16();
                    reader.ReadBytes(6);
                    string name = ReadString(reader).Replace('\\', Path.DirectorySeparatorChar);
                    string target = Path.Combine(OutputDirectory ?? "", name);
                    string folder = Path.GetDirectoryName(target);
                    if (!string.IsNullOrEmpty(folder))
                        Directory.CreateDirectory(folder);
                    using (var output = File.Create(target))
                        output.Write(folders[iFolder], (int)uoffFolderStart, (int)cbFile);
                }
            }
        }

        private static string ReadString(BinaryReader reader)
        {
            var bytes = new List<byte>();
            for (byte b = reader.ReadByte(); b != 0; b = reader.ReadByte())
                bytes.Add(b);
            return Encoding.UTF8.GetString(bytes.ToArray());
        }
    }
}
