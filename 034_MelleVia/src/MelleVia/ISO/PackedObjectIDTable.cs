using System;
using System.Collections.Generic;
using System.Linq;

namespace MelleVia.ISO
{
    /// <summary>
    /// An ID table of Packed Objects (GS1 data format): each row gives an ID value, the application identifiers it
    /// stands for (IdString, several joined by '/'), a name and the format of their data, which
    /// PackedObjectIDTableRowConstarint parses. Written from EANUCC's use of it (the table is in no part); the base
    /// table holds the rows for the identifiers the EANUCC encoder meets in SGTIN/SSCC work (SSCC, GTIN, GTIN with
    /// serial, batch, use-by date, serial) in its plainest form.
    /// </summary>
    public class PackedObjectIDTable
    {
        /// <summary>Bits an ID value takes alone and two of them together (id0 * MaxEntriesCount + id1).</summary>
        public class IDValueSizeInfo
        {
            public int MaxEntriesCount { get; set; }
            public int SingleIDBitSize { get; set; }
            public int DoubleIDBitSize { get; set; }
        }

        private readonly List<PackedObjectIDTableRow> rows = new List<PackedObjectIDTableRow>();

        public PackedObjectIDTable(string id, int maxEntriesCount)
        {
            Id = id;
            MaxEntriesCount = maxEntriesCount;
        }

        public string Id { get; private set; }

        /// <summary>The table's first K-Text line, which names it.</summary>
        public string KText1
        {
            get { return "K-TableID = " + Id; }
        }

        public int MaxEntriesCount { get; private set; }

        /// <summary>Bits of one ID value of this table.</summary>
        public int IDBitSize
        {
            get { return BitsFor(MaxEntriesCount); }
        }

        private static int BitsFor(int count)
        {
            int bits = 0;
            while ((1 << bits) < count)
                bits++;
            return bits;
        }

        public PackedObjectIDTable Add(int idValue, string idString, string name, string format)
        {
            rows.Add(new PackedObjectIDTableRow(this, idValue, idString, name, format));
            return this;
        }

        public IDValueSizeInfo GetSizeInfo()
        {
            return new IDValueSizeInfo
            {
                MaxEntriesCount = MaxEntriesCount,
                SingleIDBitSize = BitsFor(MaxEntriesCount),
                DoubleIDBitSize = BitsFor(MaxEntriesCount * MaxEntriesCount)
            };
        }

        /// <summary>Rows that stand for more than one identifier at once.</summary>
        public IEnumerable<PackedObjectIDTableRow> GetCombinedRows()
        {
            return rows.Where(r => r.GetCombinedAiList().Count > 1).ToList();
        }

        /// <summary>The row of one identifier alone.</summary>
        public PackedObjectIDTableRow FindRowByAiString(string ai)
        {
            return rows.FirstOrDefault(r => r.GetCombinedAiList().Count == 1 && r.GetAI(0) == ai);
        }

        public PackedObjectIDTableRow FindRowByIDVal(int idValue)
        {
            return rows.FirstOrDefault(r => r.IdValue == idValue);
        }

        private static readonly List<PackedObjectIDTable> tables = new List<PackedObjectIDTable>();

        public static PackedObjectIDTable FindIdTableById(string id)
        {
            return tables.FirstOrDefault(t => t.Id == id);
        }

        public static readonly PackedObjectIDTable BaseTable = new PackedObjectIDTable("9", 90)
            .Add(1, "00", "SSCC", "18n")
            .Add(2, "01", "GTIN", "14n")
            .Add(3, "01/21", "GTIN + SERIAL", "14n/1*20an")
            .Add(4, "10", "BATCH/LOT", "1*20an")
            .Add(5, "17", "USE BY", "6n")
            .Add(6, "21", "SERIAL", "1*20an");
    }

    /// <summary>A row of a Packed Objects ID table.</summary>
    public class PackedObjectIDTableRow
    {
        private readonly List<string> ais;

        internal PackedObjectIDTableRow(PackedObjectIDTable table, int idValue, string idString, string name, string format)
        {
            IdValue = idValue;
            IdString = idString;
            Name = name;
            ais = idString.Split('/').ToList();
            Constraint = PackedObjectIDTableRowConstarint.Parse(ais, format);
        }

        public int IdValue { get; private set; }

        public string IdString { get; private set; }

        public string Name { get; private set; }

        public PackedObjectIDTableRowConstarint Constraint { get; private set; }

        public List<string> GetCombinedAiList()
        {
            return new List<string>(ais);
        }

        public string GetAI(int index)
        {
            return ais[index];
        }

        public int GetAIIndex(string ai)
        {
            return ais.IndexOf(ai);
        }

        /// <summary>The secondary table an IdString of the form "K-Secondary=&lt;id&gt;" points to; the base table's rows have none.</summary>
        public string GetSecondaryTableID()
        {
            const string prefix = "K-Secondary=";
            return IdString.StartsWith(prefix) ? IdString.Substring(prefix.Length) : null;
        }

        /// <summary>True when the data of an identifier may be shorter than its maximum.</summary>
        public bool IsVariableLength
        {
            get
            {
                for (int i = 0; i < ais.Count; i++)
                {
                    var list = Constraint.GetConstraint(i);
                    if (list == null)
                        continue;
                    for (int j = 0; j < list.Count; j++)
                        if (list[j].MinLen != list[j].MaxLen)
                            return true;
                }
                return false;
            }
        }
    }
}
