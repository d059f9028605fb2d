using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Alnotor;
using Alnotor.Barcoding.Preference;
using Xunit;

namespace Enterprise.Tests
{
	/// <summary>
	/// 004's scanner plug-in framework (Alnotor.Barcoding): the settings set that a scanner hands to the
	/// settings screen and gets back as XML, and the Huffman text-in-barcode codec.
	/// </summary>
	public class ScannerFrameworkTests
	{
		[Fact]
		public void ScannerSettingsSerializer_WritesAndReadsBackSwitchesAndComboBoxes()
		{
			var settings = new ScannerSettings();
			settings.Add(new SwitchTypeScannerSetting("EAN13", true));
			settings.Add(new SwitchTypeScannerSetting("QR_CODE", false, "QR"));
			settings.Add(new ComboBoxTypeScannerSetting("Mode",
				new List<ComboBoxTypeScannerSettingEntry>
				{
					new ComboBoxTypeScannerSettingEntry { Name = "Single", Value = "1" },
					new ComboBoxTypeScannerSettingEntry { Name = "Continuous", Value = "2" },
				}, "2", "Scan mode"));

			var xml = ScannerSettingsSerializer.Serialize(settings);
			var back = ScannerSettingsSerializer.Deserialize(xml);

			Assert.Equal(3, back.Count);
			var switches = back.OfType<SwitchTypeScannerSetting>().ToList();
			Assert.Equal(new[] { "EAN13:True:EAN13", "QR_CODE:False:QR" },
				switches.Select(s => s.Key + ":" + s.Value + ":" + s.Alias));
			var combo = back.OfType<ComboBoxTypeScannerSetting>().Single();
			Assert.Equal("Mode", combo.Key);
			Assert.Equal("Scan mode", combo.Alias);
			Assert.Equal("2", combo.Value);
			Assert.Equal(new[] { "Single=1", "Continuous=2" }, combo.Entries.Select(e => e.Name + "=" + e.Value));
		}

		[Fact]
		public void ScannerSettingsSerializer_NullAndEmptyTextGiveAnEmptySet()
		{
			Assert.Equal(string.Empty, ScannerSettingsSerializer.Serialize(null));
			Assert.Empty(ScannerSettingsSerializer.Deserialize(ScannerSettingsSerializer.Serialize(null)));
			Assert.Empty(ScannerSettingsSerializer.Deserialize(ScannerSettingsSerializer.Serialize(new ScannerSettings())));
		}

		[Fact]
		public void SettingsScreen_FromSharedPreferencesSkipsAComboBoxAndShowsTheSwitch()
		{
			var settings = new ScannerSettings();
			settings.Add(new ComboBoxTypeScannerSetting("Mode", new List<ComboBoxTypeScannerSettingEntry>(), "1"));
			settings.Add(new SwitchTypeScannerSetting("EAN13", true));
			// Its constructor only reads the device's language, which the stand-in's configuration lacks.
			var service = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(SettingsService));
			var screen = new BarcodePreferenceFragment().PreferenceManager.CreatePreferenceScreen(Android.App.Application.Context);

			typeof(SettingsService).GetMethod("MakeScreenFromSharedPreferences", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(service, new object[] { screen, settings, Android.App.Application.Context });

			Assert.Equal("EAN13", Assert.IsType<AndroidX.Preference.SwitchPreferenceCompat>(screen.GetPreference(0)).Key);
			Assert.Equal(1, screen.PreferenceCount);
		}

		[Fact]
		public void HuffmanBarcode_EncodesTextAndGuidsAsAnEvenRunOfDigitsAndDecodesThem()
		{
			const string text = "Склад-12.ХIV*лп";
			var barcode = HuffmanBarcode.Encode(text, 0);

			Assert.Matches("^[0-9]+$", barcode);
			Assert.Equal(0, barcode.Length % 2);
			var decoded = HuffmanBarcode.Decode(barcode);
			Assert.Equal(0, decoded.SchemeNumber);
			Assert.Equal(text, decoded.Result);

			string guid = new Guid("0f8fad5b-d9cb-469f-a165-70867728950e").ToString();
			decoded = HuffmanBarcode.Decode(HuffmanBarcode.Encode(guid, 2));
			Assert.Equal(2, decoded.SchemeNumber);
			Assert.Equal(guid, decoded.Result);
		}

		[Fact]
		public void HuffmanBarcode_RefusesWhatItsRulesDoNotCover()
		{
			// Й is not in the alphabet; scheme 3 and a non-GUID text are refused.
			Assert.ThrowsAny<Exception>(() => HuffmanBarcode.Encode("Йод", 0));
			Assert.ThrowsAny<Exception>(() => HuffmanBarcode.Encode("12", 3));
			Assert.ThrowsAny<Exception>(() => HuffmanBarcode.Encode("not a guid", 1));
		}
	}
}
