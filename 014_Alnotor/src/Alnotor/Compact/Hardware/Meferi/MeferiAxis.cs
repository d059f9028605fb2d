/*
 * Holds a fixed set of Meferi device serials with a license check against it, plus two beam
 * strategies that drive the reader's KeyScan for the trigger. AxiHasLicense upper-cases the serial
 * and looks it up in the static set, which the static constructor fills before any static member
 * is first used and Dispose clears. SimpleBeamStrategy passes start and stop straight to
 * ScanManager.KeyScan and ignores key and scanner events. ToggleAwareBeamStrategy shares a
 * stopwatch, a re-arm flag, an allow flag and the last key DownTime across its key handlers,
 * scanner callbacks and start/stop calls, so calls to KeyScan(true) that overlap are held back.
 */
using Android.Content;
using Android.Views;
using Com.Meferi.Sdk;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Collections.Generic;
using KeyEventArgs = Android.Views.View.KeyEventArgs;

namespace Alnotor.Compact.Hardware.Meferi
{
    /// <summary>
    /// Owns the serial set used by AxiHasLicense; the set is static, so every instance and caller
    /// shares the same contents.
    /// </summary>
    internal class MeferiAxis : IDisposable
    {
        /// <summary>
        /// Assigned once by the static constructor and set to null by Dispose; lookups go through
        /// AxiHasLicense.
        /// </summary>
        public static HashSet<string> MeferiAxisHashSet;
        
        /// <summary>
        /// Clears and drops the shared static set, not per-instance state, so the effect reaches
        /// every user of AxiHasLicense in the process.
        /// </summary>
        public void Dispose()
        {
            MeferiAxisHashSet?.Clear();
            MeferiAxisHashSet = null;
            GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// Returns true only when the upper-cased serial contains "AXI" and is an exact member of
        /// the set; null or empty input returns false before the set is touched.
        /// </summary>
        public static bool AxiHasLicense(string deviceSerial)
        {
            if (String.IsNullOrEmpty(deviceSerial)) 
                return false;
            // HashSet<string> here uses the default ordinal, case-sensitive comparer and the
            // stored entries are upper case, so upper-casing is what lets a lower-case serial
            // match; the fixed en-US culture keeps the result the same whatever the device locale
            // is.
            var upDeviceSerial = deviceSerial.ToUpper(new CultureInfo("en-US"));
            // The "AXI" substring test runs first and short-circuits, so a serial without it never
            // reaches the set lookup.
            if (upDeviceSerial.Contains("AXI") && MeferiAxisHashSet.Contains(upDeviceSerial))
                return true;
            return false;
        }

        /// <summary>
        /// Builds the set in a local and publishes it in one final assignment, so the static field
        /// is never seen half-filled; the CLR runs this once, before the first static member
        /// access.
        /// </summary>
        static MeferiAxis()
        {
            var axiHashSet = new HashSet<string>();
            axiHashSet.Add("AXI84B2465DA6E4C56B");
            axiHashSet.Add("AXIF77AAFB98E80E4DC");
            axiHashSet.Add("AXIC245D16918DAFE18");
            axiHashSet.Add("AXIA74615986847E56A");
            axiHashSet.Add("AXID7E79730F5919D92");
            axiHashSet.Add("AXIB9DE4545196987B6");
            axiHashSet.Add("AXI9995CD3202EF8298");
            axiHashSet.Add("AXI5EAEB0F331F5D352");
            axiHashSet.Add("AXIB60B5634C491CE4C");
            axiHashSet.Add("AXIABC78411AA81FF20");
            axiHashSet.Add("AXI9E13FE0173394C1F");
            axiHashSet.Add("AXI08CE986370EFE897");
            axiHashSet.Add("AXI8054340D0B9DF90B");
            axiHashSet.Add("AXI329EBD6B10FB8779");
            axiHashSet.Add("AXI17FE9F5913D745E9");
            axiHashSet.Add("AXI4696227CE8B887E6");
            axiHashSet.Add("AXIA3E099D173B4C316");
            axiHashSet.Add("AXI09E6DCBD71569F5B");
            axiHashSet.Add("AXI7CE34F6040936623");
            axiHashSet.Add("AXI762E912D9ECA329E");
            axiHashSet.Add("AXI3D0DB07C6DFE9996");
            axiHashSet.Add("AXI402AF1AE3C84A3B8");
            axiHashSet.Add("AXI434A9AF64A46DF11");
            axiHashSet.Add("AXI7FD3E977055A497D");
            axiHashSet.Add("AXI525D0AC4042E1795");
            axiHashSet.Add("AXI5F014C7A37FD1B5B");
            axiHashSet.Add("AXIDED9C128DD37A13E");
            axiHashSet.Add("AXI7D04027120473AC5");
            axiHashSet.Add("AXI3B52D0A45C6BB11E");
            axiHashSet.Add("AXID49F1675C4389446");
            axiHashSet.Add("AXICCA9170D93CB5119");
            axiHashSet.Add("AXI9DEE0AA8844D78F0");
            axiHashSet.Add("AXI1821B118A92E56EB");
            axiHashSet.Add("AXI072C70BBCD8C0A1C");
            axiHashSet.Add("AXI69060A8168ABFE73");
            axiHashSet.Add("AXI0EE8A93FAAE67340");
            axiHashSet.Add("AXI5284B399FA9EA412");
            axiHashSet.Add("AXI2B4979DAAD9C16B5");
            axiHashSet.Add("AXIBCA668E20F111A1B");
            axiHashSet.Add("AXI03FBF521BE96F55D");
            axiHashSet.Add("AXIF414417EBB3D6687");
            axiHashSet.Add("AXI0CA825A5753F7A75");
            axiHashSet.Add("AXIAF08975E63EF898E");
            axiHashSet.Add("AXI060681355FD55FB6");
            axiHashSet.Add("AXI84A9985F23A98159");
            axiHashSet.Add("AXIFAB80F8FAE349CA3");
            axiHashSet.Add("AXIA2EAB47E5B12CB01");
            axiHashSet.Add("AXI726E39B9CFB21256");
            axiHashSet.Add("AXIA57E3A34FBC55BC9");
            axiHashSet.Add("AXIB5A2DF9585E8252D");
            axiHashSet.Add("AXI750E5FCFFD23E219");
            axiHashSet.Add("AXI92F8BACE3D0E87A7");
            axiHashSet.Add("AXIA56DE1CF639C0B0D");
            axiHashSet.Add("AXI2C68FE3FBBDCEDC5");
            axiHashSet.Add("AXI95F9237ADBECAACD");
            axiHashSet.Add("AXI7D2884547420E139");
            axiHashSet.Add("AXIB446B8051ECF4376");
            axiHashSet.Add("AXI14081A60FE26B45E");
            axiHashSet.Add("AXI003BE31E2C102B2A");
            axiHashSet.Add("AXIDD3DCC1D1B8815C4");
            axiHashSet.Add("AXI191DC255788683AE");
            axiHashSet.Add("AXI4C410316AB54D40C");
            axiHashSet.Add("AXI81C22584168B495E");
            axiHashSet.Add("AXI118B02D17E88C85D");
            axiHashSet.Add("AXID3C1D9E3BDE0D8F5");
            axiHashSet.Add("AXI9B3D3647A2E8F8E0");
            axiHashSet.Add("AXIE22CE65EA9E9D943");
            axiHashSet.Add("AXIC27F3D2F960E3F5B");
            axiHashSet.Add("AXI4BAEB4A71D8F8752");
            axiHashSet.Add("AXI26ABD0E89C2945FC");
            axiHashSet.Add("AXIE379149E011D45A7");
            axiHashSet.Add("AXIFE74B3CCC450940C");
            axiHashSet.Add("AXI4973843B00CADD38");
            axiHashSet.Add("AXID654A03FB82A4AB8");
            axiHashSet.Add("AXIB0A2389C6DDA77B9");
            axiHashSet.Add("AXI55321447DF99DC8B");
            axiHashSet.Add("AXI0FC56CDC415449BA");
            axiHashSet.Add("AXIECB187841564CD8D");
            axiHashSet.Add("AXI2F58D677EEDEC201");
            axiHashSet.Add("AXIE002A4BA606D31DB");
            axiHashSet.Add("AXI40CFDF88921AE79D");
            axiHashSet.Add("AXI1FB618599466E850");
            axiHashSet.Add("AXI8470D10F901B7E0D");
            axiHashSet.Add("AXI5867DEA31B8F5062");
            axiHashSet.Add("AXI4617940B8DF26CB6");
            axiHashSet.Add("AXIB1BAAD461287A22B");
            axiHashSet.Add("AXI7C2089C9E045D0AF");
            axiHashSet.Add("AXIF5D7B22129C6AE7E");
            axiHashSet.Add("AXI1CF6F42C7D4DD1C4");
            axiHashSet.Add("AXI8EA9ACCCFC7B6B0E");
            axiHashSet.Add("AXI44E920C576AD7909");
            axiHashSet.Add("AXI0AA74D665D852378");
            axiHashSet.Add("AXI2DE68A1BFD80B978");
            axiHashSet.Add("AXI170F68006FB55C83");
            axiHashSet.Add("AXIF8AB3F11D9942A0F");
            axiHashSet.Add("AXIBD01E09DE524AA82");
            axiHashSet.Add("AXI04024C4D1DB8BE59");
            axiHashSet.Add("AXI70099D38D6BCFDC4");
            axiHashSet.Add("AXIECE741C50748C0E7");
            axiHashSet.Add("AXIB88558DA6E6FD386");
            axiHashSet.Add("AXIBAB4DD6BB56B3CB0");
            axiHashSet.Add("AXI966F16919741C78A");
            axiHashSet.Add("AXIED19097C72A68487");
            axiHashSet.Add("AXIA843114B096DABFE");
            axiHashSet.Add("AXI217615BB0E3D09D7");
            axiHashSet.Add("AXI6CAF9B631B37AAF8");
            axiHashSet.Add("AXIBA539E44865AE770");
            axiHashSet.Add("AXI3F00C93A98BAE9C6");
            axiHashSet.Add("AXI1D64E32C491F3282");
            axiHashSet.Add("AXIBC50068589C75C16");
            axiHashSet.Add("AXI403112A95913EBEE");
            axiHashSet.Add("AXI6DD138EBCE748D5B");
            axiHashSet.Add("AXI0BC9E842F0755353");
            axiHashSet.Add("AXIB4444EA9D1708E39");
            axiHashSet.Add("AXIBF86F32AA1004105");
            axiHashSet.Add("AXI03BF377CD081153B");
            axiHashSet.Add("AXI8EB450DEF952EFB9");
            axiHashSet.Add("AXI45A41D1451260F2A");
            axiHashSet.Add("AXI1339735597F2F759");
            axiHashSet.Add("AXI7854815D77638D1B");
            axiHashSet.Add("AXID27F61D2C5BC03E0");
            axiHashSet.Add("AXI52DAD22A5A4149BE");
            axiHashSet.Add("AXI7CC6C1F7A94EB5FA");
            axiHashSet.Add("AXID52E9C0969FEC21D");
            axiHashSet.Add("AXICAA669F7C43928C4");
            axiHashSet.Add("AXI5DFD312D86BE3C28");
            axiHashSet.Add("AXI688567A56FAA4D72");
            axiHashSet.Add("AXIA4C99B5AAC66E416");
            axiHashSet.Add("AXIBE1363D96B8DEF0C");
            axiHashSet.Add("AXI3F240B06479FF0C7");
            axiHashSet.Add("AXI900B3A7ED1221634");
            axiHashSet.Add("AXI9532BD8DB8A1C44C");
            axiHashSet.Add("AXI7F754BA80744A1B9");
            axiHashSet.Add("AXI048AC72667B606E2");
            axiHashSet.Add("AXI4CA05F6A4EC8AADC");
            axiHashSet.Add("AXI7661E456F238C264");
            axiHashSet.Add("AXID4AE3864632B5F53");
            axiHashSet.Add("AXIFC1D4D77272778B4");
            axiHashSet.Add("AXICB440E3B9B97F027");
            axiHashSet.Add("AXI36976E82AE66C739");
            axiHashSet.Add("AXI0F908848EA1D75F2");
            axiHashSet.Add("AXI00878B4B5147E452");
            axiHashSet.Add("AXI7F6B7C87801D139B");
            axiHashSet.Add("AXI7540E8DCB0E951E4");
            axiHashSet.Add("AXI2125E94AA64B996D");
            axiHashSet.Add("AXIBBB09CB96D477BCE");
            axiHashSet.Add("AXI87357C43CCEC8FF1");
            axiHashSet.Add("AXI12BA247F8FB2CE72");
            axiHashSet.Add("AXIE34686F8C2060378");
            axiHashSet.Add("AXIB83BC38CD614E376");
            axiHashSet.Add("AXIF80E4E594A586654");
            axiHashSet.Add("AXI0EF19E4371779E3E");
            axiHashSet.Add("AXI982350ABFE2B989B");
            axiHashSet.Add("AXI82D0482354220B51");
            axiHashSet.Add("AXI8E7BC065DC3EA515");
            axiHashSet.Add("AXI31D373785D5A210A");
            axiHashSet.Add("AXI9CB20E93D7A77AEB");
            axiHashSet.Add("AXI430658A4EC89B328");
            axiHashSet.Add("AXI201DA02A29393B16");
            axiHashSet.Add("AXIA3502F6365A4AC86");
            axiHashSet.Add("AXIE45B05F936265435");
            axiHashSet.Add("AXIC216D98474DEC51B");
            axiHashSet.Add("AXI20779BA8B6E65D00");
            axiHashSet.Add("AXI62E72621F49CB2B6");
            axiHashSet.Add("AXIF5E87024E4CF3169");
            axiHashSet.Add("AXI7204070D8ADF5346");
            axiHashSet.Add("AXI7845A73E22C9E4CE");
            axiHashSet.Add("AXI3DF1B76D06B41148");
            axiHashSet.Add("AXI817E9231A5FDB019");
            axiHashSet.Add("AXI2E4FA013B940A66E");
            axiHashSet.Add("AXIBC1637B5F79135A8");
            axiHashSet.Add("AXIBA25FF39B07371CA");
            axiHashSet.Add("AXI5D35F1272D762EBA");
            axiHashSet.Add("AXICE65AF0E9C93E5B4");
            axiHashSet.Add("AXIFD44020CB4702EED");
            axiHashSet.Add("AXI2992788E42BE0A12");
            axiHashSet.Add("AXIF287BE16BB10A2B1");
            axiHashSet.Add("AXI9A8D233FB3EF8BD8");
            axiHashSet.Add("AXI1D0E30BBE60D1E22");
            axiHashSet.Add("AXI0BEDCAFFAAAADD2A");
            axiHashSet.Add("AXI100B81A968E23D51");
            axiHashSet.Add("AXI59E7D6844D773587");
            axiHashSet.Add("AXIAE3E0785E6E59945");
            axiHashSet.Add("AXIE31C84913CEEB418");
            axiHashSet.Add("AXICD43FAFC45D792F6");
            axiHashSet.Add("AXI5908415C82B42B2E");
            axiHashSet.Add("AXI6F8A077B2A2B3360");
            axiHashSet.Add("AXIE511490465A424E7");
            axiHashSet.Add("AXI7E057A3769118A14");
            axiHashSet.Add("AXIA501EDA62D466794");
            axiHashSet.Add("AXI894228BD8EC1DCDB");
            axiHashSet.Add("AXIFAFE04A7DEB2861B");
            axiHashSet.Add("AXID4CC5527E9D50712");
            axiHashSet.Add("AXIA9A1DB31ACA60AAB");
            axiHashSet.Add("AXIBA4A2C1605AAA1F1");
            axiHashSet.Add("AXI13C170CD25B83819");
            axiHashSet.Add("AXID17EB69502DA60A2");
            axiHashSet.Add("AXI29CC7A5ECB8884BF");
            axiHashSet.Add("AXI051EFCE43FB2979F");
            axiHashSet.Add("AXIC6E4098B737490B8");
            axiHashSet.Add("AXI8CAE9F151DFBC568");
            axiHashSet.Add("AXIE48235A3F87E06FA");
            axiHashSet.Add("AXI54150A1474D0FE7E");
            axiHashSet.Add("AXIFBCB89CA62370E7C");
            axiHashSet.Add("AXI9E01FE36B46F2755");
            axiHashSet.Add("AXIE36800B13032FE71");
            axiHashSet.Add("AXI15536AAEF564E5BD");
            axiHashSet.Add("AXI145A74EB40546243");
            axiHashSet.Add("AXIB50B0B910B6BDA8A");
            axiHashSet.Add("AXIEDA6E1786D69EA73");
            axiHashSet.Add("AXI56DBA11FCF488B45");
            axiHashSet.Add("AXI148E370AB3DDB092");
            axiHashSet.Add("AXI31CFEDB26247D310");
            axiHashSet.Add("AXI442236390C609558");
            axiHashSet.Add("AXI0EC7D3C4914562F0");
            axiHashSet.Add("AXI8CF2A0FEE70A4BE5");
            axiHashSet.Add("AXIE3AE50BEEF4F6F74");
            axiHashSet.Add("AXID18DC12FCC4DCE70");
            axiHashSet.Add("AXI0E115C9DC2FE64F4");
            axiHashSet.Add("AXI5A0B5F244149C1AE");
            axiHashSet.Add("AXIE4F5D7081E3F05F7");
            axiHashSet.Add("AXI4EDD273D4AA2C9E1");
            axiHashSet.Add("AXI55E78152C320939B");
            axiHashSet.Add("AXI8BCF2FF251BBB343");
            axiHashSet.Add("AXI33ACDF6195416BCF");
            axiHashSet.Add("AXI18842E6A362198C8");
            axiHashSet.Add("AXIDE3CF586A538A6F5");
            axiHashSet.Add("AXI6D5456C6EE40B761");
            axiHashSet.Add("AXI954B3F2A43851790");
            axiHashSet.Add("AXIC8C00BB9A8FF5436");
            axiHashSet.Add("AXIB48728EC556D239F");
            axiHashSet.Add("AXI169634D373A9CE15");
            axiHashSet.Add("AXIDE11CAF7D97CDE8B");
            axiHashSet.Add("AXI29C31692F596B71E");
            axiHashSet.Add("AXI322340CFD8E398A0");
            axiHashSet.Add("AXI705E9D27DB2327DB");
            axiHashSet.Add("AXI837751DF1874EF34");
            axiHashSet.Add("AXI7B0046107ADECD57");
            axiHashSet.Add("AXIDCE8CD40BF53C102");
            axiHashSet.Add("AXIAFDCACE35B87AB64");
            axiHashSet.Add("AXI70C7B27DAF640D6B");
            axiHashSet.Add("AXIBC4D92E10785887A");
            axiHashSet.Add("AXI7B336DA90A522123");
            axiHashSet.Add("AXI354D4368A72DA13D");
            axiHashSet.Add("AXI0E6D0150F51C2AD2");
            axiHashSet.Add("AXIE5E5322E9BC34495");
            axiHashSet.Add("AXI670D95EBD6221272");
            axiHashSet.Add("AXI36B02C3697F2C993");
            axiHashSet.Add("AXI7816945966C4DFA5");
            axiHashSet.Add("AXI5AF58D232EB88E01");
            axiHashSet.Add("AXI3F0D1E494F3712F6");
            axiHashSet.Add("AXIB9A5A44ADAE08AE8");
            axiHashSet.Add("AXI8AA918479826A07B");
            axiHashSet.Add("AXI1F7661FC00F890D8");
            axiHashSet.Add("AXI93252A35633BBB00");
            axiHashSet.Add("AXI02515609692AAEEB");
            axiHashSet.Add("AXI81ABCFEE12757B1B");
            axiHashSet.Add("AXI05C4C8E12190BE55");
            axiHashSet.Add("AXI3C19B4451812B07F");
            axiHashSet.Add("AXI27EFA6F87A40F167");
            axiHashSet.Add("AXI4F2F23EDE2CF15D1");
            axiHashSet.Add("AXIA2D8D5B597BDAA99");
            axiHashSet.Add("AXIDDC781D42FC2F988");
            axiHashSet.Add("AXIF0E811A6CF5DD352");
            axiHashSet.Add("AXI5B579E227500E80E");
            axiHashSet.Add("AXI98A3CC401FCF7475");
            axiHashSet.Add("AXI5D06B76801F319D2");
            axiHashSet.Add("AXI53CC80498AD9AC9D");
            axiHashSet.Add("AXI698A24F8BBC75B19");
            axiHashSet.Add("AXI8AE406B2E80787E8");
            axiHashSet.Add("AXI4CD75E9D685484BC");
            axiHashSet.Add("AXIA1343F8479E76A75");
            axiHashSet.Add("AXI2503807C4D01077B");
            axiHashSet.Add("AXI7A772C5BF14E10E8");
            axiHashSet.Add("AXI7E66586D66509D05");
            axiHashSet.Add("AXI324A1E954971D55E");
            axiHashSet.Add("AXI6C5DB4D8F0E876AC");
            axiHashSet.Add("AXIF0F29C123CF60409");
            axiHashSet.Add("AXI36273885BC47471F");
            axiHashSet.Add("AXIDD94A8D9EFDEC8B3");
            axiHashSet.Add("AXI3E9D94FAAF01146E");
            axiHashSet.Add("AXI9222A83970FF62A5");
            axiHashSet.Add("AXIEB4FA39F0B881C25");
            axiHashSet.Add("AXI40F199EEB2B51F74");
            axiHashSet.Add("AXI25370A2ADFAF7965");
            axiHashSet.Add("AXI774231407108426D");
            axiHashSet.Add("AXI2002F7271637A1E1");
            axiHashSet.Add("AXIC3618A6D1BBBFC38");
            axiHashSet.Add("AXI4C75671BA4402FBD");
            axiHashSet.Add("AXI55FF67B2D3D58532");
            axiHashSet.Add("AXIA825EFFE33CB2A7D");
            axiHashSet.Add("AXICBB9DDF6DDB3F90C");
            axiHashSet.Add("AXI037A0329037EA4F0");
            axiHashSet.Add("AXI48F60E141308BD9E");
            axiHashSet.Add("AXIC1EE5F174E157572");
            axiHashSet.Add("AXI4B487AEFCC1F47EE");
            axiHashSet.Add("AXI5529BA5AAE105951");
            axiHashSet.Add("AXI572A5368358A23AE");
            axiHashSet.Add("AXI41577BCEA62B97E2");
            axiHashSet.Add("AXI7E9275C0D894576B");
            axiHashSet.Add("AXI665E586A46F826A7");
            axiHashSet.Add("AXI64C798483D604729");
            axiHashSet.Add("AXI2872274DB1761F57");
            axiHashSet.Add("AXIC3FA9B03C8054F47");
            axiHashSet.Add("AXI3C64AE76DD10F576");
            axiHashSet.Add("AXIF0EF3D37F8018AFB");
            axiHashSet.Add("AXI1E220FC84F1EE760");
            axiHashSet.Add("AXI1682D0FDB14A9C80");
            axiHashSet.Add("AXI3B6DF2C3FC2BE697");
            axiHashSet.Add("AXIF4929BF7AFC20546");
            axiHashSet.Add("AXIF14D38EFBAA1D865");
            axiHashSet.Add("AXI02C041E3F82681D3");
            axiHashSet.Add("AXI5CD9DF4C09E44CB9");
            axiHashSet.Add("AXI040F0A346BC7BCDB");
            axiHashSet.Add("AXIFDC41AB8271B534D");
            // Publishing happens only after every Add above has run.
            MeferiAxisHashSet = axiHashSet;
        }
    }

    /// <summary>
    /// Simple beam: start and stop calls go straight to the reader;
    /// key events are left to the firmware.
    /// </summary>
    internal sealed class SimpleBeamStrategy : IMeferiBeamStrategy
    {
        /// <summary>
        /// Scan manager supplied by the caller; every start and stop goes through its KeyScan.
        /// </summary>
        private readonly ScanManager _manager;

        /// <summary>
        /// Stores the manager without checking it; a null manager shows up later as an exception
        /// caught in the Try methods.
        /// </summary>
        public SimpleBeamStrategy(ScanManager manager)
        {
            _manager = manager;
        }

        /// <summary>
        /// Returns false only when KeyScan(true) throws; the exception is logged, not rethrown.
        /// </summary>
        public bool TryStartFiringBeam()
        {
            try
            {
                _manager.KeyScan(true);
                return true;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return false;
            }
        }

        /// <summary>
        /// Same pattern as the start call, with KeyScan(false).
        /// </summary>
        public bool TryStopFiringBeam()
        {
            try
            {
                _manager.KeyScan(false);
                return true;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return false;
            }
        }

        /// <summary>
        /// Trigger key events are left unhandled here, so they go on to the rest of the key
        /// pipeline.
        /// </summary>
        public void HandleKeyDown(KeyEventArgs e) { }

        public void HandleKeyUp(KeyEventArgs e) { }

        /// <summary>
        /// This strategy keeps no state, so scanner enable and toggle notifications need no action.
        /// </summary>
        public void OnScannerEnabled(bool wasOff) { }

        public void OnScannerToggled() { }
    }

    /// <summary>
    /// Toggle-aware beam: tracks trigger presses with a stopwatch window
    /// and a re-arm flag so that repeated key-downs and short presses
    /// keep the reader firing without double starts.
    /// </summary>
    internal sealed class ToggleAwareBeamStrategy : IMeferiBeamStrategy
    {
        // Extra slack beyond Meferi's own ScanTimeout before the stopwatch window counts as expired.
        private const long BEAM_TIMEOUT_MARGIN_MS = 50L;
        /// <summary>
        /// Used when ScanTimeout is not positive or cannot be read; it equals the value a 5000 ms
        /// SDK timeout would give once the margin is added.
        /// </summary>
        private const long DEFAULT_BEAM_TIMEOUT_MS = 5050L;

        /// <summary>
        /// Source of ScanEnable, ScanTimeout and KeyScan for every method below.
        /// </summary>
        private readonly ScanManager _manager;
        /// <summary>
        /// Key codes treated as the trigger; any other key is returned from the handlers untouched
        /// and not marked handled.
        /// </summary>
        private readonly List<Keycode> _triggerKeys;
        /// <summary>
        /// Fixed at construction; a later change to the SDK's ScanTimeout is not picked up.
        /// </summary>
        private readonly long _beamTimeoutMs;

        /// <summary>
        /// When set, the next call to <see cref="TryStartFiringBeam"/>
        /// starts the reader regardless of the stopwatch and clears the flag.
        /// </summary>
        private bool _allowKeyScan;

        /// <summary>
        /// Stopwatch for the "firing" window. Reset on every keyUp; read
        /// by <see cref="TryStartFiringBeam"/>.
        /// </summary>
        private readonly Stopwatch _beamStopwatch = new Stopwatch();

        /// <summary>
        /// Set by <see cref="OnScannerEnabled"/> when the scanner was off.
        /// When set, the next keyDown with REPEAT_COUNT &gt; 0 re-arms
        /// KeyScan(true). Cleared by KeyUp and by the start/stop calls.
        /// </summary>
        private bool _beamReArmPending;

        /// <summary>
        /// Dedups repeated keyDown events that share an Android DownTime.
        /// </summary>
        private long _lastDownTime;

        /// <summary>
        /// Wrapper over <see cref="ScanManager.ScanEnable"/>.
        /// </summary>
        private bool IsTurnedOn => _manager.ScanEnable;

        /// <summary>
        /// The timeout is resolved here, so the manager must be usable at construction or the
        /// default is used.
        /// </summary>
        public ToggleAwareBeamStrategy(ScanManager manager, List<Keycode> triggerKeys)
        {
            _manager = manager;
            _triggerKeys = triggerKeys;
            _beamTimeoutMs = ResolveBeamTimeoutMs();
        }

        /// <summary>
        /// Example: ScanTimeout 3000 gives 3050; ScanTimeout 0 or below gives 5050; if reading it
        /// throws, the exception is logged and 5050 is returned.
        /// </summary>
        private long ResolveBeamTimeoutMs()
        {
            try
            {
                long sdk = _manager.ScanTimeout;
                return sdk > 0 ? sdk + BEAM_TIMEOUT_MARGIN_MS : DEFAULT_BEAM_TIMEOUT_MS;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return DEFAULT_BEAM_TIMEOUT_MS;
            }
        }

        /// <summary>
        /// Marks trigger key-downs handled unless an exception is thrown, so the trigger press is
        /// not passed on; only the re-arm path calls KeyScan here, and ordinary starts go through
        /// TryStartFiringBeam.
        /// </summary>
        public void HandleKeyDown(KeyEventArgs e)
        {
            if (!_triggerKeys.Contains(e.KeyCode))
                return;
            // Duplicate events from the same press (same DownTime) are ignored.
            if (e.Event.DownTime == _lastDownTime)
                return;
            // Traced: the first down (RepeatCount 0) with the scanner on falls to the else branch
            // and records its DownTime, so repeats of that press are dropped above; with the
            // scanner off nothing is recorded, so repeats still reach HandleTriggerDown after
            // OnScannerEnabled(true) sets re-arm.
            try
            {
                // A re-arm started the beam, so this press's DownTime is recorded to drop its
                // remaining repeats.
                if (HandleTriggerDown(e))
                    _lastDownTime = e.Event.DownTime;
                else if (IsTurnedOn)
                {
                    // The scanner is already on — reset the stopwatch.
                    _allowKeyScan = false;
                    // Clearing the allow flag and restarting the window means a TryStartFiringBeam
                    // soon after this key-down will not call KeyScan(true) a second time.
                    _beamStopwatch.Restart();
                    _lastDownTime = e.Event.DownTime;
                }
                // Reached on every path that did not throw, including the one where the scanner is
                // off and nothing else changed.
                e.Handled = true;
            }
            catch (Exception ex) { Log.Write(ex); }
        }

        /// <summary>
        /// Ends the press: the re-arm flag is dropped, the window is zeroed and stopped, and the
        /// allow flag is set, so the next TryStartFiringBeam calls KeyScan(true) straight away.
        /// </summary>
        public void HandleKeyUp(KeyEventArgs e)
        {
            if (!_triggerKeys.Contains(e.KeyCode))
                return;
            try
            {
                _beamReArmPending = false;
                // Reset stops the stopwatch as well as zeroing it, so until the next Restart the
                // elapsed time stays 0 and only the allow flag can trigger a start.
                _beamStopwatch.Reset();
                _allowKeyScan = true;
                // Stops the reader on release even if no start was issued during this press.
                _manager.KeyScan(false);
                e.Handled = true;
            }
            catch (Exception ex) { Log.Write(ex); }
        }

        /// <summary>
        /// Lets the next start call through at once; wasOff also arms the re-arm path so a trigger
        /// that is still held resumes firing on its next repeat.
        /// </summary>
        public void OnScannerEnabled(bool wasOff)
        {
            _allowKeyScan = true;
            if (wasOff)
                _beamReArmPending = true;
        }

        /// <summary>
        /// Zeroes and stops the window, so after a toggle a start depends on the allow flag alone.
        /// </summary>
        public void OnScannerToggled()
        {
            _beamStopwatch.Reset();
        }

        /// <summary>
        /// Returns true only when it called KeyScan(true): a repeated key-down (RepeatCount above
        /// 0) with re-arm pending and the scanner on. A first key-down (RepeatCount 0) cancels any
        /// pending re-arm, so re-arm applies only to a press already under way.
        /// </summary>
        private bool HandleTriggerDown(KeyEventArgs e)
        {
            try
            {
                if (e.Event.RepeatCount == 0)
                {
                    _beamReArmPending = false;
                    return false;
                }
                // IsTurnedOn reads ScanEnable from the manager on each call; if the scanner is off
                // the pending flag stays set for a later repeat.
                if (_beamReArmPending && IsTurnedOn)
                {
                    // The window restarts and both flags clear, so a following TryStartFiringBeam
                    // inside the timeout does not start the reader again.
                    _manager.KeyScan(true);
                    _beamStopwatch.Restart();
                    _allowKeyScan = false;
                    _beamReArmPending = false;
                    return true;
                }
                return false;
            }
            catch (Exception ex) { Log.Write(ex); return false; }
        }

        /// <summary>
        /// Returns true whether or not it started the reader, and false only if something inside
        /// throws. Example with a 5050 ms timeout: at 1000 ms elapsed and the allow flag clear, no
        /// KeyScan call is made; at 6000 ms, or with the flag set, KeyScan(true) runs and the
        /// window restarts.
        /// </summary>
        public bool TryStartFiringBeam()
        {
            try
            {
                // An explicit start replaces any pending re-arm from a key repeat.
                _beamReArmPending = false;
                if (_beamStopwatch.ElapsedMilliseconds > _beamTimeoutMs || _allowKeyScan)
                {
                    // The flag is cleared before KeyScan, so if KeyScan throws the flag stays
                    // cleared and the window is not restarted.
                    _allowKeyScan = false;
                    _manager.KeyScan(true);
                    _beamStopwatch.Restart();
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return false;
            }
        }

        /// <summary>
        /// The flags change only after KeyScan(false) returns; if it throws, they are left as they
        /// were and false is returned.
        /// </summary>
        public bool TryStopFiringBeam()
        {
            try
            {
                _manager.KeyScan(false);
                // Setting the allow flag makes the next start call KeyScan(true) even though the
                // stopwatch is still inside its window.
                _allowKeyScan = true;
                _beamReArmPending = false;
                return true;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return false;
            }
        }
    }
}
