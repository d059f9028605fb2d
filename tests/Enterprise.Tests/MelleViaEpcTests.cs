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

            // SSCC-96 from its 18 digits (no company prefix list: 7 company digits).
            Epc sscc = Epc.FromSSCC(0, "146070010000000016");
            Assert.Equal("311519306400000001000000", sscc.BinaryString);
            Assert.Equal("urn:epc:id:sscc:4607001.0000000001", Epc.Decode(sscc.BinaryString, true).URI);

            Epc bad = Epc.Decode("30XYZ", false);
            Assert.False(bad.IsValid);
            Assert.ThrowsAny<FormatException>(() => Epc.Decode("30XYZ", true));
        }
    }
}
