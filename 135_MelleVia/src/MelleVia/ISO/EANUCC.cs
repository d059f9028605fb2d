/*
 * Converts a set of numbered data fields (AI codes with string values) to and from a packed bit
 * layout for tag memory. Values live in `_idMap` and `_idList` through `SetAI` and `GetAI`, and
 * typed properties are built on top of them. `Encode` groups the fields into entries from the base
 * ID table, then writes several sections in turn: ID values, secondary IDs and decimal positions,
 * aux lengths, numeric data and one joined alphanumeric string. It also adds a byte-count, padding
 * and entry-count header. `DecodeInt` reads the same sections in the same order, and each step's
 * results (replaced AIs, aux lengths) are needed to parse the next, so step order and bit widths
 * must match on both sides. The `PackNodeList` enumerators define the visiting order both
 * directions share.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MemoryBank.BinaryCoding;
using Alnotor.Barcoding;
using Alnotor.DataCollection;
using MelleVia.PackedObjects;

namespace MelleVia.ISO
{
    /// <summary>
    /// Tag containing encoded by EANUCC way data (ISO 18000-63). This class must be used on passive tags.
    /// </summary>
    /// <remarks>
    /// It is a compact version of ISO 15962. Not all UII features are supported. Only one or no DSFID can be defined in the tag. Data fields supported: A/N and numberic with fixed length.
    /// Numeric data fields supported only with length up to 15 digits. Also there are some limitations to link UII points with one another.
    /// See also: ISO/IEC 18000-63 "Annex M ISO/IEC 15962 Data Format for Self-Mapping Tags".
    /// </remarks>
    public class EANUCC : Uii
    { 
        /// <summary>
        /// Holds one AI code and its string value. The same instance sits in both `_idMap` and
        /// `_idList`, so a change made through either, or through a `PackedEncNode` that references
        /// it, is seen everywhere.
        /// </summary>
        private class EncNode
        {
            /// <summary>
            /// Side data filled only while decoding: the secondary table ID, the decimal-point
            /// position read in the secondary-ID section, and the length read in the aux section.
            /// The later numeric and alphanumeric steps rely on these values to parse their bits.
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
            private int _ai;
            public int Ai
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
            private DecodingData _decData;
            /// <summary>
            /// Created on first access, so reading `DecData` never returns null; the encoding
            /// methods here never touch it.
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
        /// One entry of the encoded ID list: the base-table row whose ID value is written, and the
        /// AI nodes it covers. These are either all AIs of a combined row, in the row's order, or a
        /// single AI.
        /// </summary>
        private class PackedEncNode
        {
            private PackedObjectIDTableRow _baseRow;
            public PackedObjectIDTableRow BaseRow
            {
                get { return _baseRow; }
                set { _baseRow = value; }
            }

            public List<EncNode> Nodes
            {
                get { return _encNodes; }
                set { _encNodes = value; }
            }

            /// <summary>
            /// Chooses the row whose constraints describe the data layout. Rows without a secondary
            /// table ID use `BaseRow` itself; otherwise the secondary table is searched by the
            /// first node's AI string. While decoding, that AI is correct only after
            /// `_decodeSecondaryIDs` has replaced it, so every enumeration that calls this must run
            /// after that step.
            /// </summary>
            public PackedObjectIDTableRow GetLowEncodingRow()
            {
                PackedObjectIDTableRow parentRow = null;
                var secondaryIDTable = BaseRow.GetSecondaryTableID();
                if (String.IsNullOrEmpty(secondaryIDTable))
                    parentRow = BaseRow;
                else
                {
                    PackedObjectIDTable parentIdTable = PackedObjectIDTable.FindIdTableById(secondaryIDTable);
                    if (parentIdTable == null)
                        throw new Exception(String.Format("Secondary ID Table = {0} not supported", secondaryIDTable));
                    // Only `Nodes[0]` is used for the lookup. A missing table or row throws
                    // instead of falling back to `BaseRow`.
                    String aiStr = GetAiStrToFind(Nodes[0].Ai);
                    parentRow = parentIdTable.FindRowByAiString(aiStr);
                }
                if (parentRow == null)
                    throw new Exception("No row data");
                return parentRow;
            }

            /// <summary>
            /// Information for encoding AI data
            /// </summary>
            private List<EncNode> _encNodes = new List<EncNode>();
        }

        /// <summary>
        /// Header fields that follow the DSFID byte: the byte count written by `Encode`, whether a
        /// padding run was appended, and the number of ID-list entries.
        /// </summary>
        private class IDLPOHeader
        {
            private int _length;
            public int Length
            {
                get { return _length; }
                set { _length = value; }
            }

            private bool _hasPadding;
            public bool HasPadding
            {
                get { return _hasPadding; }
                set { _hasPadding = value; }
            }

            private int _listCount;
            public int ListCount
            {
                get { return _listCount; }
                set { _listCount = value; }
            }

            /// <summary>
            /// Counts the data bits covered by the header. With padding, it walks back from the
            /// last bit and drops every bit up to and including the first set bit, which is the 1
            /// that `Encode` writes before its zero fill. Example: `Length` 3 gives 32 bits; if
            /// bits 31 and 30 are 0 and bit 29 is 1, the result is 29.
            /// </summary>
            public int GetTotalBits(BitStream bs)
            {
                int totalBits = Length * 8 + 8;
                int totalDataBits = totalBits;
                if (HasPadding)
                {
                    for (int i= totalBits - 1; i >= 0; i--)
                    {
                        totalDataBits--;
                        if (bs[i])
                            break;
                    }
                }
                return totalDataBits;
            }

            /// <summary>
            /// Reads the fields in the order `Encode` writes them after the first byte: the EBV-6
            /// byte count, one padding-flag bit, then the EBV-3 entry count. The count is stored
            /// minus one, so a stored 0 means one entry.
            /// </summary>
            public static IDLPOHeader Decode(BitStream bs)
            {
                return new IDLPOHeader()
                {
                    Length = (int)EncodeHelper.Instance.DecodeEBVValue(bs, 6),
                    HasPadding = bs.Read(),
                    ListCount = (int)EncodeHelper.Instance.DecodeEBVValue(bs, 3) + 1
                };
            }
        }

        /// <summary>
        /// Ordered list of entries. Its order fixes how IDs are paired and the order in which every
        /// section is written and read, so encoding and decoding must build it in matching order.
        /// </summary>
        private class PackNodeList : List<PackedEncNode>
        {
            public delegate void EnumNodes(int idx, PackedEncNode node, EncNode eNode, PackedObjectIDTableRowConstarint.ConstraintNode cNode);

            /// <summary>
            /// Visits every constraint node of every AI in list order, numbering the visits across
            /// the whole list. Constraints come from `GetLowEncodingRow`, so a secondary-table row
            /// takes the place of the base row. AIs with a null or empty constraint list are
            /// skipped and do not advance the count.
            /// </summary>
            public void EnumerateAllConstrained(EnumNodes visitDelegate)
            {
                int idx = 0;
                foreach (var node in this)
                {
                    PackedObjectIDTableRow parentRow = node.GetLowEncodingRow();
                    foreach (var enode in node.Nodes)
                    {
                        String aiStr = GetAiStrToFind(enode.Ai);
                        PackedObjectIDTableRowConstarint.ConstraintNodeList cnl = parentRow.Constraint.GetConstraint(aiStr);
                        if ((cnl == null) || (cnl.Count == 0))
                            continue;
                        for (int cidx = 0; cidx < cnl.Count; cidx++)
                        {
                            PackedObjectIDTableRowConstarint.ConstraintNode cNode = cnl[cidx];
                            visitDelegate(idx, node, enode, cNode);
                            idx++;
                        }
                    }
                }
            }

            /// <summary>
            /// Keeps only variable-length alphanumeric constraints and renumbers them from zero, so
            /// the last one has index count minus one. `_decodeAlphaNumericVarLenData` relies on
            /// that index to give the last field the remaining text.
            /// </summary>
            public void EnumerateAlphaNumericNodes(EnumNodes visitDelegate)
            {
                int localIdx = 0;
                EnumerateAllConstrained(delegate(int idx, PackedEncNode pNode, EncNode eNode, PackedObjectIDTableRowConstarint.ConstraintNode cNode)
                {
                    if ((cNode.MaxLen != cNode.MinLen) && (cNode.Charset == PackedObjectIDTableRowConstarint.ConstraintCharset.AlphaNumeric))
                    {
                        visitDelegate(localIdx, pNode, eNode, cNode);
                        localIdx++;
                    }
                });
            }

            /// <summary>
            /// Keeps constraints whose `MinLen` and `MaxLen` differ, which are the fields that need
            /// an explicit length in the aux section. Example: `MinLen` 1 and `MaxLen` 20 is
            /// visited; `MinLen` 14 and `MaxLen` 14 is skipped.
            /// </summary>
            public void EnumerateAUXNodes(EnumNodes visitDelegate)
            {
                int localIdx = 0;
                EnumerateAllConstrained(delegate(int idx, PackedEncNode pNode, EncNode eNode, PackedObjectIDTableRowConstarint.ConstraintNode cNode)
                {
                    if (cNode.MinLen == cNode.MaxLen)
                        return;
                    int auxBitLength = cNode.MaxLen - cNode.MinLen + 1;
                    if (auxBitLength > 0)
                    {
                        visitDelegate(localIdx, pNode, eNode, cNode);
                        localIdx++;
                    }
                });
            }

            /// <summary>
            /// Keeps constraints that are fixed-length or numeric. Numeric fields of variable
            /// length are therefore visited here too, and their lengths come from the aux section.
            /// A fixed-length constraint that is not numeric throws.
            /// </summary>
            public void EnumerateFixedLenNodes(EnumNodes visitDelegate)
            {
                int localIdx = 0;
                EnumerateAllConstrained(delegate(int idx, PackedEncNode pNode, EncNode eNode, PackedObjectIDTableRowConstarint.ConstraintNode cNode)
                {
                    if ((cNode.MaxLen == cNode.MinLen) || cNode.Charset == PackedObjectIDTableRowConstarint.ConstraintCharset.Numeric)
                    {
                        if (cNode.Charset != PackedObjectIDTableRowConstarint.ConstraintCharset.Numeric)
                            throw new InvalidOperationException(LR.Get("A/N encoding of fixed-length data is not implemented"));                        
                        visitDelegate(localIdx, pNode, eNode, cNode);
                        localIdx++;
                    }
                });
            }

            /// <summary>
            /// Counts the nodes `EnumerateAlphaNumericNodes` would visit by running the full
            /// enumeration, table lookups included, on each read.
            /// </summary>
            public int AlphaNumericNodeCount
            {
                get
                {
                    int result = 0;
                    EnumerateAlphaNumericNodes(delegate(int idx, PackedEncNode pNode, EncNode eNode, PackedObjectIDTableRowConstarint.ConstraintNode cNode)
                    {
                       result++;
                    });
                    return result;
                }
            }
        }

        /// <summary>
        /// When non-null, `SelectedProduct` returns this without running a search.
        /// </summary>
        private Warehouse.PackedProduct findedProduct;

        /// <summary>
        /// Lookup by AI code. `_idList` holds the same nodes in insertion order, which sets the
        /// `ToString` output and the order of single-AI entries in the encoded list. Both
        /// collections must be changed together, as `SetAI` and `RemoveAi` do.
        /// </summary>
        private Dictionary<int, EncNode> _idMap = new Dictionary<int, EncNode>();
        private List<EncNode> _idList = new List<EncNode>();

        public EANUCC() : this((Afi)0) { }

        /// <summary>
        /// Initializes a new instance of EANUCC tag with specified AFI byte value.
        /// </summary>
        /// <param name="afi">AFI byte value to set after the tag initialization.</param>
        public EANUCC(Afi afi)
            : base(afi)
        {
        }

        /// <summary>
        /// UPC of product
        /// </summary>
        public string Upc
        {
            // Tries sources in order: a UPC derived from `GTIN`, then from the first 14 characters
            // of `GCTIN`, then the `Marking` value, and finally an empty string. The `GCTIN`
            // branch needs at least 14 characters, which the `GCTIN` setter ensures by padding to
            // 18.
            get
            {
                string result = Alnotor.Barcoding.Ean128.UPCfromGTIN(this.GTIN);
                if (!String.IsNullOrEmpty(result)) 
                    return result;

                if (!String.IsNullOrEmpty(this.GCTIN))
                {
                    result = Alnotor.Barcoding.Ean128.UPCfromGTIN(this.GCTIN.Substring(0, 14));
                    if (!String.IsNullOrEmpty(result))
                        return result;
                }

                if (!string.IsNullOrEmpty(this.Marking))
                    return this.Marking;
                return "";
            }
        }

        /// <summary>
        /// GTIN (aka UPC) of a product. Can be received as an RFID label or as a barcode. Can have only up to 14 characters.
        /// Invalid data length or characters may result in data loss because of the packed structure of a data.
        /// </summary>
        /// <value>Global Trade Item Number to set.</value>
        [RfidFieldAttribute(RfidBankId.EPC)]
        public string GTIN 
        {
            get
            {
                return GetAI(1);
            }
            set
            {
                // An empty or null value deletes AI 1 instead of storing an empty string, so the
                // getter then returns "" through `GetAI`'s missing-key path.
                if (string.IsNullOrEmpty(value))
                {
                    RemoveAi(1);
                    return;
                }

                if (value.Length > 14)
                    throw new Exception(LR.Get("The GTIN field has an invalid length"));
                // Left-pads with zeros so shorter codes stay right-aligned; e.g. "12345" is stored
                // as "00000000012345". A value of exactly 14 characters is kept as is.
                string fVal = value.PadLeft(14, '0');
                SetAI(1, fVal);
            }
        }

        /// <summary>
        /// Same as GTIN
        /// </summary>
        [RfidFieldAttribute(RfidBankId.EPC)]
        public string GCTIN
        {
            get
            {
                // Values set through this property are 18 characters long. `Upc` uses the first
                // 14, and `NumberOfComponent` and `TotalNumberOfComponents` read the last four.
                return GetAI(8006);
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    RemoveAi(8006);
                    return;
                }

                if (value.Length > 18)
                    throw new Exception(LR.Get("The GCTIN field has an invalid length."));
                // Pads to 18 with leading zeros, e.g. "123" becomes fifteen zeros followed by
                // "123".
                string fVal = value.PadLeft(18, '0');
                SetAI(8006, fVal);
            }
        }

        public int NumberOfComponent
        {
            get
            {
                // Reads the 15th and 16th characters; for a value ending in "0205" this gives 2.
                // Values shorter than 18 characters, or non-digit text there, give 0 because parse
                // failures are caught.
                var myGCTin = this.GCTIN;
                if (String.IsNullOrEmpty(myGCTin) || myGCTin.Length < 18)
                    return 0;

                try
                {
                    return int.Parse(myGCTin.Substring(14, 2));
                }
                catch
                {
                    return 0;
                }
            }
        }

        public int TotalNumberOfComponents
        {
            get
            {
                // Reads the last two characters; for a value ending in "0205" this gives 5.
                var myGCTin = this.GCTIN;
                if (String.IsNullOrEmpty(myGCTin) || myGCTin.Length < 18)
                    return 0;

                try
                {
                    return int.Parse(myGCTin.Substring(16, 2));
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Unique serial number of the product. Can be received as an RFID label or as a barcode. Can have up to 20 characters. 
        /// Data beyond this length may result in data loss because of the packed structure of a data.
        /// </summary>
        /// <value>Serial number to set.</value>
        [RfidFieldAttribute(RfidBankId.EPC)]
        public string Serial
        {
            get
            {
                return GetAI(21);
            }
            set
            {
                // An empty or null value removes AI 21. Any other value is stored without a length
                // check.
                if (string.IsNullOrEmpty(value))
                {
                    RemoveAi(21);
                    return;
                }
                SetAI(21, value);
            }
        }

        /// <summary>
        /// A missing AI comes back from `GetAI` as "", which this maps to 0 instead of attempting a
        /// conversion.
        /// </summary>
        private decimal _getDecimalField(string val)
        {
            if (string.IsNullOrEmpty(val))
                return 0m;

            return Convertion.ToDecimal(val);
        }

        [RfidFieldAttribute(RfidBankId.EPC)]
        public decimal GrossWeightInKg
        {
            get
            {
                return _getDecimalField(GetAI(330));
            }
            set
            {
                // Setting 0 removes AI 330, so 0 and "not set" read back the same.
                if (value == 0)
                {
                    RemoveAi(330);
                    return;
                }
                // Stored as text through `Convertion.ToString`. `Encode` later trims trailing
                // fractional zeros in place, e.g. "2.50" becomes "2.5".
                SetAI(330, Convertion.ToString(value));
            }
        }

        [RfidFieldAttribute(RfidBankId.EPC)]
        public decimal WeightInKg
        {
            get
            {
                return _getDecimalField(GetAI(310));
            }
            set
            {
                if (value == 0)
                {
                    RemoveAi(310);
                    return;
                }
                SetAI(310, Convertion.ToString(value));
            }
        }

        [RfidFieldAttribute(RfidBankId.EPC)]
        public decimal LengthInMeters
        {
            get
            {
                return _getDecimalField(GetAI(311));
            }
            set
            {
                if (value == 0)
                {
                    RemoveAi(311);
                    return;
                }
                SetAI(311, Convertion.ToString(value));
            }
        }

        [RfidFieldAttribute(RfidBankId.EPC)]
        public decimal VolumeInLiters
        {
            get
            {
                return _getDecimalField(GetAI(315));
            }
            set
            {
                if (value == 0)
                {
                    RemoveAi(315);
                    return;
                }
                SetAI(315, Convertion.ToString(value));
            }
        }

        [RfidFieldAttribute(RfidBankId.EPC)]
        public int Qty30
        {
            get
            {
                // A missing AI reads as 0; stored text that is not an integer makes `int.Parse`
                // throw.
                string qty = GetAI(30);
                if (string.IsNullOrEmpty(qty))
                    return 0;
                return int.Parse(qty);
            }
            set
            {
                // As with the weight properties, 0 deletes the AI rather than storing "0".
                if (value == 0)
                {
                    RemoveAi(30);
                    return;
                }
                SetAI(30, Convertion.ToString(value));
            }
        }

        [RfidFieldAttribute(RfidBankId.EPC)]
        public string Marking
        {
            get
            {
                return GetAI(240);
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    RemoveAi(240);
                    return;
                }
                SetAI(240, value);
            }
        }

        /// <summary>
        /// Get short name of an UII type.
        /// </summary>
        /// <returns>String containing short name of an UII type.</returns>
        public override string GetTypeName()
        {
            return "EANUCC";
        }

        /// <summary>
        /// Always null for this type; the stored AI values are available through `ToString` and
        /// `GetAI`.
        /// </summary>
        public override string Value
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a <see cref="string"/> with filled values of all Application identefiers. 
        /// </summary>
        /// <returns>
        /// A <see cref="string"/> containing all AI defined in this object.
        /// </returns>
        public override string ToString()
        {
            // Output follows insertion order in `_idList`. For example, AI 1 with "00000000012345"
            // and AI 21 with "A1" give "(1)00000000012345(21)A1".
            StringBuilder sb = new StringBuilder();
            foreach (var aiNode in _idList)
            {
                string k = aiNode.Ai.ToString();
                string v = aiNode.Data;
                sb.Append(String.Format("({0}){1}", k, v));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Set value for an Application Identifier code.
        /// </summary>
        /// <param name="ai">AI code to set (just a number, like '90' but not like '(90)' or '90n').</param>
        /// <param name="value">Value of an AI to set.</param>
        public void SetAI(int ai, string value)
        {
            // An existing AI has its value replaced in place and keeps its position in `_idList`;
            // a new AI is appended. Empty strings are stored, and `CreateEncodingList` skips them
            // when encoding.
            EncNode node = null;      
            if (_idMap.ContainsKey(ai))
            {
                node = _idMap[ai];
                node.Data = value;
                return;
            }
            node = new EncNode() { Ai = ai, Data = value };
            _idList.Add(node);
            _idMap[ai] = node;
        }

        /// <summary>
        /// Get an Application Identifier value.   
        /// </summary>
        /// <param name="ai">Application identifier code, like "91" but not like "(91)".</param>
        /// <returns>Value of an AI.</returns>
        public string GetAI(int ai)
        {            
            EncNode node = null;
            if (!_idMap.TryGetValue(ai, out node))
                return "";
            return node.Data;
        }

        /// <summary>
        /// Set value for an Application Identifier code.
        /// </summary>
        /// <param name="aiString">AI code to set (just a number, like '90' but not like '(90)' or '90n').</param>
        /// <param name="value">Value of an AI to set.</param>
        public void SetAIValue(string aiString, string value)
        {
            EncNode node = null;
            // `Int32.Parse` makes text such as "(90)" throw `FormatException`, and leading zeros
            // are dropped, so "01" and "1" address the same AI.
            int ai = Int32.Parse(aiString);
            if (_idMap.ContainsKey(ai))
            {
                node = _idMap[ai];
                node.Data = value;
                return;
            }
            node = new EncNode() { Ai = ai, Data = value };
            _idList.Add(node);
            _idMap[ai] = node;
        }


        /// <summary>
        /// Get an Application Identifier value.   
        /// </summary>
        /// <param name="aiString">Application identifier code, like "91" but not like "(91)".</param>
        /// <returns>Value of an AI.</returns>
        public string GetAIValue(string aiString)
        {
            EncNode node = null;
            // Parses the same way as `SetAIValue`, so "01" reads AI 1.
            int ai = Int32.Parse(aiString);
            if (!_idMap.TryGetValue(ai, out node))
                return "";
            return node.Data;
        }

        public void RemoveAi(int ai)
        {
            EncNode value = null;
            // Does nothing when the AI is absent.
            if (_idMap.ContainsKey(ai))
            {
                value = _idMap[ai];
                _idMap.Remove(ai);
                _idList.Remove(value);
            }
        }

        /// <summary>
        /// Linear search comparing each stored AI's decimal string with `aiStr`; returns the first
        /// match, or null.
        /// </summary>
        private EncNode GetEncNodeByAiStr(string aiStr)
        {
            foreach (EncNode node in _idList)
            {
                string findStr = GetAiStrToFind(node.Ai);
                if (findStr == aiStr)
                    return node;
            }
            return null;
        }

        /// <summary>
        /// Table lookups use the plain decimal form of the AI, so AI 1 is searched as "1", not
        /// "01".
        /// </summary>
        private static string GetAiStrToFind(int ai)
        {
            var findStr = ai.ToString();
            return findStr;
        }

        /// <summary>
        /// Drops the first two characters and then one trailing "y"; e.g. "xx3100y" becomes "3100".
        /// </summary>
        private static string GetAiStrToFindForAiName(string aiName)
        {
            string result = aiName.Substring(2);
            if (result.EndsWith("y"))
                return result.Substring(0, result.Length - 1);
            return result;
        }


        /// <summary>
        /// Removes every 'n' from a table AI string before the lookup, then takes the AI number
        /// from the returned info's `Key`. An AI the lookup does not know throws.
        /// </summary>
        private static int GetAiFromFindStr(string aiToFind)
        {
            aiToFind = aiToFind.Replace("n", "");
            AiTagInfo tagInfo = Alnotor.Barcoding.Ean128.GetAiInfo(aiToFind);
            if (tagInfo != null)
                return int.Parse(tagInfo.Key);
            throw new System.Exception("No Application identifier found for ID");      
        }

        /// <summary>
        /// Counts the characters after the first '.', or after the first ',' when there is no '.'.
        /// So "12.5" gives 1, "0,125" gives 3, and "7" or "" gives 0.
        /// </summary>
        private static int GetValueDecimalPointPosition(string value)
        {
            if (string.IsNullOrEmpty(value))
                return 0;
            var pointIndex = value.IndexOf('.');
            if (pointIndex < 0)
            {
                pointIndex = value.IndexOf(',');
                if (pointIndex < 0)
                    return 0;
            }
            return value.Length - pointIndex - 1;
        }

        /// <summary>
        /// Only '.' is removed; a ',' separator stays in the result.
        /// </summary>
        private static string GetValueWithoutDecimalPoint(string value)
        {
            if(string.IsNullOrEmpty(value))
                return "";
            return value.Replace(".", "");
        }
       
        /// <summary>
        /// Builds the entry list in two passes. First, each combined base-table row is used only if
        /// every AI in its list exists with non-empty data, and its nodes are taken in the row's
        /// order. Then every remaining non-empty AI, in `_idList` order, gets its own single-node
        /// entry from the base table; an AI with no row there throws.
        /// </summary>
        private PackNodeList CreateEncodingList()
        {
            PackNodeList result = new PackNodeList();
            List<PackedObjectIDTableRow> baseTableRowList = PackedObjectIDTable.BaseTable.GetCombinedRows();

            Dictionary<int, bool> processedAis = new Dictionary<int, bool>();

            foreach (PackedObjectIDTableRow row in baseTableRowList)
            {
                List<string> combinedAiList = row.GetCombinedAiList();
                List<EncNode> nlist = new List<EncNode>();

                foreach (string combAi in combinedAiList)
                {
                    EncNode node = GetEncNodeByAiStr(combAi);
                    // Any missing or empty AI stops collection, and the count check below then
                    // drops this row.
                    if (node == null)
                        break;
                    if (String.IsNullOrEmpty(node.Data))
                        break;
                    nlist.Add(node);
                }
                if (combinedAiList.Count != nlist.Count)
                    continue;
                result.Add(new PackedEncNode() { BaseRow = row, Nodes = nlist });

                // Marks these AIs so the second pass gives them no separate entry. `processedAis`
                // is consulted only in that second pass.
                foreach (string combAi in combinedAiList)
                {
                    EncNode node = GetEncNodeByAiStr(combAi);
                    if (node == null)
                        break;
                    if (!processedAis.ContainsKey(node.Ai))
                        processedAis[node.Ai] = true;
                }
            }

            foreach (EncNode eNode in _idList)
            {
                if (processedAis.ContainsKey(eNode.Ai))
                    continue;
                if (String.IsNullOrEmpty(eNode.Data))
                    continue;
                var findStr = GetAiStrToFind(eNode.Ai);
                var row = PackedObjectIDTable.BaseTable.FindRowByAiString(findStr);
                if (row == null)
                    throw new Exception(String.Format("No appropriate ID for AI = {0}", eNode.Ai));

                result.Add(new PackedEncNode() { BaseRow = row, Nodes = new List<EncNode>() { eNode } });
            }
            return result;
        }
        
        /// <summary>
        /// Writes entry IDs two at a time as one number, `id0*MaxEntriesCount+id1`, in
        /// `DoubleIDBitSize` bits; an odd last entry is written alone in `SingleIDBitSize` bits.
        /// Illustration with `MaxEntriesCount` 100: IDs 7 and 12 become 712, and the decoder
        /// recovers them with /100 and %100.
        /// </summary>
        private void _encodeIDVals(PackNodeList elist, BitStream bs)
        {
            PackedObjectIDTable.IDValueSizeInfo sizeInfo = PackedObjectIDTable.BaseTable.GetSizeInfo();

            int[] idval2 = new int[2];

            int idx = 0;
            foreach (PackedEncNode node in elist)
            {
                idval2[idx] = node.BaseRow.IdValue;
                idx++;
                if (idx >= 2)
                {
                    idx = 0;
                    int idpComb = idval2[0] * sizeInfo.MaxEntriesCount + idval2[1];
                    bs.Write(idpComb, sizeInfo.DoubleIDBitSize);
                }
            }
            // `idx` is 1 here only when the entry count is odd; with an even count nothing is left
            // over.
            if (idx == 1)
                bs.Write(idval2[0], sizeInfo.SingleIDBitSize);            
        }

        /// <summary>
        /// This writes the alternative index for single-AI rows whose IdString has '/'-separated
        /// alternatives, and the decimal-point position only when the chosen alternative has a
        /// "%x" marker. Otherwise it returns false, so the caller falls back to secondary-table
        /// handling. Fixed length is required here and throws otherwise.
        /// </summary>
        private bool _encodeBaseTableSecIDs(PackedEncNode node, BitStream bs)
        {
            // Only single-AI entries take this path; combined rows go on to the caller's
            // secondary-table handling.
            if (node.Nodes.Count != 1)
                return false;

            var altArr = node.BaseRow.IdString.Split('/');
            if (altArr.Length < 2)
                return false;

            var findString = GetAiStrToFind(node.Nodes[0].Ai);          

            // The decoder recovers the AI from this alternative index, replacing the placeholder
            // AI it built from the row.
            int indexInIdString = node.BaseRow.GetAIIndex(findString);
            if (indexInIdString < 0)
                return false;

            if (indexInIdString >= altArr.Length)
                return false;

            // The index width comes from `ConstraintCount`, not from `altArr.Length`. The decoder
            // uses the same expression so the widths agree.
            var indexMaxBitLen = EncodeHelper.Instance.GetMinBitLengthForRange(node.BaseRow.Constraint.ConstraintCount);
            // Written before the "%x" check, so this index is in the stream even when the method
            // then returns false.
            bs.Write(indexInIdString, indexMaxBitLen);

            var aiArrString = altArr[indexInIdString];
            var variableLenMarker = aiArrString.IndexOf("%x");
            if (variableLenMarker < 0)
                return false;

            var constraintNodeList = node.BaseRow.Constraint.GetConstraint(findString);
            if (constraintNodeList == null)
                return false;
            if (constraintNodeList.Count != 1)
                return false;

            var cNode = constraintNodeList[0];
            if (cNode.MaxLen != cNode.MinLen)
                throw new Exception("Base table row constraint alternative does not support variable length fields");
                        
            // Number of digits after the separator, e.g. 1 for "2.5" once trailing zeros are
            // trimmed.
            var decimalPointPosition = GetValueDecimalPointPosition(node.Nodes[0].Data);

            // The width is taken from the field's fixed length, so the position can range up to
            // `MaxLen`.
            bs.Write(decimalPointPosition, EncodeHelper.Instance.GetMinBitLengthForRange(cNode.MaxLen));            
            return true;
        }

        /// <summary>
        /// For each entry, first tries the base-row alternative encoding. Otherwise, for rows that
        /// name a secondary table, writes the secondary row's ID in the table's `IDBitSize` bits.
        /// For variable-length secondary rows it then writes one decimal-point position per
        /// constraint node. Entries with neither case write nothing here.
        /// </summary>
        private void _encodeSecondaryIds(PackNodeList elist, BitStream bs)
        {
            foreach (var node in elist)
            {
                // A false result can follow an already written alternative index, and the
                // secondary-table fields below then come after it.
                if (_encodeBaseTableSecIDs(node, bs))
                    continue;
                var secondaryIDTable = node.BaseRow.GetSecondaryTableID();
                if (String.IsNullOrEmpty(secondaryIDTable))
                    continue;

                var parentIdTable = PackedObjectIDTable.FindIdTableById(secondaryIDTable);

                if (parentIdTable == null)
                    throw new Exception(String.Format("Secondary ID Table = {0} not supported", secondaryIDTable));
                var findStr = GetAiStrToFind(node.Nodes[0].Ai);
                PackedObjectIDTableRow secondaryRow = parentIdTable.FindRowByAiString(findStr);
                if(secondaryRow == null)
                    throw new Exception(String.Format("Secondary Table {0} does not contain AI = {1}", secondaryIDTable, findStr));

                // The decoder reads this ID first and takes the node's AI from the row it names.
                bs.Write(secondaryRow.IdValue, parentIdTable.IDBitSize);
                if (secondaryRow.Constraint.ConstraintCount != 1)
                    throw new Exception("Invalid Secondary ID Table format string");
                
                // A fixed-layout secondary row carries no decimal positions.
                if (!secondaryRow.IsVariableLength)
                    continue;
                
                var constraintNodeList = secondaryRow.Constraint.GetConstraint(secondaryRow.GetAI(0));
                if (constraintNodeList == null)
                    throw new Exception(String.Format("Invalid secondary ID Table '{0}'", parentIdTable.KText1));
                for (int i = 0; i < constraintNodeList.Count; i++)
                {
                    PackedObjectIDTableRowConstarint.ConstraintNode aiNode = constraintNodeList[i];
                    // Constraint nodes beyond the entry's node count get no bits, and the decoder
                    // skips them the same way.
                    if (i >= node.Nodes.Count)
                        continue;
                    var decimalPointPosition = GetValueDecimalPointPosition(node.Nodes[i].Data);

                    var maxBits = EncodeHelper.Instance.GetMinBitLengthForRange(aiNode.MaxLen);
                    bs.Write(decimalPointPosition, maxBits);
                }               

            }
        }

        /// <summary>
        /// Writes a single 1 bit, which `_decodeAux` skips, then a length for each variable-length
        /// field via `AUXEncodeLength` within its `MinLen`..`MaxLen`. The last variable-length
        /// alphanumeric field gets no length because the decoder gives it whatever text remains.
        /// With three such fields, only the first two lengths are written.
        /// </summary>
        private void _encodeAux(PackNodeList elist, BitStream bs)
        {
            int anSectionCount = elist.AlphaNumericNodeCount;
            int encodedAuxSecionCount = 0;

            bs.Write(1, 1);

            elist.EnumerateAUXNodes(delegate(int idx, PackedEncNode pNode, EncNode eNode, PackedObjectIDTableRowConstarint.ConstraintNode cNode) 
            {
                if (cNode.Charset == PackedObjectIDTableRowConstarint.ConstraintCharset.AlphaNumeric)
                {
                    if (encodedAuxSecionCount >= anSectionCount - 1)
                        return;
                    encodedAuxSecionCount++;
                }
                // Variable-length numeric fields always get a length here, and the decoder passes
                // it back as `AuxLength` when reading their digits.
                EncodeHelper.Instance.AUXEncodeLength(bs, eNode.Data.Length, cNode.MinLen, cNode.MaxLen);                
            });
        }

        /// <summary>
        /// Writes digits for every fixed-length or numeric constraint in enumeration order. Fixed
        /// fields use `MaxLen` as their length; variable numeric fields use the value's actual
        /// length, the same number written in the aux section. The last argument tells the helper
        /// whether the length is fixed.
        /// </summary>
        private void _encodeFixedData(PackNodeList elist, BitStream bs)
        {
            elist.EnumerateFixedLenNodes(delegate(int idx, PackedEncNode pNode, EncNode eNode, PackedObjectIDTableRowConstarint.ConstraintNode cNode) 
            {
                var dataLength = eNode.Data.Length;
                if (cNode.MaxLen == cNode.MinLen)
                    dataLength = cNode.MaxLen;

                EncodeHelper.Instance.EncodeK10NumericNode(bs, eNode.Data, dataLength, (cNode.MaxLen == cNode.MinLen));
            });
        }

        /// <summary>
        /// Joins all variable-length alphanumeric values in enumeration order and encodes them as
        /// one run. For example, "AB" and "XYZ" become "ABXYZ", which the decoder splits using the
        /// first field's aux length 2. Nothing is written when there are no such fields.
        /// </summary>
        private void _encodeAlphaNumericVarLenData(PackNodeList elist, BitStream bs)
        {
            string resData = "";
            elist.EnumerateAlphaNumericNodes(delegate(int idx, PackedEncNode pNode, EncNode eNode, PackedObjectIDTableRowConstarint.ConstraintNode cNode) 
            {
                if ((cNode.MaxLen != cNode.MinLen) && (cNode.Charset == PackedObjectIDTableRowConstarint.ConstraintCharset.AlphaNumeric))
                {
                    resData += eNode.Data;
                }
            });
            if (!string.IsNullOrEmpty(resData))
                EncodeHelper.Instance.AlphaNumericVarLenEncode(bs, resData);
        }

        /// <summary>
        /// Encodes the UII object into a byte array.
        /// </summary>
        /// <param name="alignToWords">Align data to words (2 byte aligned length of data that should be written into a tag).</param>
        /// <returns>Byte array containing encoded UII.</returns>
        public override byte[] Encode(bool alignToWords)
        {
            // Sections are written in the order below, and `DecodeInt` reads them in the same
            // order.
            BitStream result = new BitStream();

            PackNodeList nodeList = CreateEncodingList();
            // Trims trailing fractional zeros in the shared nodes, so the object's own stored
            // values change too.
            ClearTrailingZeros(nodeList);
            _encodeIDVals(nodeList, result);
            _encodeSecondaryIds(nodeList, result);
            _encodeAux(nodeList, result);
            _encodeFixedData(nodeList, result);
            _encodeAlphaNumericVarLenData(nodeList, result);

            int totalBitsLength = result.Length;

            // Adds the size of the EBV-3 entry count, plus 1 bit for the padding flag, to the
            // section bits.
            int n = totalBitsLength + EncodeHelper.Instance.GetEBVValueLength(nodeList.Count - 1, 3) + 1;
            // The byte count is itself written as EBV-6, whose size depends on the total, so the
            // total is recalculated with that helper.
            n = EncodeHelper.Instance.RecalcTotalBitLenWithEBV6Length(n);
            
            int resByteCount = n / 8;            
            bool paddFlag = false;
            // Pads to a byte boundary with a 1 followed by zeros, 8 - n%8 bits in all, which
            // `GetTotalBits` uses to find where data ends. Example: n = 45 gives 45 % 8 = 5, so a
            // 1 and two zeros are added, making 48 bits and `resByteCount` 6.
            if (n % 8 != 0)
            {
                paddFlag = true;
                resByteCount++;
                result.Write(true); //start padding byte
                for (int i = 0; i < 7 - (n % 8); i++)
                    result.Write(0, 1);

                n = 8 * resByteCount;
            }

            BitStream res = new BitStream();
            // This leading byte lies outside the counted length; `DecodeInt` reads it as the DSFID
            // access method and data format.
            res.Write(0x89, 8);
            // Header order is byte count, padding flag, then entry count minus one, matching
            // `IDLPOHeader.Decode`.
            EncodeHelper.Instance.EncodeEBVValue(res, resByteCount, 6);
            res.Write(paddFlag);
            EncodeHelper.Instance.EncodeEBVValue(res, (nodeList.Count - 1), 3);
            
            // Copies the section bits, padding included, one at a time after the header.
            for (int i = 0; i < result.Length; i++)
            {
                if (result[i])
                    res.Write(1, 1);
                else
                    res.Write(0, 1);
            }
            // A closing zero byte that is not included in the byte count.
            res.Write(0, 8);

            byte[] resArr = null;

            if (alignToWords)
                resArr = res.ToDoubleBytesArray();                
            else
                resArr = res.ToBytesArray();            

            return resArr;
        }

        private static void ClearTrailingZeros(PackNodeList list)
        {
            foreach (PackedEncNode node in list)
                foreach (EncNode enode in node.Nodes)
                    enode.Data = ClearTrailingZeros(enode.Data);
        }


        /// <summary>
        /// Acts only on values containing '.' or ','. It strips trailing '0' characters and then a
        /// separator left at the end, while values such as "100" are kept. So "12.500" gives
        /// "12.5", "3.000" gives "3", and ".0" gives "0".
        /// </summary>
        private static string ClearTrailingZeros(string s)
        {
            int decimalSeparatorPosition = s.IndexOf('.');
            if (decimalSeparatorPosition < 0)
                decimalSeparatorPosition = s.IndexOf(',');
            if(decimalSeparatorPosition < 0)
                return s;

            int i = s.Length - 1;
            for (; i >= 0; i--)
            {
                if(s[i] != '0') 
                    break;
            }

            if(i < 0)
                return "0";
            if(s[i] == '.' || s[i] == ',')
                i--;
            if(i < 0)
                return "0";
            return s.Substring(0, i+1);
        }

        /// <summary>
        /// Checks the DSFID.
        /// </summary>
        /// <param name="bs">Bit stream contains UII data.</param>
        private static MemoryBank.BinaryCoding.DSFID _decodeDSFID(BitStream bs)
        {
            // Reads 2 bits of access method, skips one bit, then reads 5 bits of data format, 8
            // bits in all.
            MemoryBank.BinaryCoding.DSFID result = new MemoryBank.BinaryCoding.DSFID();
            result.AccessMethod = (DSFID.AccessMethod)bs.Read(2);
            bs.Read();
            result.DataFormat = (DSFID.DataFormat)bs.Read(5);
            return result;
        }

        /// <summary>
        /// Rebuilds an entry from a base ID. Combined rows get one node per AI in their list,
        /// parsed with `Int32.Parse`; other rows get one node from their first AI. Data starts
        /// empty, and the AI may be replaced later during secondary-ID decoding.
        /// </summary>
        private static PackedEncNode _decodeNodeFromIdValue(int idValue)
        {
            PackedObjectIDTableRow parentRow = PackedObjectIDTable.BaseTable.FindRowByIDVal(idValue);
            if (parentRow == null)
                throw new Exception(String.Format("Unsupported ID value = {0}", idValue));
            List<EncNode> nodeList = new List<EncNode>();
            if (PackedObjectIDTable.BaseTable.GetCombinedRows().Exists(r => r.IdValue == parentRow.IdValue))
            {
                foreach (string combAi in parentRow.GetCombinedAiList())
                    nodeList.Add(new EncNode() { Ai = Int32.Parse(combAi), Data = "" });
            }
            else
                nodeList.Add(new EncNode() { Ai = GetAiFromFindStr(parentRow.GetAI(0)), Data = "" });
            return new PackedEncNode() { BaseRow = parentRow, Nodes = nodeList };
        }

        /// <summary>
        /// This mirrors _encodeBaseTableSecIDs; the index is read before the "%x" check. The
        /// bit widths must match the encoder, or every later field shifts. The AI of the node is
        /// replaced with the chosen alternative.
        /// </summary>
        private static bool _decodeBaseTableSecIDs(PackedEncNode node, BitStream bs)
        {            
            if (node.Nodes.Count != 1)
                return false;

            var altArr = node.BaseRow.IdString.Split('/');
            if (altArr.Length < 2)
                return false;

            // Must be the same width `_encodeBaseTableSecIDs` writes, and is read before the AI is
            // known.
            var indexMaxBitLen = EncodeHelper.Instance.GetMinBitLengthForRange(node.BaseRow.Constraint.ConstraintCount);
            var indexInIdString = (int)bs.Read(indexMaxBitLen);

            if (indexInIdString < 0)
                return false;

            if (indexInIdString >= altArr.Length)
                return false;
            
            string aiArrString = altArr[indexInIdString];
            var variableLenMarker = aiArrString.IndexOf("%x");
            if (variableLenMarker < 0)
                return false;

            // The constraint list is chosen here by the alternative's index.
            var constraintNodeList = node.BaseRow.Constraint.GetConstraint(indexInIdString);
            if (constraintNodeList == null)
                return false;
            if (constraintNodeList.Count != 1)
                return false;

            var cNode = constraintNodeList[0];
            if (cNode.MaxLen != cNode.MinLen)
                throw new Exception("Base table row constraint alternative does not support variable length fields");

            // The chosen alternative replaces the placeholder AI set by `_decodeNodeFromIdValue`.
            int ai = GetAiFromFindStr(node.BaseRow.GetAI(indexInIdString));
            node.Nodes[0].Ai = ai;

            var maxBits = EncodeHelper.Instance.GetMinBitLengthForRange(cNode.MaxLen);
            var decimalPointPosition = (int)bs.Read(maxBits);
            node.Nodes[0].DecData.DecimalPoint = decimalPointPosition;
            return true;
        }

        /// <summary>
        /// This reverses _encodeIDVals. ListCount / 2 pairs are split with / and % by
        /// MaxEntriesCount, and an odd remainder is read as a single ID. Each node starts with
        /// empty Data, and its AIs come from the row's combined AI list, or else the row's first AI.
        /// </summary>
        private static PackNodeList _decodeEncNodeListByIDList(IDLPOHeader idlpoHeader, BitStream bs)
        {
            PackNodeList resultNodeList = new PackNodeList();
            int numComb = idlpoHeader.ListCount / 2; 
            PackedObjectIDTable.IDValueSizeInfo sizeInfo = PackedObjectIDTable.BaseTable.GetSizeInfo();            
            for (int i = 0; i < numComb; i++)
            {
                int encIdVal = (int)bs.Read(sizeInfo.DoubleIDBitSize);
                // Splits the pair the way `_encodeIDVals` combined it: the quotient is the first
                // ID and the remainder the second.
                int idval = encIdVal / sizeInfo.MaxEntriesCount;
                resultNodeList.Add(_decodeNodeFromIdValue(idval));
                idval = encIdVal % sizeInfo.MaxEntriesCount;
                resultNodeList.Add(_decodeNodeFromIdValue(idval));
            }

            int singlesCount = idlpoHeader.ListCount % 2;
            for (int i = 0; i < singlesCount; i++)
            {
                int idval = (int)bs.Read(sizeInfo.SingleIDBitSize);
                resultNodeList.Add(_decodeNodeFromIdValue(idval));
            }
            return resultNodeList;
        }

        /// <summary>
        /// Mirrors `_encodeSecondaryIds` entry by entry. For rows naming a secondary table, the ID
        /// read selects the secondary row, whose first AI replaces the entry's first AI.
        /// Variable-length rows then give one decimal position per constraint node. This must run
        /// before `_decodeAux`, because later enumerations look up constraints through that AI.
        /// </summary>
        private static void _decodeSecondaryIDs(PackNodeList result, BitStream bs)
        {
            foreach (var node in result)
            {
                if (_decodeBaseTableSecIDs(node, bs))
                    continue;
                var secondaryIDTable = node.BaseRow.GetSecondaryTableID();
                if (String.IsNullOrEmpty(secondaryIDTable))
                    continue;

                var parentIdTable = PackedObjectIDTable.FindIdTableById(secondaryIDTable);
                if (parentIdTable == null)
                    throw new Exception(String.Format("Secondary ID Table = {0} not supported", secondaryIDTable));

                var secAiId = (int)bs.Read(parentIdTable.IDBitSize);
                PackedObjectIDTableRow secondaryRow = parentIdTable.FindRowByIDVal(secAiId);
                if (secondaryRow == null)
                    throw new Exception(String.Format("Secondary Table {0} does not contain ID = {1}", secondaryIDTable, secAiId));
                // Only the first node's AI is replaced here.
                node.Nodes[0].Ai = GetAiFromFindStr(secondaryRow.GetAI(0));
                if (secondaryRow.Constraint.ConstraintCount != 1)
                    throw new Exception("Invalid Secondary ID Table format string");
                
                if (!secondaryRow.IsVariableLength)
                    continue;
                
                var constraintNodeList = secondaryRow.Constraint.GetConstraint(secondaryRow.GetAI(0));
                if (constraintNodeList == null)
                    throw new Exception(String.Format("Invalid secondary ID Table '{0}'", parentIdTable.KText1));
                for (int i = 0; i < constraintNodeList.Count; i++)
                {
                    PackedObjectIDTableRowConstarint.ConstraintNode aiNode = constraintNodeList[i];
                    if (i >= node.Nodes.Count)
                        continue;
                    var maxBits = EncodeHelper.Instance.GetMinBitLengthForRange(aiNode.MaxLen);
                    var decimalPointPosition = (int)bs.Read(maxBits);
                    node.Nodes[i].DecData.SecondaryID = secAiId;
                    node.Nodes[i].DecData.DecimalPoint = decimalPointPosition;
                }                                  
                
            }
        }

        /// <summary>
        /// Skips the 1 bit written first by `_encodeAux`, then reads lengths in the same visiting
        /// order. It skips the last alphanumeric field in the same way and stores each length in
        /// `AuxLength`.
        /// </summary>
        private static void _decodeAux(PackNodeList elist, BitStream bs)
        {
            bs.Read();
            int anSectionCount = elist.AlphaNumericNodeCount;
            int encodedAuxSecionCount = 0;            
            elist.EnumerateAUXNodes(delegate(int idx, PackedEncNode node, EncNode eNode, PackedObjectIDTableRowConstarint.ConstraintNode cNode) 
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

        private static void _decodeFixedData(PackNodeList elist, BitStream bs)
        {
            elist.EnumerateFixedLenNodes(delegate(int idx, PackedEncNode node, EncNode eNode, PackedObjectIDTableRowConstarint.ConstraintNode cNode) 
            { 
                // `AuxLength` is set only for variable-length fields and stays 0 for fixed ones;
                // the helper also receives `MaxLen`.
                eNode.Data = EncodeHelper.Instance.DecodeK10NumericNode(eNode.DecData.AuxLength, eNode.DecData.DecimalPoint, cNode.MaxLen, bs);
            });
        }

        /// <summary>
        /// Decodes one run of text and cuts it in visiting order using each node's `AuxLength`,
        /// with the last node taking the remainder. "ABXYZ" with a first `AuxLength` of 2 gives
        /// "AB", then "XYZ". With no such fields it returns before reading any bits.
        /// </summary>
        private static void _decodeAlphaNumericVarLenData(IDLPOHeader header, PackNodeList elist, BitStream bs)
        {
            var nodesCount = elist.AlphaNumericNodeCount;
            if (nodesCount == 0)
                return;
            string allANData = EncodeHelper.Instance.AlphaNumericVarLenDecode(bs);            
            elist.EnumerateAlphaNumericNodes(delegate(int idx, PackedEncNode node, EncNode eNode, PackedObjectIDTableRowConstarint.ConstraintNode cNode) 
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

        /// <summary>
        /// Decodes a byte array into UII object. 
        /// </summary>
        /// <remarks>
        /// This static method is not affects the Afi. Initial UII object's Afi is set to 0 (all).
        /// </remarks>
        /// <param name="bs"></param>
        /// <returns>UII object with decoded data.</returns>
        public static EANUCC Decode(BitStream bs, Afi afi)
        {
            // Prepares a copy of the input without its last byte. If decoding the full stream
            // throws any exception, decoding is tried again on that shorter copy. An empty input
            // gives a negative array size here and throws before either attempt.
            var bytes = bs.ToBytesArray();
            var arr = new byte[bytes.Length - 1];
            Array.Copy(bytes, arr, arr.Length);
            var bs2 = new BitStream(arr);
            try
            {
                return DecodeInt(bs, afi);
            }
            catch (Exception)
            {
                return DecodeInt(bs2, afi);
            }
        }
        public static EANUCC DecodeInt(BitStream bs, Afi afi)
        {
            MemoryBank.BinaryCoding.DSFID dsfid = _decodeDSFID(bs);
            // Only a `SelfMappingTag` access method with the `EanUcc` data format is accepted;
            // anything else throws.
            if (dsfid.AccessMethod != DSFID.AccessMethod.SelfMappingTag || dsfid.DataFormat != DSFID.DataFormat.EanUcc)
                throw new Exception("Unsupported EANUCC DSFID field");

            // The header must be read before the ID list, because `ListCount` sets how many IDs
            // follow.
            IDLPOHeader idlpoHeader = IDLPOHeader.Decode(bs);
            
            PackNodeList idValNodeList = _decodeEncNodeListByIDList(idlpoHeader, bs);
            _decodeSecondaryIDs(idValNodeList, bs);
            _decodeAux(idValNodeList, bs);
            _decodeFixedData(idValNodeList, bs);
            _decodeAlphaNumericVarLenData(idlpoHeader, idValNodeList, bs);

            EANUCC result = new EANUCC(afi);
            // Nodes are added in list order. An AI that appears in more than one entry keeps its
            // first position and the last value read.
            foreach (PackedEncNode pNode in idValNodeList)
            {
                foreach (EncNode eNode in pNode.Nodes)
                    result.SetAI(eNode.Ai, eNode.Data);
            }
            return result;
        }

        /// <summary>
        /// Checks only the first 8 bits. The read offset is restored in `finally`, so the stream
        /// position is unchanged whether this returns true or false, and any exception gives false.
        /// </summary>
        public static bool IsEANUCC_Header (BitStream bs)
        {
            int ro = bs.ReadOffset;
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
                bs.ReadOffset = ro;
            }
        }

        public Warehouse.PackedProduct SelectedProduct
        {
            get
            {
                // Returns `findedProduct` when set. Otherwise it searches by `ProductSearchCode`
                // on every read without storing the result. Search errors are logged and give
                // null, and so does an empty code.
                if (findedProduct != null)
                    return findedProduct;

                var code = this.ProductSearchCode;
                if (String.IsNullOrEmpty(code))
                    return null;

                try
                {
                    return Warehouse.ProductsManager.FindOneEverywhere(code, false, false, true);
                }
                catch (Exception ex)
                {
                    Log.Write("ISO.EANUCC.SelectedProduct", ex);
                }

                return null;
            }
        }

        /// <summary>
        /// Return code for search first product
        /// It's a simple upc, like first 0 removed, and other different changes useless for WMS itself
        /// </summary>
        public string ProductSearchCode
        {
            // Same value as `Upc`, so the search code falls back through `GTIN`, `GCTIN` and
            // `Marking` in that order.
            get { return this.Upc; }
        }
    }
}
