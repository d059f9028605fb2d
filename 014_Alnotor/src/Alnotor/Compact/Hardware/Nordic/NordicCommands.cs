/*
 * Holds the command codes for a barcode device and builds the registries that pair each enable
 * command with its disable command. Plain string constants cover general settings, per-symbology
 * prefix and suffix codes, and character-encoding helpers. Symbology on/off commands are
 * BarcodeTypeCommand objects created by static field initializers in BarcodeTypes. Each
 * constructor writes its object into one of two shared static dictionaries, and Disable commands
 * also link to their Enable partner and copy its BarcodeType. BarcodeTypes.Initialize must run
 * before GetReverseCommand or either dictionary is read, because nothing is registered until those
 * initializers execute.
 */
using Alnotor.Barcoding;
using System;
using System.Collections.Generic;

namespace Alnotor.Compact.Hardware.Nordic
{
    /// <summary>
    /// The static constructor at the end of this class runs before any static field here is first
    /// read, including the reads made from BarcodeTypeCommand's constructor. As a result, both
    /// dictionaries exist by the time the first command registers itself.
    /// </summary>
    internal static class NordicCommands
    {
        #region Properties

        /// <summary>
        /// Maps the code string of every EnableOnly command to that same command object. Only the
        /// BarcodeTypeCommand constructor fills it, and it assigns through the indexer, so a second
        /// command with a code already in use replaces the first entry instead of throwing. It
        /// stays empty until BarcodeTypes.EnableSingle's field initializers have run.
        /// </summary>
        internal static Dictionary<string, BarcodeTypeCommand> SingleEnableCommands;
        /// <summary>
        /// Maps a command's code to its opposite command, not to itself. After Disable.Code39 is
        /// built, the key "VB" yields Enable.Code39 and the key "B2" yields Disable.Code39. Only
        /// pairs joined through the revert argument appear here, so an Enable command that no
        /// Disable command names as revert, or a Disable command built without one, has no entry.
        /// </summary>
        internal static Dictionary<string, BarcodeTypeCommand> RevertableCommands;

        #endregion

        #region Command chars

        /// <summary>
        /// Paired with CommandEnd, which is this same string with its characters in reverse order.
        /// Neither marker is part of the list that GetPrefixesCommand returns.
        /// </summary>
        public const string CommandStart = "@MENU_OPTO@ZZ";
        public const string CommandEnd = "ZZ@OTPO_UNEM@";

        /// <summary>
        /// Reset prefixes and suffixes
        /// </summary>
        public const string PrefixDelimitter = "7D"; // 7D ^
        /// <summary>
        /// Single-character form kept alongside the two-character PrefixDelimitter code.
        /// </summary>
        public const char CharPrefixDelimitter = '^';

        /// <summary>
        /// Enable GS1 symbolgy identifier (transmit AIM identifiers)
        /// </summary>
        public const string EnableGS1Symbols = "OG";

        /// <summary>
        /// Disable GS1 symbolgy identifier
        /// </summary>
        public const string DisableGS1Symbols = "OF";

        /// <summary>
        /// Transmit AIM Identifiers – ISO/IEC
        /// </summary>
        public const string EnableTransmitIsoIec = "BL5";

        /// <summary>
        /// Do not transmit AIM Identifiers – ISO/IEC
        /// </summary>
        public const string DisableTransmitIsoIec = "BL6";

        /// <summary>
        /// Output AIM Identifiers – ISO/IEC
        /// </summary>
        public const string EnableOutputIsoIec = "X/R";

        /// <summary>
        /// Do not output AIM Identifiers – ISO/IEC
        /// </summary>
        public const string DisableOutputIsoIec = "X/Q";

        /// <summary>
        /// No Case Conversion
        /// </summary>
        public const string NoCaseConversion = "YZ";

        /// <summary>
        /// To Upper Case
        /// </summary>
        public const string ToUpperCase = "YW";

        /// <summary>
        /// To Lower Case
        /// </summary>
        public const string ToLowerCase = "YX";

        /// <summary>
        /// Exchange Case
        /// </summary>
        public const string ExchangeCase = "YY";

        /// <summary>
        /// Transmit upper ASCII
        /// </summary>
        public const string TransmitUpperASCII = "BLX";

        /// <summary>
        /// Directly Transmit upper ASCII
        /// </summary>
        public const string NotTransmitUpperASCII = "BLY";

        /// <summary>
        /// Always the first element of the list built by GetPrefixesCommand.
        /// </summary>
        public const string Preamble = "MZ";

        /// <summary>
        /// Counterpart of Preamble. GetPrefixesCommand does not add it.
        /// </summary>
        public const string Postamble = "PS";
        #endregion

        #region Prefix commands

        /// <summary>
        /// Holds one code per symbology name. SuffixCommands uses the same member names with
        /// different codes, so a symbology's prefix code and suffix code share a name across the
        /// two classes. GetPrefixesCommand uses only EAN128, Code128, GS1DataBar,
        /// GS1DataBarExpanded and GS1DataBarLimited from here.
        /// </summary>
        internal static class PrefixCommands
        {
            internal const string UPCA = "N1";
            internal const string UPCA_add = "M0";
            internal const string UPCE = "N2";
            internal const string UPCE_add = "M1";
            internal const string EAN13 = "N3";
            internal const string EAN13_add = "M2";
            internal const string EAN8 = "N4";
            internal const string EAN8_add = "M3";
            internal const string Code39 = "M4";
            internal const string CodaBar = "M5";
            internal const string Industrial2of5 = "M6";
            internal const string Interleaved2of5 = "M7";
            internal const string SCode = "MB";
            internal const string Matrix2of5 = "GL";
            internal const string IATA = "I8";
            internal const string Code93 = "M8";
            internal const string Code128 = "M9";
            /// <summary>
            /// One of the three-character codes. GetPrefixesCommand sends it directly after the
            /// code identification field and follows it with Dynamic('E').
            /// </summary>
            internal const string EAN128 = "XMX";
            internal const string MSI = "N0";
            internal const string Telepen = "L8";
            internal const string UK = "MA";
            internal const string DataMatrix = "MD";
            internal const string QRCode = "MK";
            internal const string MaxiCode = "ML";
            internal const string PDF417 = "OC";
            internal const string GS1DataBar = "OE";
            internal const string MicroPDF = "OD";
            internal const string Aztec = "BF0";
            internal const string Code11 = "BLD";
            internal const string Tri_Optic = "MC";
            internal const string KPostal = "*$";
            internal const string DotCode = "DOF";
            internal const string IntelligentMail = "D5I";
            internal const string PostNet = "D6D";
            internal const string Planet = "DG5";
            internal const string JapanPostal = "D5S";
            internal const string NetherlandsKIX = "D5N";
            internal const string UKPostal = "DGA";
            internal const string AUstralianPostal = "D6P";
            internal const string Mailmark4StatePostal = "DGV";
            internal const string GS1DataBarOmnidirectional = "D6G";
            internal const string GS1DataBarLimited = "D6H";
            internal const string GS1DataBarExpanded = "D6I";
            internal const string GS1Composite = "RR";
            internal const string Codablock_F = "D4S";
            internal const string ChineseSensible = "D4N";
            internal const string MachinePassport = "DJJ";
            internal const string MachineVisaA = "DJK";
            internal const string MachineVisaB = "DJL";
            internal const string TravelDoc11 = "DJM";
            internal const string TravelDoc12 = "DJN";
            internal const string ISBN = "DJO";
            internal const string JapanBook = "DJY";
            internal const string JapanDriveLicense = "DKQ";
            internal const string JapanPrivateNumber = "DKR";
        }

        #endregion

        #region Suffix commands

        /// <summary>
        /// Matched to PrefixCommands by member name; for example, Code128 is "M9" as a prefix and
        /// "O9" as a suffix. No code in NordicCommands reads these constants.
        /// </summary>
        internal static class SuffixCommands
        {
            internal const string UPCA = "N6";
            internal const string UPCA_add = "O0";
            internal const string UPCE = "N7";
            internal const string UPCE_add = "O1";
            internal const string EAN13 = "N8";
            internal const string EAN13_add = "O2";
            internal const string EAN8 = "N9";
            internal const string EAN8_add = "O3";
            internal const string Code39 = "O4";
            internal const string CodaBar = "O5";
            internal const string Industrial2of5 = "O6";
            internal const string Interleaved2of5 = "O7";
            internal const string SCode = "OB";
            internal const string Matrix2of5 = "GM";
            internal const string IATA = "I9";
            internal const string Code93 = "O8";
            internal const string Code128 = "O9";
            internal const string EAN128 = "XOX";
            internal const string MSI = "N5";
            internal const string Telepen = "L9";
            internal const string UK = "OA";
            internal const string DataMatrix = "PO";
            internal const string QRCode = "PW";
            internal const string MaxiCode = "PX";
            internal const string PDF417 = "PY";
            internal const string GS1DataBar = "PQ";
            internal const string MicroPDF = "PZ";
            internal const string Aztec = "BF1";
            internal const string Code11 = "BLE";
            internal const string Tri_Optic = "PN";
            internal const string KPostal = "*%";
            internal const string DotCode = "DOG";
            internal const string IntelligentMail = "D5J";
            internal const string PostNet = "D6E";
            internal const string Planet = "DG6";
            internal const string JapanPostal = "D5T";
            internal const string NetherlandsKIX = "D5O";
            internal const string UKPostal = "DBG";
            internal const string AUstralianPostal = "D6Q";
            internal const string Mailmark4StatePostal = "DGW";
            internal const string GS1DataBarOmnidirectional = "D6J";
            internal const string GS1DataBarLimited = "D6K";
            internal const string GS1DataBarExpanded = "D6L";
            internal const string GS1Composite = "RS";
            internal const string Codablock_F = "D4T";
            internal const string ChineseSensible = "D4O";
            internal const string MachinePassport = "DJP";
            internal const string MachineVisaA = "DJQ";
            internal const string MachineVisaB = "DJR";
            internal const string TravelDoc11 = "DJS";
            internal const string TravelDoc12 = "DJT";
            internal const string ISBN = "DJU";
            internal const string JapanBook = "DJZ";
            internal const string JapanDriveLicense = "DKS";
            internal const string JapanPrivateNumber = "DKT";
        }

        #endregion

        #region Directed input codes

        /// <summary>
        /// Holds the field codes documented below, plus Dynamic. Dynamic turns literal characters
        /// into two-character codes whose first character marks the character's class.
        /// </summary>
        internal static class DirectInputChars
        {
            /// <summary>
            /// Symbol type
            /// </summary>
            internal const string CodeIdentification = "$2";

            /// <summary>
            /// Length of symbol
            /// </summary>
            internal const string CodeLength = "$6";

            /// <summary>
            /// Timestamp
            /// </summary>
            internal const string Timestamp = "$TM";

            /// <summary>
            /// Reading direction of linear barcode
            /// </summary>
            internal const string ReadDirection = "$4";

            /// <summary>
            /// Encodes each character of inputString through Dynamic(char) and keeps positions, so
            /// result[k] is the code for inputString[k]. The array always has inputString.Length
            /// entries. A character that Dynamic(char) rejects leaves an empty string in its slot
            /// rather than shortening the array; for example, "A1b-" gives {"0A", "Q1", "$b", ""}.
            /// An empty input gives an empty array, and a null input throws NullReferenceException
            /// when Length is read.
            /// </summary>
            internal static string[] Dynamic(string inputString)
            {
                // Sized once from Length. Every character fills exactly one slot, so no resizing
                // or trimming is needed afterwards.
                string[] result = new string[inputString.Length];
                // Starts at -1 because it is incremented before each store, so the first character
                // lands at index 0.
                int i = -1;
                foreach (char c in inputString)
                {
                    i++;
                    result[i] = Dynamic(c);
                }

                return result;
            }

            /// <summary>
            /// Puts a class marker in front of the character: "Q" for digits, "0" for uppercase
            /// letters, "$" for lowercase letters. So '7' becomes "Q7", 'E' becomes "0E" and 'a'
            /// becomes "$a". The tests are char.IsDigit, char.IsUpper and char.IsLower, which also
            /// accept non-ASCII digits and letters, such as 'É' giving "0É". Anything else, such as
            /// a space or punctuation, returns an empty string after a log entry.
            /// </summary>
            internal static string Dynamic(char inputChar)
            {
                string result = string.Empty;
                if (char.IsDigit(inputChar))
                {
                    result = "Q";
                }
                else if (char.IsUpper(inputChar))
                {
                    result = "0";
                }
                else if (char.IsLower(inputChar))
                {
                    result = "$";
                }
                else
                {
                    // Returns at once, so no marker and no character are appended. The caller
                    // receives "", and Dynamic(string) stores it unchanged in that position.
                    Log.Write(LR.Get("Char is not supported!"), Log.LogType.Verbose);
                    return "";
                }

                // Appends the original character after the one-character marker, so every
                // non-empty result is exactly two characters long.
                result += inputChar.ToString();
                return result;
            }
        }

        #endregion

        #region Barcode types

        /// <summary>
        /// Holds the three sets of symbology on/off commands. Their objects exist, and the
        /// dictionaries are filled, only after each nested class's static field initializers have
        /// run.
        /// </summary>
        internal static class BarcodeTypes
        {
            /// <summary>
            /// Set after the first full Initialize call, so later calls return at once. Each nested
            /// class's type initializer runs only once in any case; the flag just skips the three
            /// calls.
            /// </summary>
            internal static bool Init = false;

            /// <summary>
            /// Forces EnableSingle, Enable and Disable to build all their commands, which fills
            /// SingleEnableCommands and RevertableCommands. Call this before GetReverseCommand,
            /// RevertCommand or any read of the dictionaries. Otherwise lookups return null, or
            /// pairs are not yet linked.
            /// </summary>
            internal static void Initialize()
            {
                if (Init)
                {
                    return;
                }

                // Each Initialize body is empty. Calling it counts as a first access to the class,
                // which runs its static constructor and, with it, every field initializer in that
                // class. Enable is built before Disable here, although Disable's references to
                // Enable members would trigger Enable's initialization on their own.
                EnableSingle.Initialize();
                Enable.Initialize();
                Disable.Initialize();

                Init = true;
            }

            /// <summary>
            /// Commands of type EnableOnly. Their constructor stores them in SingleEnableCommands
            /// and returns before any revert handling. They therefore never get an opposite and
            /// never appear in RevertableCommands.
            /// </summary>
            internal static class EnableSingle
            {
                /// <summary>
                /// An explicit static constructor, even an empty one, makes the runtime initialize
                /// the class's static fields at the first access to any of its members. That is
                /// what lets the empty Initialize method trigger construction of every command
                /// below.
                /// </summary>
                static EnableSingle()
                {
                }

                /// <summary>
                /// Has no body of its own. Its only effect is the first-access initialization
                /// described at the static constructor.
                /// </summary>
                internal static void Initialize()
                {
                }

                /// <summary>
                /// A command created without a BarcodeType argument, such as this one, keeps
                /// BarcodeType.None.
                /// </summary>
                internal static BarcodeTypeCommand All1D = new BarcodeTypeCommand("BCA", BarcodeTypeCommand.CommandType.EnableOnly);

                /// <summary>
                /// The same symbology appears in all three sets under different codes. Code11 is
                /// "BLB" here, "BLC" in Enable and "BLA" in Disable, and only the Enable and
                /// Disable objects are linked to each other.
                /// </summary>
                internal static BarcodeTypeCommand Code11 = new BarcodeTypeCommand("BLB", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.Code11);
                internal static BarcodeTypeCommand Code39 = new BarcodeTypeCommand("A2", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.Code39);
                internal static BarcodeTypeCommand Code49 = new BarcodeTypeCommand("AA", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.Code49);
                internal static BarcodeTypeCommand Code93 = new BarcodeTypeCommand("A5", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.Code93);
                internal static BarcodeTypeCommand Code128 = new BarcodeTypeCommand("A6", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.Code128);
                internal static BarcodeTypeCommand Codabar = new BarcodeTypeCommand("A3", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.Codabar);

                internal static BarcodeTypeCommand EAN = new BarcodeTypeCommand("J4", BarcodeTypeCommand.CommandType.EnableOnly);
                internal static BarcodeTypeCommand EAN_2 = new BarcodeTypeCommand("J5", BarcodeTypeCommand.CommandType.EnableOnly);
                internal static BarcodeTypeCommand EAN_5 = new BarcodeTypeCommand("J6", BarcodeTypeCommand.CommandType.EnableOnly);
                internal static BarcodeTypeCommand EAN8 = new BarcodeTypeCommand("JA", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.EAN8);
                internal static BarcodeTypeCommand EAN8_2 = new BarcodeTypeCommand("JB", BarcodeTypeCommand.CommandType.EnableOnly);
                internal static BarcodeTypeCommand EAN8_5 = new BarcodeTypeCommand("JC", BarcodeTypeCommand.CommandType.EnableOnly);
                internal static BarcodeTypeCommand EAN13 = new BarcodeTypeCommand("JG", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.EAN13);
                /// <summary>
                /// EAN13 and its addendum variants map to their own BarcodeType values, while the
                /// plain EAN and EAN8 addendum commands above carry None.
                /// </summary>
                internal static BarcodeTypeCommand EAN13_2 = new BarcodeTypeCommand("JH", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.EAN13_Addendum2);
                internal static BarcodeTypeCommand EAN13_5 = new BarcodeTypeCommand("JI", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.EAN13_Addendum5);

                internal static BarcodeTypeCommand IATA = new BarcodeTypeCommand("A4", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.IATA);
                internal static BarcodeTypeCommand Industrial2of5 = new BarcodeTypeCommand("J7", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.Industrial2of5);
                internal static BarcodeTypeCommand Interleaved2of5 = new BarcodeTypeCommand("J8", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.Interleaved2of5);
                internal static BarcodeTypeCommand Matrix2of5 = new BarcodeTypeCommand("AB", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.Matrix2of5);
                internal static BarcodeTypeCommand MSI_Plessey = new BarcodeTypeCommand("A7", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.MSI);
                internal static BarcodeTypeCommand Nixdorf = new BarcodeTypeCommand("A8", BarcodeTypeCommand.CommandType.EnableOnly, null);
                internal static BarcodeTypeCommand SCode = new BarcodeTypeCommand("RA", BarcodeTypeCommand.CommandType.EnableOnly);
                internal static BarcodeTypeCommand Telepen = new BarcodeTypeCommand("A9", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.Telepen);
                internal static BarcodeTypeCommand TriOptic = new BarcodeTypeCommand("JD", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.TriOptic);
                internal static BarcodeTypeCommand UK_Plessey = new BarcodeTypeCommand("A1", BarcodeTypeCommand.CommandType.EnableOnly);

                internal static BarcodeTypeCommand AllUPC_EAN = new BarcodeTypeCommand("J0", BarcodeTypeCommand.CommandType.EnableOnly);
                /// <summary>
                /// UPC codes here follow a letter suffix: A, B and C pick UPCA, UPCE and UPCE1, and
                /// the J1, J2 and J3 prefixes pick the base and _2 and _5 variants. Bare J1, J2 and
                /// J3 are the combined A/E commands, which have no BarcodeType. UPCE1_5 is the
                /// exception and uses "J9".
                /// </summary>
                internal static BarcodeTypeCommand UPCA = new BarcodeTypeCommand("J1A", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.UPCA);
                internal static BarcodeTypeCommand UPCA_2 = new BarcodeTypeCommand("J2A", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.UPCA_Addendum2);
                internal static BarcodeTypeCommand UPCA_5 = new BarcodeTypeCommand("J3A", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.UPCA_Addendum5);
                internal static BarcodeTypeCommand UPC_A_E = new BarcodeTypeCommand("J1", BarcodeTypeCommand.CommandType.EnableOnly);
                internal static BarcodeTypeCommand UPC_A_E_2 = new BarcodeTypeCommand("J2", BarcodeTypeCommand.CommandType.EnableOnly);
                internal static BarcodeTypeCommand UPC_A_E_5 = new BarcodeTypeCommand("J3", BarcodeTypeCommand.CommandType.EnableOnly);
                internal static BarcodeTypeCommand UPCE = new BarcodeTypeCommand("J1B", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.UPCE);
                internal static BarcodeTypeCommand UPCE_2 = new BarcodeTypeCommand("J2B", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.UPCE_Addendum2);
                internal static BarcodeTypeCommand UPCE_5 = new BarcodeTypeCommand("J3B", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.UPCE_Addendum5);
                internal static BarcodeTypeCommand UPCE1 = new BarcodeTypeCommand("J1C", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.UPCE1);
                internal static BarcodeTypeCommand UPCE1_2 = new BarcodeTypeCommand("J2C", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.UPCE1_Addendum2);
                internal static BarcodeTypeCommand UPCE1_5 = new BarcodeTypeCommand("J9", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.UPCE1_Addendum5);

                // GS1 Family
                internal static BarcodeTypeCommand AllGS1DataBar = new BarcodeTypeCommand("BC6", BarcodeTypeCommand.CommandType.EnableOnly);
                /// <summary>
                /// Uses the same code "BC6" as AllGS1DataBar on the line above.
                /// SingleEnableCommands is written through its indexer, so the entry for "BC6" ends
                /// up holding this object, the later of the two.
                /// </summary>
                internal static BarcodeTypeCommand GS1DataBar = new BarcodeTypeCommand("BC6", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.R_SSCC);
                internal static BarcodeTypeCommand GS1DataBarLimited = new BarcodeTypeCommand("JJ", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.GS1_128_CompositeC);
                internal static BarcodeTypeCommand GS1DataBarExpanded = new BarcodeTypeCommand("JK", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.GS1_128_CompositeAB);

                // All 2D
                internal static BarcodeTypeCommand All2D = new BarcodeTypeCommand("BCB", BarcodeTypeCommand.CommandType.EnableOnly);

                internal static BarcodeTypeCommand Aztec = new BarcodeTypeCommand("BC5", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.Aztec);
                internal static BarcodeTypeCommand AztecRunes = new BarcodeTypeCommand("BF4", BarcodeTypeCommand.CommandType.EnableOnly);
                internal static BarcodeTypeCommand ChineseSensible = new BarcodeTypeCommand("D4K", BarcodeTypeCommand.CommandType.EnableOnly);
                internal static BarcodeTypeCommand Codablock_F = new BarcodeTypeCommand("D4R", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.Codablock_F);
                internal static BarcodeTypeCommand DataMatrix = new BarcodeTypeCommand("BC0", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.DataMatrix);
                internal static BarcodeTypeCommand OldDataMatrix = new BarcodeTypeCommand("BG2", BarcodeTypeCommand.CommandType.EnableOnly);
                internal static BarcodeTypeCommand DotCode = new BarcodeTypeCommand("DOC", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.DotCode);
                internal static BarcodeTypeCommand MaxiCode = new BarcodeTypeCommand("BC2", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.MaxiCode);
                internal static BarcodeTypeCommand MicroPDF417 = new BarcodeTypeCommand("BC4", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.MicroPDF417);
                internal static BarcodeTypeCommand MicroQRCode = new BarcodeTypeCommand("D38", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.MicroQRCode);
                internal static BarcodeTypeCommand PDF417 = new BarcodeTypeCommand("BC3", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.PDF417);
                internal static BarcodeTypeCommand QRCode = new BarcodeTypeCommand("BC1", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.QR);

                // Postal symbology
                internal static BarcodeTypeCommand AustralianPostal = new BarcodeTypeCommand("D6O", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.AUKIX_AUPost);
                internal static BarcodeTypeCommand ChinesePostMatrix_2_5 = new BarcodeTypeCommand("JE", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.Chinese2of5);
                internal static BarcodeTypeCommand IntelligentMailBarcode = new BarcodeTypeCommand("D5H", BarcodeTypeCommand.CommandType.EnableOnly);
                internal static BarcodeTypeCommand JapanesePostal = new BarcodeTypeCommand("D5R", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.JapPost);
                internal static BarcodeTypeCommand KoreanPostalAuthority = new BarcodeTypeCommand("JL", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.KoreanKID);
                internal static BarcodeTypeCommand Mailmark_4_State_Postal = new BarcodeTypeCommand("DGS", BarcodeTypeCommand.CommandType.EnableOnly);
                internal static BarcodeTypeCommand NetherlandsKIX = new BarcodeTypeCommand("D5M", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.NetherlandsKIXCode);
                internal static BarcodeTypeCommand PLANET = new BarcodeTypeCommand("DG2", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.Planet);
                internal static BarcodeTypeCommand POSTNET = new BarcodeTypeCommand("D6C", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.Postnet);
                internal static BarcodeTypeCommand UKPostal = new BarcodeTypeCommand("DG7", BarcodeTypeCommand.CommandType.EnableOnly, null, BarcodeType.UKPostal);
            }

            /// <summary>
            /// Enable commands are created without a revert argument, so their own constructor
            /// stores them in no dictionary. The matching Disable command, built later, links to
            /// them, registers both codes in RevertableCommands and sets their _revert field.
            /// </summary>
            internal static class Enable
            {
                /// <summary>
                /// Explicit for the same reason as in EnableSingle: it ties field initialization to
                /// the first member access, such as the Initialize call.
                /// </summary>
                static Enable()
                {
                }

                internal static void Initialize()
                {
                }

                /// <summary>
                /// An Enable command without a BarcodeType, like this one, could only gain one from
                /// its Disable partner. No Disable command passes a type, so such commands stay at
                /// None.
                /// </summary>
                internal static BarcodeTypeCommand All = new BarcodeTypeCommand("A0", BarcodeTypeCommand.CommandType.Enable);
                internal static BarcodeTypeCommand All1D = new BarcodeTypeCommand("BCM", BarcodeTypeCommand.CommandType.Enable);

                internal static BarcodeTypeCommand Codabar = new BarcodeTypeCommand("B3", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.Codabar);
                internal static BarcodeTypeCommand Code11 = new BarcodeTypeCommand("BLC", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.Code11);
                internal static BarcodeTypeCommand Code39 = new BarcodeTypeCommand("B2", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.Code39);
                /// <summary>
                /// No Disable command passes this object as its revert. So "BA" never enters
                /// RevertableCommands, and GetReverseCommand("BA") returns null. The same holds for
                /// Nixdorf ("B8").
                /// </summary>
                internal static BarcodeTypeCommand Code49 = new BarcodeTypeCommand("BA", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.Code49);
                internal static BarcodeTypeCommand Code93 = new BarcodeTypeCommand("B5", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.Code93);
                internal static BarcodeTypeCommand Code128 = new BarcodeTypeCommand("B6", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.Code128);
                internal static BarcodeTypeCommand EAN = new BarcodeTypeCommand("R4", BarcodeTypeCommand.CommandType.Enable);
                internal static BarcodeTypeCommand EAN_2 = new BarcodeTypeCommand("R5", BarcodeTypeCommand.CommandType.Enable);
                internal static BarcodeTypeCommand EAN_5 = new BarcodeTypeCommand("R6", BarcodeTypeCommand.CommandType.Enable);
                internal static BarcodeTypeCommand EAN8 = new BarcodeTypeCommand("JO", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.EAN8);
                internal static BarcodeTypeCommand EAN8_2 = new BarcodeTypeCommand("JP", BarcodeTypeCommand.CommandType.Enable);
                internal static BarcodeTypeCommand EAN8_5 = new BarcodeTypeCommand("JQ", BarcodeTypeCommand.CommandType.Enable);
                internal static BarcodeTypeCommand EAN13 = new BarcodeTypeCommand("JU", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.EAN13);
                internal static BarcodeTypeCommand EAN13_2 = new BarcodeTypeCommand("JV", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.EAN13_Addendum2);
                internal static BarcodeTypeCommand EAN13_5 = new BarcodeTypeCommand("JW", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.EAN13_Addendum5);
                internal static BarcodeTypeCommand IATA = new BarcodeTypeCommand("B4", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.IATA);
                internal static BarcodeTypeCommand Industrial2of5 = new BarcodeTypeCommand("R7", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.Industrial2of5);
                internal static BarcodeTypeCommand Interleaved2of5 = new BarcodeTypeCommand("R8", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.Interleaved2of5);
                internal static BarcodeTypeCommand Matrix2of5 = new BarcodeTypeCommand("BB", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.Matrix2of5);
                internal static BarcodeTypeCommand MSI_Plessey = new BarcodeTypeCommand("B7", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.MSI);
                internal static BarcodeTypeCommand Nixdorf = new BarcodeTypeCommand("B8", BarcodeTypeCommand.CommandType.Enable);
                internal static BarcodeTypeCommand SCode = new BarcodeTypeCommand("R9", BarcodeTypeCommand.CommandType.Enable);
                internal static BarcodeTypeCommand Telepen = new BarcodeTypeCommand("B9", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.Telepen);
                internal static BarcodeTypeCommand TriOptic = new BarcodeTypeCommand("JZ", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.TriOptic);
                internal static BarcodeTypeCommand UK_Plessey = new BarcodeTypeCommand("B1", BarcodeTypeCommand.CommandType.Enable);
                internal static BarcodeTypeCommand UPCA = new BarcodeTypeCommand("R1A", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.UPCA);
                internal static BarcodeTypeCommand UPCA_2 = new BarcodeTypeCommand("R2A", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.UPCA_Addendum2);
                internal static BarcodeTypeCommand UPCA_5 = new BarcodeTypeCommand("R3A", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.UPCA_Addendum5);
                internal static BarcodeTypeCommand UPCE = new BarcodeTypeCommand("R1B", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.UPCE);
                internal static BarcodeTypeCommand UPCE_2 = new BarcodeTypeCommand("R2B", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.UPCE_Addendum2);
                internal static BarcodeTypeCommand UPCE_5 = new BarcodeTypeCommand("R3B", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.UPCE_Addendum5);
                internal static BarcodeTypeCommand UPCE1 = new BarcodeTypeCommand("KQ", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.UPCE1);
                internal static BarcodeTypeCommand UPCE1_2 = new BarcodeTypeCommand("R2C", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.UPCE1_Addendum2);
                internal static BarcodeTypeCommand UPCE1_5 = new BarcodeTypeCommand("R3C", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.UPCE1_Addendum5);
                internal static BarcodeTypeCommand UPCA_E = new BarcodeTypeCommand("R1", BarcodeTypeCommand.CommandType.Enable);
                internal static BarcodeTypeCommand UPCA_E_2 = new BarcodeTypeCommand("R2", BarcodeTypeCommand.CommandType.Enable);
                internal static BarcodeTypeCommand UPCA_E_5 = new BarcodeTypeCommand("R3", BarcodeTypeCommand.CommandType.Enable);

                // GS1 Family
                internal static BarcodeTypeCommand AllGS1DataBar = new BarcodeTypeCommand("BCI", BarcodeTypeCommand.CommandType.Enable);
                /// <summary>
                /// The GS1 DataBar commands here carry the BarcodeType values. The Disable commands
                /// "SJ", "SK" and "SL" copy those types when they are built.
                /// </summary>
                internal static BarcodeTypeCommand GS1DataBar = new BarcodeTypeCommand("JX", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.R_SSCC);
                internal static BarcodeTypeCommand GS1DataBarLimited = new BarcodeTypeCommand("JY", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.GS1_128_CompositeC);
                internal static BarcodeTypeCommand GS1DataBarExpanded = new BarcodeTypeCommand("DR", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.GS1_128_CompositeAB);

                // All 2D
                internal static BarcodeTypeCommand All2D = new BarcodeTypeCommand("BCN", BarcodeTypeCommand.CommandType.Enable);

                internal static BarcodeTypeCommand Aztec = new BarcodeTypeCommand("BCH", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.Aztec);
                internal static BarcodeTypeCommand AztecRunes = new BarcodeTypeCommand("BF2", BarcodeTypeCommand.CommandType.Enable);
                internal static BarcodeTypeCommand ChineseSensible = new BarcodeTypeCommand("D4L", BarcodeTypeCommand.CommandType.Enable);
                internal static BarcodeTypeCommand CodablockF = new BarcodeTypeCommand("D4P", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.Codablock_F);
                internal static BarcodeTypeCommand DataMatrix = new BarcodeTypeCommand("BCC", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.DataMatrix);
                internal static BarcodeTypeCommand OldDataMatrix = new BarcodeTypeCommand("BG0", BarcodeTypeCommand.CommandType.Enable);
                internal static BarcodeTypeCommand DotCode = new BarcodeTypeCommand("DOD", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.DotCode);
                internal static BarcodeTypeCommand MaxiCode = new BarcodeTypeCommand("BCE", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.MaxiCode);
                internal static BarcodeTypeCommand MicroPDF417 = new BarcodeTypeCommand("BCG", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.MicroPDF417);
                internal static BarcodeTypeCommand MicroQRCode = new BarcodeTypeCommand("D2U", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.MicroQRCode);
                internal static BarcodeTypeCommand PDF417 = new BarcodeTypeCommand("BCF", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.PDF417);
                internal static BarcodeTypeCommand QRCode = new BarcodeTypeCommand("BCD", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.QR);

                // Postal symbologies
                internal static BarcodeTypeCommand AustralianPostal = new BarcodeTypeCommand("D6M", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.AUKIX_AUPost);
                internal static BarcodeTypeCommand ChinesePostMatrix2of5 = new BarcodeTypeCommand("JS", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.Chinese2of5);
                internal static BarcodeTypeCommand IntelligentMailBarcode = new BarcodeTypeCommand("D5F", BarcodeTypeCommand.CommandType.Enable);
                internal static BarcodeTypeCommand JapanesePostal = new BarcodeTypeCommand("D5P", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.JapPost);
                internal static BarcodeTypeCommand KoreanPostalAuthority = new BarcodeTypeCommand("WH", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.KoreanKID);
                internal static BarcodeTypeCommand Mailmark4StatePostal = new BarcodeTypeCommand("DGT", BarcodeTypeCommand.CommandType.Enable);
                internal static BarcodeTypeCommand NetherlandsKIXCode = new BarcodeTypeCommand("D5K", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.NetherlandsKIXCode);
                internal static BarcodeTypeCommand PLANET = new BarcodeTypeCommand("DG3", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.Planet);
                internal static BarcodeTypeCommand POSTNET = new BarcodeTypeCommand("D6A", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.Postnet);
                internal static BarcodeTypeCommand UKPostal = new BarcodeTypeCommand("DG8", BarcodeTypeCommand.CommandType.Enable, null, BarcodeType.UKPostal);
            }

            /// <summary>
            /// Each Disable command built with an Enable partner links the two in both directions
            /// and writes both codes into RevertableCommands. It also takes its partner's
            /// BarcodeType, since none of these constructors passes a type of its own. Referencing
            /// an Enable member here runs Enable's initializers first if they have not run yet, so
            /// each partner object already exists when it is passed.
            /// </summary>
            internal static class Disable
            {
                /// <summary>
                /// Explicit for the same reason as in EnableSingle, so the Initialize call builds
                /// every field below.
                /// </summary>
                static Disable()
                {
                }

                internal static void Initialize()
                {
                }

                /// <summary>
                /// Constructing this command sets Disable.All._revert to Enable.All and
                /// Enable.All._revert to this object. It adds "B0" → Enable.All and "A0" →
                /// Disable.All to RevertableCommands. BarcodeType stays None because neither side
                /// has a type.
                /// </summary>
                internal static BarcodeTypeCommand All = new BarcodeTypeCommand("B0", BarcodeTypeCommand.CommandType.Disable, Enable.All);
                internal static BarcodeTypeCommand All1D = new BarcodeTypeCommand("BCY", BarcodeTypeCommand.CommandType.Disable, Enable.All1D);
                internal static BarcodeTypeCommand Codabar = new BarcodeTypeCommand("VC", BarcodeTypeCommand.CommandType.Disable, Enable.Codabar);
                internal static BarcodeTypeCommand Code11 = new BarcodeTypeCommand("BLA", BarcodeTypeCommand.CommandType.Disable, Enable.Code11);
                /// <summary>
                /// With a typed partner: Enable.Code39 carries BarcodeType.Code39, so this
                /// command's BarcodeType also becomes Code39. GetReverseCommand("VB") then returns
                /// Enable.Code39.
                /// </summary>
                internal static BarcodeTypeCommand Code39 = new BarcodeTypeCommand("VB", BarcodeTypeCommand.CommandType.Disable, Enable.Code39);
                internal static BarcodeTypeCommand Code93 = new BarcodeTypeCommand("VD", BarcodeTypeCommand.CommandType.Disable, Enable.Code93);
                internal static BarcodeTypeCommand Code128 = new BarcodeTypeCommand("VE", BarcodeTypeCommand.CommandType.Disable, Enable.Code128);
                internal static BarcodeTypeCommand EAN = new BarcodeTypeCommand("X4E", BarcodeTypeCommand.CommandType.Disable, Enable.EAN);
                internal static BarcodeTypeCommand EAN_2 = new BarcodeTypeCommand("X4F", BarcodeTypeCommand.CommandType.Disable, Enable.EAN_2);
                internal static BarcodeTypeCommand EAN_5 = new BarcodeTypeCommand("X4G", BarcodeTypeCommand.CommandType.Disable, Enable.EAN_5);
                internal static BarcodeTypeCommand EAN8 = new BarcodeTypeCommand("DDN", BarcodeTypeCommand.CommandType.Disable, Enable.EAN8);
                internal static BarcodeTypeCommand EAN8_2 = new BarcodeTypeCommand("X4M", BarcodeTypeCommand.CommandType.Disable, Enable.EAN8_2);
                internal static BarcodeTypeCommand EAN8_5 = new BarcodeTypeCommand("X4O", BarcodeTypeCommand.CommandType.Disable, Enable.EAN8_5);
                internal static BarcodeTypeCommand EAN13 = new BarcodeTypeCommand("DDM", BarcodeTypeCommand.CommandType.Disable, Enable.EAN13);
                internal static BarcodeTypeCommand EAN13_2 = new BarcodeTypeCommand("X4N", BarcodeTypeCommand.CommandType.Disable, Enable.EAN13_2);
                internal static BarcodeTypeCommand EAN13_5 = new BarcodeTypeCommand("X4P", BarcodeTypeCommand.CommandType.Disable, Enable.EAN13_5);
                internal static BarcodeTypeCommand IATA = new BarcodeTypeCommand("VH", BarcodeTypeCommand.CommandType.Disable, Enable.IATA);
                /// <summary>
                /// Built without a revert, so it is linked to nothing, keeps BarcodeType.None and
                /// is stored in neither dictionary. GetReverseCommand("X4J") returns null.
                /// AllUPC_EAN below behaves the same way.
                /// </summary>
                internal static BarcodeTypeCommand IndustrialInterleaved2of5 = new BarcodeTypeCommand("X4J", BarcodeTypeCommand.CommandType.Disable);
                internal static BarcodeTypeCommand Industrial2of5 = new BarcodeTypeCommand("X4K", BarcodeTypeCommand.CommandType.Disable, Enable.Industrial2of5);
                internal static BarcodeTypeCommand Interleaved2of5 = new BarcodeTypeCommand("X4L", BarcodeTypeCommand.CommandType.Disable, Enable.Interleaved2of5);
                internal static BarcodeTypeCommand Matrix2of5 = new BarcodeTypeCommand("DDL", BarcodeTypeCommand.CommandType.Disable, Enable.Matrix2of5);
                internal static BarcodeTypeCommand MSI_Plessey = new BarcodeTypeCommand("VF", BarcodeTypeCommand.CommandType.Disable, Enable.MSI_Plessey);
                internal static BarcodeTypeCommand SCode = new BarcodeTypeCommand("DDK", BarcodeTypeCommand.CommandType.Disable, Enable.SCode);
                internal static BarcodeTypeCommand Telepen = new BarcodeTypeCommand("VG", BarcodeTypeCommand.CommandType.Disable, Enable.Telepen);
                internal static BarcodeTypeCommand TriOptic = new BarcodeTypeCommand("DDJ", BarcodeTypeCommand.CommandType.Disable, Enable.TriOptic);
                internal static BarcodeTypeCommand UK_Plessey = new BarcodeTypeCommand("VA", BarcodeTypeCommand.CommandType.Disable, Enable.UK_Plessey);
                internal static BarcodeTypeCommand AllUPC_EAN = new BarcodeTypeCommand("X4A", BarcodeTypeCommand.CommandType.Disable);
                internal static BarcodeTypeCommand UPCA = new BarcodeTypeCommand("V1A", BarcodeTypeCommand.CommandType.Disable, Enable.UPCA);
                internal static BarcodeTypeCommand UPCA_2 = new BarcodeTypeCommand("V2A", BarcodeTypeCommand.CommandType.Disable, Enable.UPCA_2);
                internal static BarcodeTypeCommand UPCA_5 = new BarcodeTypeCommand("V3A", BarcodeTypeCommand.CommandType.Disable, Enable.UPCA_5);
                internal static BarcodeTypeCommand UPCA_E = new BarcodeTypeCommand("X4B", BarcodeTypeCommand.CommandType.Disable, Enable.UPCA_E);
                internal static BarcodeTypeCommand UPCA_E_2 = new BarcodeTypeCommand("X4C", BarcodeTypeCommand.CommandType.Disable, Enable.UPCA_E_2);
                internal static BarcodeTypeCommand UPCA_E_5 = new BarcodeTypeCommand("X4D", BarcodeTypeCommand.CommandType.Disable, Enable.UPCA_E_5);
                internal static BarcodeTypeCommand UPCE = new BarcodeTypeCommand("V1B", BarcodeTypeCommand.CommandType.Disable, Enable.UPCE);
                internal static BarcodeTypeCommand UPCE_2 = new BarcodeTypeCommand("V2B", BarcodeTypeCommand.CommandType.Disable, Enable.UPCE_2);
                internal static BarcodeTypeCommand UPCE_5 = new BarcodeTypeCommand("V3B", BarcodeTypeCommand.CommandType.Disable, Enable.UPCE_5);
                internal static BarcodeTypeCommand UPCE1 = new BarcodeTypeCommand("KP", BarcodeTypeCommand.CommandType.Disable, Enable.UPCE1);
                internal static BarcodeTypeCommand UPCE1_2 = new BarcodeTypeCommand("V2C", BarcodeTypeCommand.CommandType.Disable, Enable.UPCE1_2);
                internal static BarcodeTypeCommand UPCE1_5 = new BarcodeTypeCommand("V3C", BarcodeTypeCommand.CommandType.Disable, Enable.UPCE1_5);

                // GS1 Family
                internal static BarcodeTypeCommand AllGS1DataBar = new BarcodeTypeCommand("BCU", BarcodeTypeCommand.CommandType.Disable, Enable.AllGS1DataBar);
                internal static BarcodeTypeCommand GS1DataBar = new BarcodeTypeCommand("SJ", BarcodeTypeCommand.CommandType.Disable, Enable.GS1DataBar);
                internal static BarcodeTypeCommand GS1DataBarLimited = new BarcodeTypeCommand("SK", BarcodeTypeCommand.CommandType.Disable, Enable.GS1DataBarLimited);
                internal static BarcodeTypeCommand GS1DataBarExpanded = new BarcodeTypeCommand("SL", BarcodeTypeCommand.CommandType.Disable, Enable.GS1DataBarExpanded);

                // All 2D
                internal static BarcodeTypeCommand All2D = new BarcodeTypeCommand("BCZ", BarcodeTypeCommand.CommandType.Disable, Enable.All2D);

                internal static BarcodeTypeCommand Aztec = new BarcodeTypeCommand("BCT", BarcodeTypeCommand.CommandType.Disable, Enable.Aztec);
                internal static BarcodeTypeCommand AztecRunes = new BarcodeTypeCommand("BF3", BarcodeTypeCommand.CommandType.Disable, Enable.AztecRunes);
                internal static BarcodeTypeCommand ChineseSensible = new BarcodeTypeCommand("D4M", BarcodeTypeCommand.CommandType.Disable, Enable.ChineseSensible);
                internal static BarcodeTypeCommand CodablockF = new BarcodeTypeCommand("D4Q", BarcodeTypeCommand.CommandType.Disable, Enable.CodablockF);
                internal static BarcodeTypeCommand DataMatrix = new BarcodeTypeCommand("BCO", BarcodeTypeCommand.CommandType.Disable, Enable.DataMatrix);
                internal static BarcodeTypeCommand OldDataMatrix = new BarcodeTypeCommand("BG1", BarcodeTypeCommand.CommandType.Disable, Enable.OldDataMatrix);
                internal static BarcodeTypeCommand DotCode = new BarcodeTypeCommand("DOE", BarcodeTypeCommand.CommandType.Disable, Enable.DotCode);
                internal static BarcodeTypeCommand MaxiCode = new BarcodeTypeCommand("BCQ", BarcodeTypeCommand.CommandType.Disable, Enable.MaxiCode);
                internal static BarcodeTypeCommand MicroPDF417 = new BarcodeTypeCommand("BCS", BarcodeTypeCommand.CommandType.Disable, Enable.MicroPDF417);
                internal static BarcodeTypeCommand MicroQRCode = new BarcodeTypeCommand("D2V", BarcodeTypeCommand.CommandType.Disable, Enable.MicroQRCode);
                internal static BarcodeTypeCommand PDF417 = new BarcodeTypeCommand("BCR", BarcodeTypeCommand.CommandType.Disable, Enable.PDF417);
                internal static BarcodeTypeCommand QRCode = new BarcodeTypeCommand("BCP", BarcodeTypeCommand.CommandType.Disable, Enable.QRCode);

                // Postal symbology
                internal static BarcodeTypeCommand AustralianPostal = new BarcodeTypeCommand("D6N", BarcodeTypeCommand.CommandType.Disable, Enable.AustralianPostal);
                internal static BarcodeTypeCommand ChinesePostMatrix2of5 = new BarcodeTypeCommand("JT", BarcodeTypeCommand.CommandType.Disable, Enable.ChinesePostMatrix2of5);
                internal static BarcodeTypeCommand IntelligentMailBarcode = new BarcodeTypeCommand("D5G", BarcodeTypeCommand.CommandType.Disable, Enable.IntelligentMailBarcode);
                internal static BarcodeTypeCommand JapanesePostal = new BarcodeTypeCommand("D5Q", BarcodeTypeCommand.CommandType.Disable, Enable.JapanesePostal);
                internal static BarcodeTypeCommand KoreanPostalAuthority = new BarcodeTypeCommand("WI", BarcodeTypeCommand.CommandType.Disable, Enable.KoreanPostalAuthority);
                internal static BarcodeTypeCommand Mailmark4StatePostal = new BarcodeTypeCommand("DGU", BarcodeTypeCommand.CommandType.Disable, Enable.Mailmark4StatePostal);
                internal static BarcodeTypeCommand NetherlandsKIXCode = new BarcodeTypeCommand("D5L", BarcodeTypeCommand.CommandType.Disable, Enable.NetherlandsKIXCode);
                internal static BarcodeTypeCommand PLANET = new BarcodeTypeCommand("DG4", BarcodeTypeCommand.CommandType.Disable, Enable.PLANET);
                internal static BarcodeTypeCommand POSTNET = new BarcodeTypeCommand("D6B", BarcodeTypeCommand.CommandType.Disable, Enable.POSTNET);
                internal static BarcodeTypeCommand UKPostal = new BarcodeTypeCommand("DG9", BarcodeTypeCommand.CommandType.Disable, Enable.UKPostal);
            }
        }

        #endregion

        #region Getting command helper methods

        /// <summary>
        /// One device command with its code string, its kind and the symbology it affects.
        /// Construction registers each instance in NordicCommands' static dictionaries as a side
        /// effect. Creating an instance anywhere, not only inside BarcodeTypes, therefore changes
        /// those registries.
        /// </summary>
        internal class BarcodeTypeCommand
        {
            /// <summary>
            /// The raw code, never null or empty. ToString returns it, and it is used as the
            /// dictionary key.
            /// </summary>
            private string _command;
            /// <summary>
            /// The opposite command. The Disable side's constructor sets it on both objects of a
            /// pair. It stays null for EnableOnly commands and for any command that is never
            /// paired.
            /// </summary>
            private BarcodeTypeCommand _revert;

            /// <summary>
            /// Registers the new object according to commandType and, when revert is given, joins
            /// the pair. Type must be assigned before the EnableOnly test. The dictionaries must
            /// already exist, which the NordicCommands static constructor ensures on the first
            /// access to them.
            /// </summary>
            internal BarcodeTypeCommand(string command, CommandType commandType, BarcodeTypeCommand revert = null, Alnotor.Barcoding.BarcodeType barcodeType = BarcodeType.None)
            {
                // Treats null and "" alike and reports both as ArgumentNullException, so no
                // command can register under an empty key.
                if (string.IsNullOrEmpty(command))
                {
                    throw new ArgumentNullException("command");
                }

                _command = command;
                Type = commandType;
                BarcodeType = barcodeType;

                // EnableOnly commands go to SingleEnableCommands and stop here. A revert argument
                // has no effect for them, so they are never paired.
                if (Type == CommandType.EnableOnly)
                {
                    SingleEnableCommands[command] = this;
                    return;
                }

                // An Enable or Disable command given no revert is stored in neither dictionary.
                if (revert != null)
                {
                    // The link is written on both objects. The partner was built earlier and
                    // learns its opposite only now, because its own constructor had nothing to
                    // link to.
                    _revert = revert;
                    revert._revert = this;

                    // Two entries, one per direction, each mapping a code to the other command.
                    // This lets GetReverseCommand work from either side of the pair. Pairing a
                    // code again overwrites its earlier entry.
                    RevertableCommands[command] = revert;
                    RevertableCommands[revert.ToString()] = this;

                    // The partner's type wins when both are set; otherwise a type given here is
                    // copied onto the partner. For example, Disable.Code39 is built with None
                    // while Enable.Code39 carries Code39, so the first branch gives the Disable
                    // command Code39. If neither has a type, both stay None.
                    if (_revert.BarcodeType != BarcodeType.None)
                    {
                        BarcodeType = _revert.BarcodeType;
                    }
                    else if (BarcodeType != BarcodeType.None)
                    {
                        _revert.BarcodeType = BarcodeType;
                    }
                }
            }

            /// <summary>
            /// The setter is private, but another instance's constructor can still write it through
            /// revert, as the branch above does for the partner.
            /// </summary>
            public BarcodeType BarcodeType { get; private set; }

            /// <summary>
            /// Assigned once in the constructor and not changed afterwards.
            /// </summary>
            public CommandType Type { get; private set; }

            /// <summary>
            /// Returns the linked opposite held in _revert. That value is null for EnableOnly and
            /// unpaired commands, and for an Enable command whose Disable partner has not been
            /// constructed yet.
            /// </summary>
            public BarcodeTypeCommand RevertCommand(BarcodeTypeCommand command)
            {
                return _revert;
            }

            /// <summary>
            /// Returns the raw code. This is the value used for dictionary keys and by
            /// GetReverseCommand(BarcodeTypeCommand).
            /// </summary>
            public override string ToString()
            {
                return _command;
            }

            /// <summary>
            /// Selects the registration path in the constructor. EnableOnly goes to
            /// SingleEnableCommands, while Enable and Disable are paired through revert and go to
            /// RevertableCommands.
            /// </summary>
            internal enum CommandType
            {
                Disable,
                Enable,
                EnableOnly
            }
        }

        #endregion

        #region Static constructor

        /// <summary>
        /// Runs once, before the first access to any static member of NordicCommands, and creates
        /// both dictionaries. Their declarations have no initializers, so the null checks find them
        /// unset here. Declaring it explicitly ties that timing to first access, so the
        /// dictionaries exist before the first BarcodeTypeCommand constructor writes to them.
        /// </summary>
        static NordicCommands()
        {
            if (RevertableCommands == null)
            {
                RevertableCommands = new Dictionary<string, BarcodeTypeCommand>();
            }

            if (SingleEnableCommands == null)
            {
                SingleEnableCommands = new Dictionary<string, BarcodeTypeCommand>();
            }
        }

        /// <summary>
        /// Looks the command up by its code string. A null argument throws NullReferenceException
        /// at the ToString call.
        /// </summary>
        internal static BarcodeTypeCommand GetReverseCommand(BarcodeTypeCommand barcodeType)
        {
            return GetReverseCommand(barcodeType.ToString());
        }

        /// <summary>
        /// Returns the opposite command registered for the code, or null in three cases: the code
        /// is unknown, it belongs to an EnableOnly or unpaired command, or BarcodeTypes.Initialize
        /// has not run yet. After initialization, "B2" returns Disable.Code39. A null string makes
        /// ContainsKey throw ArgumentNullException.
        /// </summary>
        internal static BarcodeTypeCommand GetReverseCommand(string barcodeType)
        {
            if (RevertableCommands.ContainsKey(barcodeType))
            {
                return RevertableCommands[barcodeType];
            }

            return null;
        }

        /// <summary>
        /// Builds a new list on each call, in a fixed order: Preamble, the code identification
        /// field, then five pairs of a prefix code and a Dynamic-encoded uppercase letter. Traced,
        /// the result is "MZ", "$2", "XMX", "0E", "M9", "0C", "OE", "0J", "D6I", "0E", "D6H", "0L".
        /// It reads only constants, so it does not depend on BarcodeTypes.Initialize.
        /// </summary>
        internal static List<string> GetPrefixesCommand()
        {
            List<string> result = new List<string>();
            result.Add(Preamble);
            result.Add(DirectInputChars.CodeIdentification);
            result.Add(PrefixCommands.EAN128);
            // An uppercase letter always yields "0" plus the letter. A character that Dynamic
            // rejects would add an empty-string entry here rather than be skipped.
            result.Add(DirectInputChars.Dynamic('E'));
            result.Add(PrefixCommands.Code128);
            result.Add(DirectInputChars.Dynamic('C'));
            result.Add(PrefixCommands.GS1DataBar);
            result.Add(DirectInputChars.Dynamic('J'));
            result.Add(PrefixCommands.GS1DataBarExpanded);
            result.Add(DirectInputChars.Dynamic('E'));
            result.Add(PrefixCommands.GS1DataBarLimited);
            result.Add(DirectInputChars.Dynamic('L'));
            return result;
        }

        #endregion
    }
}
