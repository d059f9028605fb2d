using System.Collections.Generic;
using Alnotor.Warehouse.Compact;
using Android.Nfc;
using Xunit;

namespace Enterprise.Tests
{
	/// <summary>
	/// The Android client's NFC reader (140's NfcReaderService) over the device's adapter (the Mono.Android stand-in):
	/// a tag held to the reader while it listens comes out as TagScannedData (the UID in hex, the short technology
	/// names, the NDEF bytes); after StopListening a tag is no longer reported.
	/// </summary>
	public class AndroidNfcReaderTests
	{
		[Fact]
		public void TagWhileListening_IsReported_AndNotAfterStop()
		{
			var activity = new Android.App.Activity();
			var reader = new NfcReaderService(() => activity);
			var scanned = new List<TagScannedData>();
			reader.OnTagScanned += (s, e) => scanned.Add(e);
			var adapter = NfcAdapter.GetDefaultAdapter(activity);
			var tag = new Tag(new byte[] { 0x04, 0xA2, 0x1F, 0x0C }, new[] { "android.nfc.tech.NfcA", "android.nfc.tech.Ndef" },
				new NdefMessage(new byte[] { 0xD1, 0x01, 0x01 }));

			reader.StartListening();
			Assert.True(reader.IsListening);
			adapter.Present(tag);
			reader.StopListening();
			adapter.Present(tag);

			var data = Assert.Single(scanned);
			Assert.Equal("04A21F0C", data.TagIdHex);
			Assert.Equal(new[] { "NfcA", "Ndef" }, data.TechList);
			Assert.Equal(new byte[] { 0xD1, 0x01, 0x01 }, data.NdefData);
			Assert.False(reader.IsListening);
		}
	}
}
