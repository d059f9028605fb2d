extern alias cerfid;
using System;
using MelleVia.GS1;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>EPC encodings of the MelleVia RFID API (034 with 135's Epc): SGTIN-96 and SSCC-96 to tag hex and back.</summary>
    public class MelleViaEpcTests
    {
        [Fact]
        public void Sgtin96AndSsccEncodeAndDecodeBackAndMalformedHexIsRefused()
        {
            // SGTIN-96: header 30, filter 1, partition 5 (7-digit company 4607001), item 077123, serial 1001.
            Epc sgtin = Epc.FromSGTIN(1, 4607001, 7, 77123, "1001");
            Assert.Equal("30351930644B50C0000003E9", sgtin.BinaryString);
            Epc back = Epc.Decode(sgtin.BinaryString, true);
            Assert.IsType<Epc.Sgtin>(back);
            Assert.Equal("urn:epc:id:sgtin:4607001.077123.1001", back.URI);
            Assert.Equal("04607001771234", ((Epc.Sgtin)back).GTIN);

            // SSCC-96 from its 18 digits (no company prefix list: 7 company digits); the extension digit 1 leads the
            // serial reference.
            Epc sscc = Epc.FromSSCC(0, "146070010000000016");
            Assert.Equal("31151930643B9ACA01000000", sscc.BinaryString);
            Assert.Equal("urn:epc:id:sscc:4607001.1000000001", Epc.Decode(sscc.BinaryString, true).URI);

            Epc bad = Epc.Decode("30XYZ", false);
            Assert.False(bad.IsValid);
            Assert.ThrowsAny<FormatException>(() => Epc.Decode("30XYZ", true));
        }

        /// <summary>An SGTIN set from an ordinary EAN-8 (3-digit company, 4-digit item) gives that EAN-8 back.</summary>
        [Fact]
        public void Ean8OfAnSgtinSetFromAnEan8ComesBackAsSet()
        {
            Epc.Sgtin sgtin = Epc.FromSGTIN(1, 4607001, 77123, "1");
            sgtin.EAN8 = "46012340";
            Assert.Equal("46012340", sgtin.EAN8);
        }

        /// <summary>An SSCC whose serial reference (extension digit first) passes 32 bits comes back whole from its tag.</summary>
        [Fact]
        public void SsccWithAReferencePast32BitsDecodesWhole()
        {
            Epc sscc = Epc.FromSSCC(0, "546070010000000018");
            Assert.Equal("urn:epc:id:sscc:4607001.5000000001", Epc.Decode(sscc.BinaryString, true).URI);
        }

        /// <summary>004's BitStream, which the codings read and write: a stream written from empty ends only when its
        /// bits are read, and a range's bytes are its own (past bit 0, and its tail in its last byte, not the padding).</summary>
        [Fact]
        public void BitStreamEndsAfterItsBitsAndGivesARangesOwnBytes()
        {
            var stream = new MelleVia.BitStream();
            stream.Write(new byte[] { 0x30, 0xAB, 0xCD });
            stream.Write(0x5, 4);
            Assert.False(stream.IsEOF());
            Assert.Equal(new byte[] { 0xAB, 0xCD }, stream.ToBytesArray(8, 16));
            Assert.Equal(new byte[] { 0xAB, 0xCD, 0x05 }, stream.ToBytesArray(8, 20));
            Assert.Equal(new byte[] { 0x30, 0xAB, 0x0C, 0x00 }, stream.ToDoubleBytesArray(0, 20));
            stream.Read(28);
            Assert.True(stream.IsEOF());
        }

        /// <summary>A custom field of zero length, which prints as an open length "(offset,*)", decodes the bits left in
        /// the stream, as a field of their length does.</summary>
        [Fact]
        public void CustomFieldOfZeroLengthDecodesTheBitsLeft()
        {
            Func<uint, MelleVia.CustomRfidField> field = length => (MelleVia.CustomRfidField)Activator.CreateInstance(
                typeof(MelleVia.CustomRfidField), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance,
                null, new object[] { "rest", MelleVia.RfidBankId.EPC, 8u, length, MelleVia.CustomRfidFieldConvertion.Hex }, null);
            Assert.Equal("rest = (hex)EPCUII(8,*)", field(0).ToString());
            var open = new MelleVia.BitStream("30ABCD");
            open.Read(8);
            var sized = new MelleVia.BitStream("30ABCD");
            sized.Read(8);
            Assert.Equal(field(16).Decode(sized), field(0).Decode(open));
        }

        /// <summary>The Reserved bank's passwords come back from their encoding as written (big-endian words).</summary>
        [Fact]
        public void ReservedBankPasswordsComeBackFromTheirEncoding()
        {
            var bank = new MelleVia.RfidTag.RESERVED_BANK(0x12345678, 0x9ABCDEF0);
            byte[] bytes = bank.Encode();
            Assert.Equal(8, bytes.Length);
            var back = MelleVia.RfidTag.RESERVED_BANK.Decode(new MelleVia.RfidBankData(MelleVia.RfidBankId.Reserved, MelleVia.HexString.GetString(bytes)), true);
            Assert.Equal(0x12345678, back.AccessPassword);
            Assert.Equal(unchecked((int)0x9ABCDEF0), back.KillPassword);
        }

        /// <summary>An ANSI UII on the full OID scheme keeps the asset id it is given and encodes it, as it does the
        /// location code.</summary>
        [Fact]
        public void AnsiUiiOnTheFullOidSchemeKeepsAndEncodesItsAssetId()
        {
            var uii = new MelleVia.ANSI.AnsiUii { Optimized = false };
            uii.LocationCode = "B7";
            int withoutAssetId = uii.Encode(false).Length;
            uii.AssetId = "A123";
            Assert.Equal("A123", uii.AssetId);
            Assert.Equal("26L=B7, 11S=A123", uii.GetEncodedDataDescription());
            Assert.True(uii.Encode(false).Length > withoutAssetId);
        }

        /// <summary>An SGTIN filter value's subtype is its own: 4 (an inner pack) and 5 (reserved) each give their own
        /// name and description, and the subtypes number as the filter values do.</summary>
        [Fact]
        public void SgtinFilterValuesGiveTheirOwnSubtypes()
        {
            Assert.Equal("PackTradeItemGrouping", EpcFilterValue.SGTIN_PackTradeItemGrouping.ObjectSubType.ToString());
            Assert.Equal("Упаковка для траспортировки", MelleVia.Extensions.GetDescription(EpcFilterValue.SGTIN_PackTradeItemGrouping.ObjectSubType));
            Assert.Equal("Reserved2", EpcFilterValue.SGTIN_Reserved2.ObjectSubType.ToString());
            for (byte value = 0; value < 8; value++)
                Assert.Equal(value, (int)EpcFilterValue.GetValue(EpcScheme.SGTIN, value).ObjectSubType);
        }

        /// <summary>135's ISO memory bank coding (the client's build): a value in the 6-bit coding, capitals with an '@',
        /// reads back whole.</summary>
        [Fact]
        public void SixBitValueWithAnAtSignReadsBackWhole()
        {
            var stream = new cerfid::MelleVia.BitStream();
            cerfid::MelleVia.ISO.MemoryBank.BinaryCoding.Write6BitString(stream, "AB@CD");
            Assert.Equal("AB@CD", cerfid::MelleVia.ISO.MemoryBank.BinaryCoding.Read6BitString(stream, 32));
        }
    }
}
