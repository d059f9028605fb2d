/*
 * Stores application identifier (AI) values and packs them into, or unpacks them from, a bit
 * stream. Values live in _idList, which keeps insertion order, and in _idMap, which is used for
 * lookup. SetAI, SetAIValue and RemoveAi update both together, and typed properties such as GTIN
 * or WeightInKg are thin wrappers over those calls. Encode groups the values into PackedEncNode
 * entries by matching ID-table rows. It then writes, in a fixed order, ID values, secondary IDs,
 * an auxiliary length section, numeric data and one block of alphanumeric data, and puts a header
 * in front. DecodeInt reads these sections back in the same order, so both sides must keep the
 * same section order and enumeration order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static MelleVia.ISO.MemoryBank.BinaryCoding;
using MelleVia.PackedObjects;
using System.Reflection;
using Alnotor.GS1;
using MelleVia.ISO;
using DataCollection = Alnotor.DataCollection;

// Спецификация на метод упаковки и ID таблицы
// Packed-Objects-Implementation-Guideline-1.3.4.pdf


namespace MelleVia.ISO
{
    /// <summary>
    /// A Uii whose content is the list of AIs rather than one value: Value returns null, and
    /// ToString and the AI accessors expose the data.
    /// </summary>
    public class EANUCC : Uii
    {
        /// <summary>
        /// Passes 0 as the Afi to the other constructor.
        /// </summary>
        public EANUCC() : this(0) { }

        /// <summary>
        /// One AI and its value as text. During decoding, DecData collects side information from
        /// the secondary-ID and auxiliary sections before Data is filled in.
        /// </summary>
        private class EncNode
        {
            private ApplicationIndentifier _ai;
            public ApplicationIndentifier Ai
            {
                get { return _ai; }
                set { _ai = value; }
            }

            private string _data;
            public string Data
            {
                get { return _data; }
                set { _data = value; }
            }

            /// <summary>
            /// Decode-only scratch data per field: the secondary table row ID, the count of digits
            /// after the decimal point, and the length read from the auxiliary section. A field
            /// that gets no auxiliary length keeps 0.
            /// </summary>
            public class DecodingData
            {
                private int _secondaryID;
                public int SecondaryID
                {
                    get { return _secondaryID; }
                    set { _secondaryID = value; }
                }

                private int _decimalPoint;
                public int DecimalPoint
                {
                    get { return _decimalPoint; }
                    set { _decimalPoint = value; }
                }

                private int _auxLength;
                public int AuxLength
                {
                    get { return _auxLength; }
                    set { _auxLength = value; }
                }
            }

            private DecodingData _decData;

            /// <summary>
            /// Created on first access, so encode paths never allocate it and decode paths can
            /// write to it without a null check.
            /// </summary>
            public DecodingData DecData
            {
                get
                {
                    if (_decData == null)
                        _decData = new DecodingData();
                    return _decData;
                }
            }
           
        }

        /// <summary>
        /// One entry of the packed ID list. It holds the base-table row whose ID value is written
        /// and the AI nodes whose data that row carries: one node, or several in the row's own AI
        /// order for a combined row.
        /// </summary>
        private class PackedEncNode
        {
            private PackedObjectIDTableRow _baseRow;

            public PackedObjectIDTableRow BaseRow
            {
                get { return _baseRow; }
                set { _baseRow = value; }
            }
            private List<EncNode> _encNodes = new List<EncNode>();

            public List<EncNode> Nodes
            {
                get { return _encNodes; }
                set { _encNodes = value; }
            }
            /// <summary>
            /// Finds the row whose constraints describe the data layout for this entry. Every
            /// section enumeration goes through here, so an unknown secondary table or a missing
            /// row throws before any field is visited.
            /// </summary>
            public PackedObjectIDTableRow GetLowEncodingRow()
            {
                PackedObjectIDTableRow lowEncodingRow = null;
                string secondaryTableId = BaseRow.GetSecondaryTableID();

                // A row that names no secondary table describes its own data.
                if (String.IsNullOrEmpty(secondaryTableId))
                    lowEncodingRow = BaseRow;
                else
                {
                    PackedObjectIDTable secondaryTable = PackedObjectIDTable.FindIdTableById(secondaryTableId);
                    if (secondaryTable == null)
                        throw new Exception(String.Format("Secondary ID Table = {0} not supported", secondaryTableId));

                    // Only the first node's AI selects the secondary row. During decoding that AI
                    // must already be corrected by _decodeSecondaryIDs, or the wrong row would be
                    // found.
                    string aiToFind = GetAiStrToFind(this.Nodes[0].Ai);
                    lowEncodingRow = secondaryTable.FindRowByAiString(aiToFind);
                }
                if (lowEncodingRow == null)
                    throw new Exception("No row data");
                return lowEncodingRow;
            }
        }

        /// <summary>
        /// Lookup side of the AI store; each node here is the same object held in _idList, so
        /// changing Data through one is seen through the other. The list keeps insertion order,
        /// which ToString and the leftover pass of CreateEncodingList follow.
        /// </summary>
        private Dictionary<ApplicationIndentifier, EncNode> _idMap = new Dictionary<ApplicationIndentifier, EncNode>();
        // Операции с элементами AI

        private List<EncNode> _idList = new List<EncNode>();

        public EANUCC(Afi afi) : base(afi)
        {
        }


        /// <summary>
        /// Tries the GTIN first. If that gives nothing and a GCTIN is set, its first 14 characters
        /// are used as a GTIN. The result is whatever UPCfromGTIN returns, so it may be empty.
        /// </summary>
        public string Upc
        {
            get
            {
                string u = Ean128.UPCfromGTIN(GTIN);
                if (!String.IsNullOrEmpty(u))
                    return u;

                // The GCTIN setter pads to 18 characters, so the 14-character prefix exists when
                // the value came through that property.
                if (!String.IsNullOrEmpty(GCTIN))
                    u = Ean128.UPCfromGTIN(GCTIN.Substring(0, 14));

                return u;

            }
        }

        /// <summary>
        /// Stored under AI01 and left-padded with zeros to 14 digits, so "12345" becomes
        /// "00000000012345". An empty or null value removes the AI, and more than 14 characters
        /// throws.
        /// </summary>
        [RfidField(RfidBankId.EPC)]
        public string GTIN
        {
            get
            {
                return GetAI(ApplicationIndentifier.AI01);
            }
            set 
            {
                if (String.IsNullOrEmpty(value))
                    RemoveAi(ApplicationIndentifier.AI01);
                else
                {
                    if (value.Length > 14)
                        throw new Exception("Поле GTIN имеет недопустимую длину");
                    string v = value.PadLeft(14, '0');
                    SetAI(ApplicationIndentifier.AI01, v);
                }
            }
        }

        /// <summary>
        /// Same scheme as GTIN, using AI8006 and 18 digits. Characters 14–15 and 16–17 of the
        /// padded value are read back by NumberOfComponent and TotalNumberOfComponents.
        /// </summary>
        [RfidField(RfidBankId.EPC)]
        public string GCTIN
        {
            get
            {
                return GetAI(ApplicationIndentifier.AI8006);
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                    RemoveAi(ApplicationIndentifier.AI8006);
                else
                {
                    if (value.Length > 18)
                        throw new Exception("Поле GCTIN имеет неверную длину");
                    string v = value.PadLeft(18, '0');
                    SetAI(ApplicationIndentifier.AI8006, v);
                }
            }
        }

        /// <summary>
        /// Characters 14–15 of the GCTIN; a value ending in "0102" gives 1 here and 2 from
        /// TotalNumberOfComponents. The result is 0 when the GCTIN is missing, shorter than 18 or
        /// not numeric in that slice.
        /// </summary>
        public int NumberOfComponent
        {
            get
            {
                string ncode = GCTIN;
                if (String.IsNullOrEmpty(ncode) || ncode.Length < 18)
                    return 0;
                try
                {
                    return Int32.Parse(ncode.Substring(14, 2));
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Characters 16–17 of the GCTIN, with the same 0 fallback as NumberOfComponent.
        /// </summary>
        public int TotalNumberOfComponents
        {
            get
            {
                string ncode = GCTIN;
                if (String.IsNullOrEmpty(ncode) || ncode.Length < 18)
                    return 0;
                try
                {
                    return Int32.Parse(ncode.Substring(16, 2));
                }
                catch
                {
                    return 0;
                }
            }

        }

        /// <summary>
        /// Stored as given under AI21, with no padding or length check.
        /// </summary>
        [RfidField(RfidBankId.EPC)]
        public string Serial
        {
            get
            {
                return GetAI(ApplicationIndentifier.AI21);
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                    RemoveAi(ApplicationIndentifier.AI21);
                else
                    SetAI(ApplicationIndentifier.AI21, value);
            }
        }

        /// <summary>
        /// A missing value reads as zero. The decimal setters remove the AI when given zero, so
        /// zero and absent cannot be told apart.
        /// </summary>
        private Decimal _getDecimalField(string val)
        {
            if (String.IsNullOrEmpty(val))
                return Decimal.Zero;
            return Alnotor.Convertion.ToDecimal(val);
        }

        /// <summary>
        /// AIs whose enum name ends in y keep the decimal separator inside Data. The number of
        /// digits after it becomes the AI's last digit in ToString and the decimal position written
        /// in the secondary-ID section by Encode.
        /// </summary>
        [RfidField(RfidBankId.EPC)]
        public Decimal GrossWeightInKg
        {
            get
            {

                return _getDecimalField(GetAI(ApplicationIndentifier.AI330y));
            }
            set
            {
                // Zero removes the AI instead of storing "0", so it is also left out of the
                // encoded output.
                if (value == Decimal.Zero)
                    RemoveAi(ApplicationIndentifier.AI330y);
                else
                    SetAI(ApplicationIndentifier.AI330y, DataCollection.Convertion.ToString(value));
            }
        }

        [RfidField(RfidBankId.EPC)]
        public Decimal WeightInKg
        {
            get
            {
                return _getDecimalField(GetAI(ApplicationIndentifier.AI310y));
            }
            set
            {
                if (value == Decimal.Zero)
                    RemoveAi(ApplicationIndentifier.AI310y);
                else
                    SetAI(ApplicationIndentifier.AI310y, DataCollection.Convertion.ToString(value));
            }
        }

        [RfidField(RfidBankId.EPC)]
        public Decimal LengthInMeters
        {
            get
            {
                return _getDecimalField(GetAI(ApplicationIndentifier.AI311y));
            }
            set
            {
                if (value == Decimal.Zero)
                    RemoveAi(ApplicationIndentifier.AI311y);
                else
                    SetAI(ApplicationIndentifier.AI311y, DataCollection.Convertion.ToString(value));
            }
        }

        [RfidField(RfidBankId.EPC)]
        public Decimal VolumeInLiters
        {
            get
            {
                return _getDecimalField(GetAI(ApplicationIndentifier.AI315y));
            }
            set
            {
                if (value == Decimal.Zero)
                    RemoveAi(ApplicationIndentifier.AI315y);
                else
                    SetAI(ApplicationIndentifier.AI315y, DataCollection.Convertion.ToString(value));
            }
        }

        /// <summary>
        /// Quantity under AI30, with zero meaning absent.
        /// </summary>
        [RfidField(RfidBankId.EPC)]
        public int Qty30
        {
            get
            {
                string qty = GetAI(ApplicationIndentifier.AI30);
                if (String.IsNullOrEmpty(qty))
                    return 0;
	            // Int32.Parse throws if the stored text, for example one set through SetAIValue,
	            // is not an integer.
	            return Int32.Parse(qty);
            }
            set
            {
                if (value == 0)
                    RemoveAi(ApplicationIndentifier.AI30);
                else
                    SetAI(ApplicationIndentifier.AI30, DataCollection.Convertion.ToString(value));
            }
        }

        public override string GetTypeName()
        {
            return "EANUCC";
        }

        /// <summary>
        /// Always null for this type; the data is only reachable through the AI accessors and
        /// ToString.
        /// </summary>
        public override string Value
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Renders each AI in insertion order as (AI)value. For a y-suffixed AI the y is replaced
        /// by the count of digits after the separator, and the separator is dropped. AI310y with
        /// "12.5" gives (3101)125, and with "7" gives (3100)7.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (EncNode n in _idList)
            {
                // Substring(2) drops the leading "AI" of the enum name.
                string s = n.Ai.ToString().Substring(2);
                string val = n.Data;
                if (s.EndsWith("y"))
                {
                    s = s.Substring(0, s.Length - 1);
                    // A '.' is preferred; ',' is only looked for when there is no '.'.
                    int p = val.IndexOf(".");
                    if (p < 0)
                        p = val.IndexOf(",");
                    if (p < 0)
                        s += "0";
                    else
                        s += (val.Length - p - 1).ToString();

                    val = val.Replace(".", "").Replace(",", "");
                }
                sb.Append(String.Format("({0}){1}", s, val));
            }
            return sb.ToString();
        }

        /// <summary>
        /// An existing AI is overwritten in place, so its position in _idList stays the same. A new
        /// AI is appended to the end and entered in both collections.
        /// </summary>
        public void SetAI(ApplicationIndentifier ai, string value)
        {
            EncNode n = null;
            if (_idMap.ContainsKey(ai))
            {
                n = _idMap[ai];
                n.Data = value;
                return;
            }

            n = new EncNode();
            n.Ai = ai;
            n.Data = value;

            _idList.Add(n);
            _idMap[ai] = n;
        }

        /// <summary>
        /// A missing AI gives an empty string, which the typed getters treat as unset.
        /// </summary>
        public string GetAI(ApplicationIndentifier ai)
        {
            EncNode n = null;
            if (!_idMap.TryGetValue(ai, out n))
                return "";
            return n.Data;
        }

        /// <summary>
        /// Same as SetAI, but the AI is given as text and converted by Ean128.AIFromString first.
        /// </summary>
        public void SetAIValue(string aiString, string value)
        {
            EncNode n = null;

            ApplicationIndentifier ai = Ean128.AIFromString(aiString);

            if (_idMap.ContainsKey(ai))
            {
                n = _idMap[ai];
                n.Data = value;
                return;
            }

            n = new EncNode();
            n.Ai = ai;
            n.Data = value;

            _idList.Add(n);
            _idMap[ai] = n;
        }

        /// <summary>
        /// Text-keyed counterpart of GetAI, with the same empty-string result for a missing AI.
        /// </summary>
        public string GetAIValue(string aiString)
        {
            EncNode n = null;

            ApplicationIndentifier ai = Ean128.AIFromString(aiString);

            if (!_idMap.TryGetValue(ai, out n))
                return "";
            return n.Data;
        }

        /// <summary>
        /// Removing an absent AI does nothing. The list removal matches by reference, because
        /// EncNode does not override Equals.
        /// </summary>
        public void RemoveAi(ApplicationIndentifier ai)
        {
            EncNode n = null;
            if (_idMap.ContainsKey(ai))
            {
                n = _idMap[ai];
                _idMap.Remove(ai);
                _idList.Remove(n);
            }
        }

        /// <summary>
        /// Linear search by table key, meaning the AI name without the "AI" prefix and trailing y.
        /// Returns the first match in insertion order, or null.
        /// </summary>
        private EncNode GetEncNodeByAiStr(string aiStr)
        {
            foreach (EncNode n in _idList)
            {
                string aiToFind = GetAiStrToFind(n.Ai);
                if (aiToFind == aiStr)
                    return n;
            }
            return null;
        }


        /// <summary>
        /// Key used by the ID tables for an AI, for example AI01 gives "01" and AI310y gives "310".
        /// </summary>
        private static string GetAiStrToFind(ApplicationIndentifier ai)
        {
            return GetAiStrToFindForAiName(ai.ToString());
        }


        /// <summary>
        /// Assumes the name has at least two characters. Only one trailing y is removed.
        /// </summary>
        private static string GetAiStrToFindForAiName(string aiName)
        {
            string s = aiName.Substring(2); //AI011
            if (s.EndsWith("y"))
                return s.Substring(0, s.Length - 1);
            return s;
        }

        // Обратное преобразование
        private static ApplicationIndentifier GetAiFromFindStr(string aiToFind)
        {
            // Reverse of GetAiStrToFind. It removes every 'n' from the table key, then scans the
            // public static fields of ApplicationIndentifier, which are its enum members, and
            // returns the first whose key matches. When two members share a key, field order
            // decides which one is returned; when none matches, it throws.
            Type t = typeof(ApplicationIndentifier);
            aiToFind = aiToFind.Replace("n", "");

            var fields = t.GetFields(BindingFlags.Static | BindingFlags.Public);

            var val = ApplicationIndentifier.None;
            foreach (var f in fields)
            {
                string aiName = GetAiStrToFindForAiName(f.Name);
                if (aiName == aiToFind)
                    return (ApplicationIndentifier)f.GetValue(val);
            }
            throw new Exception("No Application identifier found for ID");
        }


        /// <summary>
        /// Digits after the first '.', or after ',' when there is no '.'. "12.345" gives 3, while
        /// "7" and "" give 0.
        /// </summary>
        private static int GetValueDecimalPointPosition(string value)
        {
            if (String.IsNullOrEmpty(value))
                return 0;
            int pos = value.IndexOf('.');
            if (pos < 0)
            {
                pos = value.IndexOf(',');
                if (pos < 0) return 0;
            }
            return value.Length - pos - 1;
        }

        private static string GetValueWithoutDecimalPoint(string value)
        {
            if (String.IsNullOrEmpty(value))
                return "";
            return value.Replace(".", "");
        }

        /// <summary>
        /// Visitor signature for PackNodeList: a running index, the packed entry, the AI node and
        /// the constraint node being visited.
        /// </summary>
        private delegate void EnumNodes(int idx, PackedEncNode node, EncNode eNode, PackedObjectIDTableRowConstarint.ConstraintNode cNode);

        /// <summary>
        /// Header fields read right after the first byte, in the order Encode writes them into bs2.
        /// </summary>
        private class IDLPOHeader
        {
            private int _length; // кол-во байт в которые закодирован список(выровнинных до байта) плюс 8 бит
            public int Length { get { return _length; } set { _length = value; } }

            private bool _hasPadding;
            public bool HasPadding { get { return _hasPadding; } set { _hasPadding = value; } }

            private int _listCount;
            public int ListCount { get {return _listCount;} set {_listCount = value;} }

            public int GetTotalBits(BitStream bs)
            {
                int result = Length * 8 + 8; // Вместе с данными DSFID

                int resStart = result;
                if (HasPadding)
                {
                    for (int i = resStart - 1; i >= 0; i--)
                    {
                        result--;
                        if (bs[i])
                            break;
                    }
                }

                return result;
            }

            /// <summary>
            /// The length is read as an EBV value with parameter 6, then one padding bit, then the
            /// entry count as an EBV value with parameter 3. Encode writes the count minus one,
            /// hence the +1.
            /// </summary>
            public static IDLPOHeader Decode(BitStream bs)
            {
                return new IDLPOHeader()
                {
                    Length = (int)EncodeHelper.Instance.DecodeEBVValue(bs, 6),
                    HasPadding = bs.Read(),
                    ListCount = (int)EncodeHelper.Instance.DecodeEBVValue(bs, 3) + 1,
                };
            }
        }

        /// <summary>
        /// Every section walks fields the same way: entries in list order, each entry's AI nodes in
        /// order, and each AI's constraint nodes in order. That shared order is what lets the
        /// decoder pair values with fields.
        /// </summary>
        private class PackNodeList : List<PackedEncNode>
        {
            /// <summary>
            /// Constraints come from each entry's low encoding row. AIs without constraints are
            /// skipped and do not advance idx, so idx counts constraint nodes, not AIs.
            /// </summary>
            public void EnumerateAllConstrained(EnumNodes visitDelegate)  
            {
                int idx = 0;
                foreach (PackedEncNode pNode in this)
                {
                    PackedObjectIDTableRow lowEncodingRow = pNode.GetLowEncodingRow();

                    foreach (EncNode eNode in pNode.Nodes)
                    {
                        string aiToFind = EANUCC.GetAiStrToFind(eNode.Ai);
                        PackedObjectIDTableRowConstarint.ConstraintNodeList nodeList = lowEncodingRow.Constraint.GetConstraint(aiToFind);
                        if (nodeList == null || nodeList.Count == 0)
                            continue;

                        for (int i = 0; i < nodeList.Count; i++)
                        {
                            PackedObjectIDTableRowConstarint.ConstraintNode cNode = nodeList[i];
                            visitDelegate(idx, pNode, eNode, cNode);
                            idx++;
                        }
                    }
                }
            }

            /// <summary>
            /// Picks variable-length alphanumeric constraint nodes and numbers them from 0. The
            /// decoder uses that index to recognise the last one.
            /// </summary>
            public void EnumerateAlphaNumericNodes(EnumNodes visitDelegate) 
            { 
                int localIdx = 0;
                this.EnumerateAllConstrained((idx, node, eNode, cNode) =>
                    {
                        if (cNode.MaxLen != cNode.MinLen &&
                            cNode.Charset == PackedObjectIDTableRowConstarint.ConstraintCharset.AlphaNumeric)
                        {
                            visitDelegate(localIdx, node, eNode, cNode);
                            localIdx++;
                        }
                    });
            }

            /// <summary>
            /// Picks every node whose MaxLen is above MinLen, whatever its charset. Fixed-length
            /// nodes, and ranges where MaxLen is below MinLen, get no auxiliary length.
            /// </summary>
            public void EnumerateAUXNodes(EnumNodes visitDelegate) 
            {
                int localIdx = 0;
                this.EnumerateAllConstrained((idx, node, eNode, cNode) =>
                {
                    if (cNode.MinLen == cNode.MaxLen) return;

                    if (cNode.MaxLen - cNode.MinLen + 1 > 0)
                    {
                        visitDelegate(localIdx, node, eNode, cNode);
                        localIdx++;
                    }
                });
            }

            /// <summary>
            /// Picks numeric nodes of any length plus fixed-length nodes. A fixed-length
            /// non-numeric node throws, so such an AI cannot be packed or unpacked.
            /// </summary>
            public void EnumerateFixedLenNodes(EnumNodes visitDelegate) 
            { 
                int localIdx = 0;
                this.EnumerateAllConstrained((idx, node, eNode, cNode) =>
                {
                    if (cNode.MaxLen == cNode.MinLen || cNode.Charset == PackedObjectIDTableRowConstarint.ConstraintCharset.Numeric)
                    {
                        if (cNode.Charset != PackedObjectIDTableRowConstarint.ConstraintCharset.Numeric)
                            throw new InvalidOperationException("Кодирование A/N данных фиксированной длины не реализованно");

                        visitDelegate(localIdx, node, eNode, cNode);
                        localIdx++;
                    }
                });
            }

            /// <summary>
            /// Runs a full enumeration, including the row lookups, each time it is read.
            /// </summary>
            public int AlphaNumericNodeCount
            {
                get
                {
                    int result = 0;
                    this.EnumerateAlphaNumericNodes((idx, pNode, eNode, cNode) =>
                    {
                        result++;
                    });
                    return result;
                }
            }
        }


        /// <summary>
        /// The first pass takes each combined row of the base table whose AIs are all present with
        /// non-empty data. It adds one entry holding those nodes in the row's order and marks them
        /// as used. The second pass adds, in _idList order, a single-AI entry for each remaining
        /// non-empty AI, and throws when the base table has no row for one. Marking only keeps an
        /// AI out of the second pass, so one AI can appear in more than one combined entry.
        /// </summary>
        private PackNodeList CreateEncodingList()
        {
            PackNodeList lst = new PackNodeList();

            var rows = PackedObjectIDTable.BaseTable.GetCombinedRows();

            Dictionary<ApplicationIndentifier, bool> encodedEncodNodes = new Dictionary<ApplicationIndentifier, bool>();

            foreach (PackedObjectIDTableRow row in rows)
            {
                List<string> combAIList = row.GetCombinedAiList();

                List<EncNode> encList = new List<EncNode>(); // найденные поля для указанной таблицы кодирования

                foreach (string aiStr in combAIList)
                {
                    EncNode encNode = GetEncNodeByAiStr(aiStr);
                    // Stops at the first missing or empty AI, and the count check below then
                    // rejects the row.
                    if (encNode == null) break;
                    if (String.IsNullOrEmpty(encNode.Data)) break;  // если значения нет, то данная таблица кодирования
                                                                    // не подходит
                    encList.Add(encNode);
                }

                if (combAIList.Count == encList.Count)
                {
                    lst.Add(new PackedEncNode() { BaseRow = row, Nodes = encList });

                    // Repeats the lookup only to mark the nodes; each one is found, since the row
                    // passed the count check.
                    foreach (string aiStr in combAIList)
                    {
                        EncNode encNode = GetEncNodeByAiStr(aiStr);
                        if (encNode == null) break;
                        if (!encodedEncodNodes.ContainsKey(encNode.Ai))
                            encodedEncodNodes[encNode.Ai] = true;
                    }

                }
            }

            foreach (EncNode eNode in this._idList) // Дошифровка тех нодов, для которых не было найдено 
                                                    // таблицы шифрования
            {
                if (encodedEncodNodes.ContainsKey(eNode.Ai))
                    continue;   // Уже было залочено

                if (String.IsNullOrEmpty(eNode.Data))
                    continue;   // Значения нет

                string aiToFind = GetAiStrToFind(eNode.Ai);

                // Single-AI fallback: a row is looked up by the AI key alone.
                PackedObjectIDTableRow row = PackedObjectIDTable.BaseTable.FindRowByAiString(aiToFind);
                if (row == null)
                    throw new Exception(String.Format("No appropriate ID for AI = {0}", eNode.Ai));
                lst.Add(new PackedEncNode() { BaseRow = row, Nodes = new List<EncNode>() { eNode } });
            }

            return lst;
        }

        /// <summary>
        /// Writes the base-row IDs in pairs, each pair as first × MaxEntriesCount + second in
        /// DoubleIDBitSize bits. If MaxEntriesCount were 90, IDs 5 and 12 would give 462. An odd
        /// last ID goes alone in SingleIDBitSize bits.
        /// </summary>
        private void _encodeIDVals(PackNodeList elist, BitStream bs)
        {
            PackedObjectIDTable.IDValueSizeInfo sInfo = PackedObjectIDTable.BaseTable.GetSizeInfo();

            int[] id = new int[2];

            int idp = 0;

            foreach (PackedEncNode node in elist)
            {
                id[idp] = node.BaseRow.IdValue;
                idp++;
                if (idp >= 2)
                {
                    idp = 0;
                    int doubleIdVal = id[0] * sInfo.MaxEntriesCount + id[1];
                    bs.Write(doubleIdVal, sInfo.DoubleIDBitSize);

                }
            }
            // idp is 1 only when the entry count is odd; _decodeEncNodeListByIDList derives the
            // same split from ListCount.
            if (idp == 1)
                bs.Write(id[0], sInfo.SingleIDBitSize);
        }

        /// <summary>
        /// Handles base rows whose slash-separated IdString marks an alternative with %x. The AI's
        /// index is written in enough bits to cover ConstraintCount for any alternative, followed
        /// by the decimal position only for one with %x. Otherwise it returns false, so the caller
        /// falls through to the secondary-table path.
        /// </summary>
        private bool _encodeBaseTableSecIDs(PackedEncNode node, BitStream bs)
        {
            // Only single-AI entries take this path; combined entries fall through to the
            // secondary-table path.
            if (node.Nodes.Count != 1) return false;
            string[] fmtValArr = node.BaseRow.IdString.Split(new char[]{'/'});

            if (fmtValArr.Length < 2) return false;

            string aiToFind = GetAiStrToFind(node.Nodes[0].Ai);

            int aiIndex = node.BaseRow.GetAIIndex(aiToFind);
            if (aiIndex < 0) return false;

            if (aiIndex >= fmtValArr.Length) return false;

            // The index is written before the %x test. A single-AI entry on a slash-separated row
            // emits it even when this method then returns false, and _decodeBaseTableSecIDs reads
            // it at the same point.
            int cBitSize = EncodeHelper.Instance.GetMinBitLengthForRange(node.BaseRow.Constraint.ConstraintCount);
            bs.Write(aiIndex, cBitSize);

            if (fmtValArr[aiIndex].IndexOf("%x") < 0) return false;
 
            PackedObjectIDTableRowConstarint.ConstraintNodeList cNodeList = node.BaseRow.Constraint.GetConstraint(aiToFind);
            if (cNodeList == null) return false;
            if (cNodeList.Count != 1) return false;

            PackedObjectIDTableRowConstarint.ConstraintNode cNode = cNodeList[0];

            if (cNode.MaxLen != cNode.MinLen)
                throw new Exception("Base table row constraint alternative does not support variable length fields");

            // Encode trims trailing zeros from numeric data first, so for a numeric constraint
            // "1.250" arrives as "1.25" and 2 is written.
            int valPointPos = EANUCC.GetValueDecimalPointPosition(node.Nodes[0].Data);

            bs.Write(valPointPos, EncodeHelper.Instance.GetMinBitLengthForRange(cNode.MaxLen));

            return true;
        }

        /// <summary>
        /// For each entry in list order, tries the base-table alternative first. Rows without a
        /// secondary table write nothing. Otherwise it writes the secondary row ID in IDBitSize
        /// bits and, for variable-length rows, one decimal position per constraint node.
        /// </summary>
        private void _encodeSecondaryIds(PackNodeList elist, BitStream bs)
        {
            foreach (PackedEncNode node in elist)
            {
                if (_encodeBaseTableSecIDs(node, bs))
                    continue;

                string secTableId = node.BaseRow.GetSecondaryTableID();

                if (String.IsNullOrEmpty(secTableId))
                    continue; // Одинарная таблица EID

                PackedObjectIDTable secTable = PackedObjectIDTable.FindIdTableById(secTableId);    

                if (secTable == null)
                    throw new Exception(String.Format("Secondary ID Table = {0} not supported", secTableId));

                string aiToFind = GetAiStrToFind(node.Nodes[0].Ai);
                // The secondary row is chosen by the first node's AI, which matches
                // GetLowEncodingRow.
                PackedObjectIDTableRow secRow = secTable.FindRowByAiString(aiToFind);
                if (secRow == null)
                    throw new Exception(String.Format("Secondary Table {0} does not contain AI = {1}", secTableId, aiToFind));

                bs.Write(secRow.IdValue, secTable.IDBitSize);

                if (secRow.Constraint.ConstraintCount != 1)
                    throw new Exception("Invalid Secondary ID Table format string");

                // Only variable-length secondary rows carry decimal positions; fixed ones carry
                // just the row ID.
                if (secRow.IsVariableLength)
                {
                    PackedObjectIDTableRowConstarint.ConstraintNodeList cNodes = secRow.Constraint.GetConstraint(secRow.GetAI(0));
                    if (cNodes == null)
                        throw new Exception(String.Format("Invalid secondary ID Table '{0}'", secTable.KText1));
                    for (int i = 0; i < cNodes.Count; i++)
                    {
                        PackedObjectIDTableRowConstarint.ConstraintNode cNode = cNodes[i];

                        // Constraint nodes with no matching AI node are skipped, and the decoder
                        // skips the same ones.
                        if (i >= node.Nodes.Count)
                            continue;

                        int decPos = EANUCC.GetValueDecimalPointPosition(node.Nodes[i].Data);

                        // Positions are written in the width needed for MaxLen, so a position can
                        // never exceed the field length.
                        int bitSize = EncodeHelper.Instance.GetMinBitLengthForRange(cNode.MaxLen);
                        bs.Write(decPos, bitSize);
                    }
                }
            }
        }

        /// <summary>
        /// Writes a single 1 bit, which _decodeAux reads and discards. Then it writes each
        /// variable-length field's length within MinLen..MaxLen, except for the last alphanumeric
        /// field. Its length is implied because all alphanumeric data is decoded as one block and
        /// the last field takes what remains. With three alphanumeric fields, only the first two
        /// lengths are written.
        /// </summary>
        private void _encodeAux(PackNodeList elist, BitStream bs)
        {
	        bs.Write(1,1);
            int anSectionCount = elist.AlphaNumericNodeCount;
            int encodedAuxSecionCount = 0;
            elist.EnumerateAUXNodes((idx, node, eNode, cNode) =>
            {
                if (cNode.Charset == PackedObjectIDTableRowConstarint.ConstraintCharset.AlphaNumeric)
                {
                    if (encodedAuxSecionCount >= anSectionCount - 1)
                        return;
                    encodedAuxSecionCount++;
                }
                    
                // Numeric variable fields always get a length, because the early return only
                // applies to alphanumeric ones.
                EncodeHelper.Instance.AUXEncodeLength(bs, eNode.Data.Length, cNode.MinLen, cNode.MaxLen);
            });
        }

        /// <summary>
        /// Fixed-length nodes pass MaxLen as their digit count. Variable numeric nodes pass
        /// Data.Length, separator included, which is the same figure written in the auxiliary
        /// section.
        /// </summary>
        private void _encodeFixedData(PackNodeList elist, BitStream bs)
        {
            elist.EnumerateFixedLenNodes((idx, node, eNode, cNode) =>
                {
                    int numLen = eNode.Data.Length;

                    if (cNode.MaxLen == cNode.MinLen)
                        numLen = cNode.MaxLen;

                    EncodeHelper.Instance.EncodeK10NumericNode(bs, eNode.Data, numLen, cNode.MaxLen == cNode.MinLen);
                });
        }

        /// <summary>
        /// Joins the variable-length alphanumeric values in enumeration order and encodes them as
        /// one block. Nothing is written when there are none, and the decoder reads the block only
        /// when AlphaNumericNodeCount is non-zero.
        /// </summary>
        private void _encodeAlphaNumericVarLenData(PackNodeList elist, BitStream bs)
        {
            string resData = "";
            elist.EnumerateAlphaNumericNodes((idx, node, eNode, cNode) =>
            {
                 if (cNode.MaxLen != cNode.MinLen && 
                     cNode.Charset == PackedObjectIDTableRowConstarint.ConstraintCharset.AlphaNumeric)
                    resData += eNode.Data;
            });
            if (!String.IsNullOrEmpty(resData))
                EncodeHelper.Instance.AlphaNumericVarLenEncode(bs, resData);
        }


        #region Кодирование

        public override byte[] Encode(bool alignToWords)
        {
            BitStream bs = new BitStream();

            // Builds the entries from the current AI values; the encoded entry count and ID order
            // come from this list.
            PackNodeList elist = CreateEncodingList();

            if (Api.Static_DetailedLog)
            {
                Log.Write(String.Format("Encoding nodes : {0}", elist.Count));
                
                foreach (PackedEncNode n in elist)
                {
                    Log.Write(n.BaseRow.Name + ": ");
                    if (n.Nodes.Count <= 0)
                        Log.Write("no data");
                    else
                        Log.Write("Data: " + n.Nodes[0].Ai.ToString() + " " + n.Nodes[0].Data);
                }
            }
  

            // Runs before any section is written, so numeric values lose trailing fractional zeros
            // before their lengths and decimal positions are taken. The change is made in place,
            // so the stored AI values change too.
            ClearTrailingZeros(elist);

            // Section order here must match DecodeInt exactly, because no field is tagged in the
            // stream.
            _encodeIDVals(elist, bs);
            _encodeSecondaryIds(elist, bs);
            _encodeAux(elist, bs);
            _encodeFixedData(elist, bs);
            _encodeAlphaNumericVarLenData(elist, bs);

            // Counts the body bits, the entry count as EBV with parameter 3, and the padding flag,
            // then adjusts for the EBV length field through RecalcTotalBitLenWithEBV6Length. The
            // fixed first byte and the eight trailing zero bits are not in this count.
            int bitLen = bs.Length + EncodeHelper.Instance.GetEBVValueLength(elist.Count - 1, 3) + 1;
            bitLen = EncodeHelper.Instance.RecalcTotalBitLenWithEBV6Length(bitLen);

            int byteLen = bitLen / 8;

            bool hasPadding = false;

            // When the length is not a whole number of bytes, a 1 marker and then zeros fill the
            // last byte. bitLen 61 gives 61 % 8 = 5, so one 1 and 7 − 5 = 2 zeros reach 64 bits,
            // and byteLen becomes 8.
            if (bitLen % 8 != 0)
            {
                hasPadding = true;
                byteLen++;
                bs.Write(true);
                for (int i = 0; i < 7 - bitLen % 8; i++)
                    bs.Write(0, 1);
                bitLen = 8 * byteLen;
            }
            else
                hasPadding = false;

            // The final stream is the fixed first byte, the byte length, the padding flag and the
            // entry count minus one, followed by the body copied bit by bit and then eight zero
            // bits.
            BitStream bs2 = new BitStream();
            bs2.Write(0x89,8);
            EncodeHelper.Instance.EncodeEBVValue(bs2, byteLen, 6);
            bs2.Write(hasPadding);
            EncodeHelper.Instance.EncodeEBVValue(bs2, elist.Count - 1, 3);
            for (int i = 0; i < bs.Length; i++)
            {
                if (bs[i])
                    bs2.Write(1,1);
                else
                    bs2.Write(0,1);
            }
            bs2.Write(0,8);

            byte[] res = null;
            if (alignToWords)
                res = bs2.ToDoubleBytesArray();
            else
                res = bs2.ToBytesArray();
            return res;
        }

        #endregion

        #region Вспомогательные функции для убирания "хвостов" с нулями

        /// <summary>
        /// Applies the string version in place to each node that has a numeric constraint.
        /// </summary>
        private static void ClearTrailingZeros(PackNodeList list)
        {
            list.EnumerateAllConstrained((idx, node, n, cNode) =>
            {
                if (cNode.Charset == PackedObjectIDTableRowConstarint.ConstraintCharset.Numeric)
                    n.Data = ClearTrailingZeros(n.Data);
            });
        }

        /// <summary>
        /// Trims zeros after a decimal separator, then the separator itself if it is left bare.
        /// "12.500" gives "12.5", "12.00" gives "12" and "0.0" gives "0". A value without a
        /// separator is untouched, so "1200" stays as it is.
        /// </summary>
        private static string ClearTrailingZeros(string s)
        {
            int pos = s.IndexOf('.');
            if (pos < 0)
                pos = s.IndexOf(',');
            if (pos < 0)
                return s;

            int i = s.Length - 1;
            for (; i >= 0; i--)
            {
                if (s[i] != '0')
                    break;
            }
            if (i < 0)
                return "0";

            if (s[i] == '.' || s[i] == ',')
                i--;

            // Only a value such as ".000" ends up here, and it becomes "0".
            if (i < 0)
                return "0";

            return s.Substring(0, i + 1);
        }

        #endregion

        #region Декодирование

        #region Chunks

        /// <summary>
        /// Mirror of _encodeBaseTableSecIDs. For a single-AI entry on a slash-separated row it
        /// reads the index before the %x test, as the encoder writes it. On the %x path it replaces
        /// the node's AI with the row's AI at that index and stores the decimal position for
        /// _decodeFixedData.
        /// </summary>
        private static bool _decodeBaseTableSecIDs(PackedEncNode node, BitStream bs)
        {
            if (node.Nodes.Count != 1) return false;

            string[] fmtValArr = node.BaseRow.IdString.Split(new char[]{'/'});

            if (fmtValArr.Length < 2) return false;
            

            int bitLen =
                EncodeHelper.Instance.GetMinBitLengthForRange(node.BaseRow.Constraint.ConstraintCount);
            int aiIndex = (int)bs.Read(bitLen);

            if (aiIndex < 0) return false;

            if (aiIndex >= fmtValArr.Length) return false;
            if (fmtValArr[aiIndex].IndexOf("%x") < 0) return false;

            PackedObjectIDTableRowConstarint.ConstraintNodeList cNodeList = node.BaseRow.Constraint.GetConstraint(aiIndex);
            if (cNodeList == null) return false;
            if (cNodeList.Count != 1) return false;

            PackedObjectIDTableRowConstarint.ConstraintNode cNode = cNodeList[0];

            if (cNode.MaxLen != cNode.MinLen)
                throw new Exception("Base table row constraint alternative does not support variable length fields");

            ApplicationIndentifier ai = EANUCC.GetAiFromFindStr(node.BaseRow.GetAI(aiIndex));

            node.Nodes[0].Ai = ai;

            int valPos = EncodeHelper.Instance.GetMinBitLengthForRange(cNode.MaxLen);

            int decPos = (int)bs.Read(valPos);
            
            node.Nodes[0].DecData.DecimalPoint = decPos;

            return true;
        }

        /// <summary>
        /// Rebuilds the entries from IDs. ListCount / 2 pairs are split by MaxEntriesCount using /
        /// and %, so with 90, the value 462 gives 5 and 12. One single ID follows when ListCount is
        /// odd.
        /// </summary>
        private static PackNodeList _decodeEncNodeListByIDList(IDLPOHeader idlpoHeader, BitStream bs)
        {
            PackNodeList result = new PackNodeList();

            int nodeCount = idlpoHeader.ListCount / 2;

            PackedObjectIDTable.IDValueSizeInfo sizeInfo = PackedObjectIDTable.BaseTable.GetSizeInfo();

            for (int i = 0; i < nodeCount; i++)
            {
                int val = (int)bs.Read(sizeInfo.DoubleIDBitSize);
                int setValue = val / sizeInfo.MaxEntriesCount;
                result.Add(_decodeNodeFromIdValue(setValue));
                setValue = val % sizeInfo.MaxEntriesCount;
                result.Add(_decodeNodeFromIdValue(setValue));
            }
            int remVal = idlpoHeader.ListCount % 2;
            for (int i = 0; i < remVal; i++)
            {
                int val = (int)bs.Read(sizeInfo.SingleIDBitSize);
                result.Add(_decodeNodeFromIdValue(val));
            }
            return result;
        }

        /// <summary>
        /// Must run right after the ID list is decoded. Each entry's first AI is only the base
        /// row's first AI until this step replaces it with the AI named by the secondary row. Later
        /// sections look up constraints by that AI.
        /// </summary>
        private static void _decodeSecondaryIDs(PackNodeList result, BitStream bs)
        {
            foreach (PackedEncNode node in result)
            {
                if (_decodeBaseTableSecIDs(node, bs))
                    continue;
                string secTableId = node.BaseRow.GetSecondaryTableID();

                if (String.IsNullOrEmpty(secTableId))
                    continue; // Одинарная таблица EID

                PackedObjectIDTable secTable = PackedObjectIDTable.FindIdTableById(secTableId);

                if (secTable == null)
                    throw new Exception(String.Format("Secondary ID Table = {0} not supported", secTableId));


                // Read in the same width the encoder used, the secondary table's IDBitSize.
                int secId = (int)bs.Read(secTable.IDBitSize);

                PackedObjectIDTableRow secRow = secTable.FindRowByIDVal(secId);
                if (secRow == null)
                    throw new Exception(String.Format("Secondary Table {0} does not contain ID = {1}", secTableId, secId));

                // Replaces the provisional AI, so that GetLowEncodingRow later finds this
                // secondary row.
                node.Nodes[0].Ai = GetAiFromFindStr(secRow.GetAI(0));

                if (secRow.Constraint.ConstraintCount != 1)
                    throw new Exception("Invalid Secondary ID Table format string");

                if (secRow.IsVariableLength)
                {
                    PackedObjectIDTableRowConstarint.ConstraintNodeList cNodes = secRow.Constraint.GetConstraint(secRow.GetAI(0));

                    if (cNodes == null)
                        throw new Exception(String.Format("Invalid secondary ID Table '{0}'", secTable.KText1));

                    for (int i = 0; i < cNodes.Count; i++)
                    {
                        PackedObjectIDTableRowConstarint.ConstraintNode cNode = cNodes[i];
                        if (i >= node.Nodes.Count)
                            continue;

                        int bitSize = EncodeHelper.Instance.GetMinBitLengthForRange(cNode.MaxLen);
                        int decPos = (int)bs.Read(bitSize);

                        // Stores the decimal position that _decodeFixedData passes to the numeric
                        // decoder.
                        node.Nodes[i].DecData.SecondaryID = secId;
                        node.Nodes[i].DecData.DecimalPoint = decPos;
                    }
                }
            }
        }

        /// <summary>
        /// Discards the leading bit. It then reads lengths into DecData.AuxLength for the same
        /// nodes _encodeAux wrote, skipping the last alphanumeric one. The node count depends on
        /// AIs fixed by _decodeSecondaryIDs, which is why that step comes first.
        /// </summary>
        private static void _decodeAux(PackNodeList elist, BitStream bs)
        {
	        bs.Read();
            int anSectionCount = elist.AlphaNumericNodeCount;
            int encodedAuxSecionCount = 0;
       
            elist.EnumerateAUXNodes((idx, node, eNode, cNode) =>
            {
                if (cNode.Charset == PackedObjectIDTableRowConstarint.ConstraintCharset.AlphaNumeric)
                {
                    if (encodedAuxSecionCount >= anSectionCount - 1)
                        return;
                    encodedAuxSecionCount++;
                }
                
                eNode.DecData.AuxLength = EncodeHelper.Instance.AUXDecodeLength(bs, cNode.MinLen, cNode.MaxLen);
 

            });
        }

        /// <summary>
        /// Fixed-length nodes still have AuxLength 0, since no length was read for them, and they
        /// rely on MaxLen. Variable numeric nodes use their auxiliary length and decimal position.
        /// </summary>
        private static void _decodeFixedData(PackNodeList elist, BitStream bs)
        {
            elist.EnumerateFixedLenNodes(
                (idx, node, eNode, cNode) =>
                {

                    eNode.Data = EncodeHelper.Instance.DecodeK10NumericNode(eNode.DecData.AuxLength, eNode.DecData.DecimalPoint,
                                                                            cNode.MaxLen, bs);
                    
                    return;
                });
        }

        /// <summary>
        /// Декодирова данных переменной длинны.
        /// </summary>
        private static void _decodeAlphaNumericVarLenData(IDLPOHeader header, PackNodeList elist, BitStream bs)
        {
            // Splits the single decoded block. Each alphanumeric field except the last takes
            // AuxLength characters, and the last takes the remainder. For example, "ABCDEF" with a
            // first length of 2 gives "AB" and "CDEF".
            int nodesCount = elist.AlphaNumericNodeCount;

            if (nodesCount == 0)
                return;

            string allANData = EncodeHelper.Instance.AlphaNumericVarLenDecode(bs);

            elist.EnumerateAlphaNumericNodes(
                (idx, node, eNode, cNode) =>
                {

                    if (idx == nodesCount - 1)
                    {
                        eNode.Data = allANData;
                        return;
                    }


                    eNode.Data = allANData.Substring(0, eNode.DecData.AuxLength);
                    allANData = allANData.Substring(eNode.DecData.AuxLength);
                });
        }

#endregion

        /// <summary>
        /// Tries the stream as given first. On any exception it retries with a copy that lacks the
        /// last byte. The copy is made before the first attempt, so reading done by that attempt
        /// does not affect the retry.
        /// </summary>
        public static EANUCC Decode(BitStream bs, Afi afi)
        {
            byte[] bytes = bs.ToBytesArray();
            byte[] decBytes = new byte[bytes.Length-1];
            Array.Copy(bytes, decBytes, decBytes.Length);
            BitStream decBs = new BitStream( decBytes);
            try
            {
                return EANUCC.DecodeInt(bs, afi);

            }
            catch (Exception)
            {
                return EANUCC.DecodeInt(decBs, afi);
            }
        }


        /// <summary>
        /// Checks the access-method and data-format fields of the first byte, then reads the
        /// sections in the order Encode wrote them. Nothing after the alphanumeric block is read.
        /// </summary>
        public static EANUCC DecodeInt(BitStream bs, Afi afi)
        {
            MemoryBank.BinaryCoding.DSFID dsfid = _decodeDSFID(bs);
            if (dsfid.AccessMethod != DSFID.AccessMethod.SelfMappingTag || dsfid.DataFormat != DSFID.DataFormat.EanUcc)
                throw new Exception("Unsupported EANUCC DSFID field");

            IDLPOHeader idlpoHeader = IDLPOHeader.Decode(bs);

            PackNodeList result = _decodeEncNodeListByIDList(idlpoHeader, bs);

            _decodeSecondaryIDs(result, bs);
            _decodeAux(result, bs);
            _decodeFixedData(result, bs);
            _decodeAlphaNumericVarLenData(idlpoHeader, result, bs);

            // Values are added through SetAI in entry order, so a repeated AI keeps its first
            // position but takes the later value.
            EANUCC ean = new EANUCC(afi);

            foreach (PackedEncNode n in result)
            {
                foreach (EncNode c in n.Nodes)
                {
                    ean.SetAI(c.Ai, c.Data);
                }
            }
            return ean;

        }

        /// <summary>
        /// Reads eight bits: 2 for the access method, 1 that is skipped, and 5 for the data format.
        /// </summary>
        private static MemoryBank.BinaryCoding.DSFID _decodeDSFID(BitStream bs)
        {
            MemoryBank.BinaryCoding.DSFID dsfid = new MemoryBank.BinaryCoding.DSFID();
            dsfid.AccessMethod = (DSFID.AccessMethod)bs.Read(2);
            bs.Read();
            dsfid.DataFormat = (DSFID.DataFormat)bs.Read(5);
            return dsfid;
        }

        /// <summary>
        /// Creates placeholder nodes with empty data. A single node holds the row's first AI,
        /// unless the row is one of the combined rows; then there is one node per AI of its
        /// combined list, in the order CreateEncodingList used. The match is by reference, so it
        /// depends on the table returning the same row objects.
        /// </summary>
        private static PackedEncNode _decodeNodeFromIdValue(int idValue)
        {
            PackedObjectIDTableRow row = PackedObjectIDTable.BaseTable.FindRowByIDVal(idValue);

            if (row == null)
                throw new Exception(String.Format("Unsupported ID value = {0}", idValue));

            ApplicationIndentifier ai = GetAiFromFindStr(row.GetAI(0));

            List<EncNode> encList = new List<EncNode>() { new EncNode() { Ai = ai, Data = "" } };
            foreach (PackedObjectIDTableRow combRow in PackedObjectIDTable.BaseTable.GetCombinedRows())
            {
                if (combRow != row)
                    continue;
                encList.Clear();
                foreach (string aiStr in row.GetCombinedAiList())
                    encList.Add(new EncNode() { Ai = GetAiFromFindStr(aiStr), Data = "" });
                break;
            }
            return new PackedEncNode() { BaseRow = row, Nodes = encList };
        }

        #endregion

        /// <summary>
        /// Peeks at the first eight bits and reports whether they carry the expected access method
        /// and data format. ReadOffset is restored in finally on every path, so the caller can
        /// decode from the same position.
        /// </summary>
        public static bool IsEANUCC_Header(BitStream bs)
        {
            int curBsPos = bs.ReadOffset;
            try
            {
                MemoryBank.BinaryCoding.DSFID dsfid = _decodeDSFID(bs);

                if (dsfid.AccessMethod != DSFID.AccessMethod.SelfMappingTag || dsfid.DataFormat != DSFID.DataFormat.EanUcc)
                    throw new Exception("Unsupported EANUCC DSFID field");
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                bs.ReadOffset = curBsPos;
            }
        }

        #region IUiiInfo
        /// <summary>
        /// Gives an empty string when the object is valid, otherwise ErrorString.
        /// </summary>
        public override string GetEncodedDataDescription()
        {
            if (IsValid)
                return "";
            else
                return ErrorString;
        }
        #endregion
    }
}
