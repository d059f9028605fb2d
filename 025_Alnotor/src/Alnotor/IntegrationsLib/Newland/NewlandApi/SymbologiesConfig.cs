/*
 * Holds, for each barcode symbology, a static set of scanner setting descriptors. Each nested
 * class declares a CodeId string first and then SymbologyParameter fields, each built from that
 * CodeId, a setting name, the value's type and a default value, so one nested class groups every
 * setting filed under one symbology identifier. Switches use OffOn or OnOff, multi-code and video
 * settings use SymbologyParameter.CodeNum and InverseCodes, two classes add enums of their own,
 * and length limits are passed as decimal strings. All of it is created by static field
 * initializers when a nested class is first used.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Database;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Alnotor.IntegrationsLib.Newland.NewlandApi;

namespace Alnotor.IntegrationsLib.Newland.NewlandApi
{
    /// <summary>
    /// Has no members of its own and only groups the nested classes, so callers reach settings
    /// through paths such as SymbologiesConfig.Code128.Maxlen. The fields below are static but not
    /// readonly, so an assignment anywhere in the assembly replaces the shared descriptor for every
    /// later reader.
    /// </summary>
    internal static class SymbologiesConfig
    {
        /// <summary>
        /// Контейнер для символики Code128 и ее настроек.
        /// </summary>
        internal static class Code128
        {
            /// <summary>
            /// CodeId must stay the first field of its class: C# runs static field initializers in
            /// text order, so a parameter declared above it would be constructed with null instead
            /// of the identifier. Each constructor below receives the string current at that
            /// moment, so assigning a new string to CodeId later does not change what the existing
            /// parameters were given.
            /// </summary>
            internal static string CodeId = "CODE128";
            /// <summary>
            /// Each nested class in this file declares Enabled this way, with the setting name
            /// "Enable" and the default OffOn.Enable, so by these defaults every listed symbology
            /// starts switched on.
            /// </summary>
            internal static SymbologyParameter Enabled = new SymbologyParameter(Code128.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            /// <summary>
            /// Length limits are typed as String and given as text. 1.ToString() yields "1" and
            /// 127.ToString() yields "127", so the descriptor carries the digits rather than an
            /// int. Every class here that declares a length range uses 1 as its lower bound.
            /// </summary>
            internal static SymbologyParameter Minlen = new SymbologyParameter(Code128.CodeId, "Minlen", typeof(String), 1.ToString());
            /// <summary>
            /// 127 is the upper bound shared by most classes with a length range. GS1_DataBar and
            /// MicroQR use lower bounds, and the two-dimensional classes further down use much
            /// larger ones.
            /// </summary>
            internal static SymbologyParameter Maxlen = new SymbologyParameter(Code128.CodeId, "Maxlen", typeof(String), 127.ToString());
            /// <summary>
            /// The setting name "TrsmtChkChar" defaults to OffOn.Disable here. EAN8, EAN13, UPCE,
            /// UPCA, ITF6 and ITF14 use the same name but default to OffOn.Enable, so the default
            /// depends on the class and is not fixed by the name.
            /// </summary>
            internal static SymbologyParameter TransmitCheckChar = new SymbologyParameter(Code128.CodeId, "TrsmtChkChar", typeof(OffOn), OffOn.Disable);
        }

        /// <summary>
        /// Контейнер для символики EAN128 и ее настроек.
        /// </summary>
        internal static class EAN128
        {
            /// <summary>
            /// The identifier differs from the class name: these settings are filed under
            /// "UCCEAN128". Search for the string rather than the class name when tracing where
            /// they are used.
            /// </summary>
            internal static string CodeId = "UCCEAN128";
            internal static SymbologyParameter Enabled = new SymbologyParameter(EAN128.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter Minlen = new SymbologyParameter(EAN128.CodeId, "Minlen", typeof(String), 1.ToString());
            /// <summary>
            /// No TrsmtChkChar setting is declared here, unlike Code128 and AIM128, which share the
            /// same 1 to 127 length range.
            /// </summary>
            internal static SymbologyParameter Maxlen = new SymbologyParameter(EAN128.CodeId, "Maxlen", typeof(String), 127.ToString());
        }

        /// <summary>
        /// Контейнер для символики GS1-DataBar и ее настроек.
        /// </summary>
        internal static class GS1_DataBar
        {
            /// <summary>
            /// GS1 DataBar settings are filed under the identifier "RSS".
            /// </summary>
            internal static string CodeId = "RSS";
            internal static SymbologyParameter Enabled = new SymbologyParameter(GS1_DataBar.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter Minlen = new SymbologyParameter(GS1_DataBar.CodeId, "Minlen", typeof(String), 1.ToString());
            /// <summary>
            /// 74.ToString() gives "74". This is one of two classes here whose Maxlen is below 127;
            /// MicroQR uses 35.
            /// </summary>
            internal static SymbologyParameter Maxlen = new SymbologyParameter(GS1_DataBar.CodeId, "Maxlen", typeof(String), 74.ToString());
        }

        /// <summary>
        /// Контейнер для символики  AIM128 и ее настроек.
        /// </summary>
        internal static class AIM128
        {
            /// <summary>
            /// AIM128 declares the same four parameters with the same defaults as Code128. Only the
            /// identifier string differs, so a change meant for both classes has to be made in both
            /// places.
            /// </summary>
            internal static string CodeId = "AIM128";
            internal static SymbologyParameter Enabled = new SymbologyParameter(AIM128.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter Minlen = new SymbologyParameter(AIM128.CodeId, "Minlen", typeof(String), 1.ToString());
            internal static SymbologyParameter Maxlen = new SymbologyParameter(AIM128.CodeId, "Maxlen", typeof(String), 127.ToString());
            internal static SymbologyParameter TransmitCheckChar = new SymbologyParameter(AIM128.CodeId, "TrsmtChkChar", typeof(OffOn), OffOn.Disable);
        }

        /// <summary>
        /// Контейнер для символики  EAN8 и ее настроек.
        /// </summary>
        internal static class EAN8
        {
            internal static string CodeId = "EAN8";
            internal static SymbologyParameter Enabled = new SymbologyParameter(EAN8.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter TransmitCheckChar = new SymbologyParameter(EAN8.CodeId, "TrsmtChkChar", typeof(OffOn), OffOn.Enable);
            /// <summary>
            /// AddOnParams is given only the identifier, so whatever it groups is tied to "EAN8".
            /// EAN13, UPCE and UPCA each build their own instance the same way, and each instance
            /// is a separate object.
            /// </summary>
            internal static AddOnParams AddOns = new AddOnParams(EAN8.CodeId);
            /// <summary>
            /// The field names do not match the setting strings: ZeroExtend is passed as
            /// "MsgtoEan13" and ConvertToEan13 as "TypetoEan13". Both default to OffOn.Disable, and
            /// the string is what identifies each setting.
            /// </summary>
            internal static SymbologyParameter ZeroExtend = new SymbologyParameter(EAN8.CodeId, "MsgtoEan13", typeof(OffOn), OffOn.Disable);
            internal static SymbologyParameter ConvertToEan13 = new SymbologyParameter(EAN8.CodeId, "TypetoEan13", typeof(OffOn), OffOn.Disable);
        }

        /// <summary>
        /// Контейнер для символики  EAN13 и ее настроек.
        /// </summary>
        internal static class EAN13
        {
            internal static string CodeId = "EAN13";
            internal static SymbologyParameter Enabled = new SymbologyParameter(EAN13.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter TransmitCheckChar = new SymbologyParameter(EAN13.CodeId, "TrsmtChkChar", typeof(OffOn), OffOn.Enable);
            /// <summary>
            /// EAN13 has the EAN8 enable, check-character and add-on settings but neither of the
            /// two EAN-13 conversion settings, and it has no length limits.
            /// </summary>
            internal static AddOnParams AddOns = new AddOnParams(EAN13.CodeId);
        }

        /// <summary>
        /// Контейнер для символики  ISSN и ее настроек.
        /// </summary>
        internal static class ISSN
        {
            internal static string CodeId = "ISSN";
            /// <summary>
            /// ISSN declares only an Enabled switch.
            /// </summary>
            internal static SymbologyParameter Enabled = new SymbologyParameter(ISSN.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
        }

        /// <summary>
        /// Контейнер для символики  ISBN и ее настроек.
        /// </summary>
        internal static class ISBN
        {
            internal static string CodeId = "ISBN";
            internal static SymbologyParameter Enabled = new SymbologyParameter(ISBN.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            /// <summary>
            /// The value type is the nested LengthISBN enum and the default is ISBN_13, whose
            /// underlying integer is 0.
            /// </summary>
            internal static SymbologyParameter Length = new SymbologyParameter(ISBN.CodeId, "Length", typeof(LengthISBN), LengthISBN.ISBN_13);
            /// <summary>
            /// Both members carry explicit values 0 and 1. Renumbering them changes the integers
            /// that any consumer converting this enum to int would receive.
            /// </summary>
            internal enum LengthISBN : int
            {
                ISBN_13 = 0,
                ISBN_10 = 1
            };
        }

        /// <summary>
        /// Контейнер для символики  UPCE и ее настроек.
        /// </summary>
        internal static class UPCE
        {
            internal static string CodeId = "UPCE";
            internal static SymbologyParameter Enabled = new SymbologyParameter(UPCE.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter TransmitCheckChar = new SymbologyParameter(UPCE.CodeId, "TrsmtChkChar", typeof(OffOn), OffOn.Enable);
            internal static AddOnParams AddOns = new AddOnParams(UPCE.CodeId);
            /// <summary>
            /// The field TrsmtSystemDigit is passed as "TrsmtSysDigit". Here and in UPCA it
            /// defaults to OffOn.Enable.
            /// </summary>
            internal static SymbologyParameter TrsmtSystemDigit = new SymbologyParameter(UPCE.CodeId, "TrsmtSysDigit", typeof(OffOn), OffOn.Enable);
            /// <summary>
            /// Field and setting share the name "MsgToupca", which defaults to OffOn.Enable and is
            /// declared only for UPCE.
            /// </summary>
            internal static SymbologyParameter MsgToupca = new SymbologyParameter(UPCE.CodeId, "MsgToupca", typeof(OffOn), OffOn.Enable);
        }
        /// <summary>
        /// Контейнер для символики  UPCA и ее настроек.
        /// </summary>
        internal static class UPCA
        {
            internal static string CodeId = "UPCA";
            internal static SymbologyParameter Enabled = new SymbologyParameter(UPCA.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter TransmitCheckChar = new SymbologyParameter(UPCA.CodeId, "TrsmtChkChar", typeof(OffOn), OffOn.Enable);
            internal static AddOnParams AddOns = new AddOnParams(UPCA.CodeId);
            internal static SymbologyParameter TrsmtSystemDigit = new SymbologyParameter(UPCA.CodeId, "TrsmtSysDigit", typeof(OffOn), OffOn.Enable);
            /// <summary>
            /// Coupon is the only parameter in this file declared with OnOff rather than OffOn,
            /// both as its type and as its default. Code that branches on the stored value type
            /// will see a different enum here than for any other switch.
            /// </summary>
            internal static SymbologyParameter Coupon = new SymbologyParameter(UPCA.CodeId, "Coupon", typeof(OnOff), OnOff.Enable);
            /// <summary>
            /// "ReqCoupon" defaults off while "Gs1Coupon" on the next line defaults on, so by these
            /// defaults the coupon-related settings do not all share one state.
            /// </summary>
            internal static SymbologyParameter RequireCoupon = new SymbologyParameter(UPCA.CodeId, "ReqCoupon", typeof(OffOn), OffOn.Disable);
            internal static SymbologyParameter CouponGSDataBar = new SymbologyParameter(UPCA.CodeId, "Gs1Coupon", typeof(OffOn), OffOn.Enable);
        }
        /// <summary>
        /// Контейнер для символики  Interleaved2of5 и ее настроек.
        /// </summary>
        internal static class Interleaved2of5
        {
            /// <summary>
            /// Interleaved 2 of 5 is filed under "ITF". ITF6 and ITF14 below are separate
            /// identifiers with their own Enabled and TrsmtChkChar settings, so changing one of the
            /// three does not touch the others.
            /// </summary>
            internal static string CodeId = "ITF";
            internal static SymbologyParameter Enabled = new SymbologyParameter(Interleaved2of5.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter Minlen = new SymbologyParameter(Interleaved2of5.CodeId, "Minlen", typeof(String), 1.ToString());
            internal static SymbologyParameter Maxlen = new SymbologyParameter(Interleaved2of5.CodeId, "Maxlen", typeof(String), 127.ToString());
            internal static SymbologyParameter TransmitCheckChar = new SymbologyParameter(Interleaved2of5.CodeId, "TrsmtChkChar", typeof(OffOn), OffOn.Disable);
            /// <summary>
            /// "Check" defaults to OffOn.Enable while TrsmtChkChar above defaults to OffOn.Disable.
            /// Check-character verification and check-character transmission are separate settings
            /// with independent defaults.
            /// </summary>
            internal static SymbologyParameter CheckCharVerification = new SymbologyParameter(Interleaved2of5.CodeId, "Check", typeof(OffOn), OffOn.Enable);
        }
        /// <summary>
        /// Контейнер для символики  ITF6 и ее настроек.
        /// </summary>
        internal static class ITF6
        {
            internal static string CodeId = "ITF6";
            internal static SymbologyParameter Enabled = new SymbologyParameter(ITF6.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            /// <summary>
            /// ITF6 and ITF14 declare no length limits, only enable and check-character
            /// transmission, and both default transmission to OffOn.Enable.
            /// </summary>
            internal static SymbologyParameter TransmitCheckChar = new SymbologyParameter(ITF6.CodeId, "TrsmtChkChar", typeof(OffOn), OffOn.Enable);
        }
        /// <summary>
        /// Контейнер для символики  ITF14 и ее настроек.
        /// </summary>
        internal static class ITF14
        {
            internal static string CodeId = "ITF14";
            internal static SymbologyParameter Enabled = new SymbologyParameter(ITF14.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter TransmitCheckChar = new SymbologyParameter(ITF14.CodeId, "TrsmtChkChar", typeof(OffOn), OffOn.Enable);
        }
        /// <summary>
        /// Контейнер для символики  Matrix2of5 и ее настроек.
        /// </summary>
        internal static class Matrix2of5
        {
            /// <summary>
            /// Matrix 2 of 5 is filed under "MATRIX25" and declares five parameters: enable on,
            /// lengths 1 to 127, "Check" on and TrsmtChkChar off.
            /// </summary>
            internal static string CodeId = "MATRIX25";
            internal static SymbologyParameter Enabled = new SymbologyParameter(Matrix2of5.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter Minlen = new SymbologyParameter(Matrix2of5.CodeId, "Minlen", typeof(String), 1.ToString());
            internal static SymbologyParameter Maxlen = new SymbologyParameter(Matrix2of5.CodeId, "Maxlen", typeof(String), 127.ToString());
            internal static SymbologyParameter CheckCharVerification = new SymbologyParameter(Matrix2of5.CodeId, "Check", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter TransmitCheckChar = new SymbologyParameter(Matrix2of5.CodeId, "TrsmtChkChar", typeof(OffOn), OffOn.Disable);
        }
        /// <summary>
        /// Контейнер для символики  Industrial25 и ее настроек.
        /// </summary>
        internal static class Industrial25
        {
            /// <summary>
            /// Industrial25 repeats the Matrix2of5 parameter set and defaults under the identifier
            /// "IND25".
            /// </summary>
            internal static string CodeId = "IND25";
            internal static SymbologyParameter Enabled = new SymbologyParameter(Industrial25.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter Minlen = new SymbologyParameter(Industrial25.CodeId, "Minlen", typeof(String), 1.ToString());
            internal static SymbologyParameter Maxlen = new SymbologyParameter(Industrial25.CodeId, "Maxlen", typeof(String), 127.ToString());
            internal static SymbologyParameter CheckCharVerification = new SymbologyParameter(Industrial25.CodeId, "Check", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter TransmitCheckChar = new SymbologyParameter(Industrial25.CodeId, "TrsmtChkChar", typeof(OffOn), OffOn.Disable);
        }
        /// <summary>
        /// Контейнер для символики  Standart25 и ее настроек.
        /// </summary>
        internal static class Standart25
        {
            /// <summary>
            /// Standart25 repeats the same set and defaults under "STD25".
            /// </summary>
            internal static string CodeId = "STD25";
            internal static SymbologyParameter Enabled = new SymbologyParameter(Standart25.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter Minlen = new SymbologyParameter(Standart25.CodeId, "Minlen", typeof(String), 1.ToString());
            internal static SymbologyParameter Maxlen = new SymbologyParameter(Standart25.CodeId, "Maxlen", typeof(String), 127.ToString());
            internal static SymbologyParameter CheckCharVerification = new SymbologyParameter(Standart25.CodeId, "Check", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter TransmitCheckChar = new SymbologyParameter(Standart25.CodeId, "TrsmtChkChar", typeof(OffOn), OffOn.Disable);
        }
        /// <summary>
        /// Контейнер для символики  Code39 и ее настроек.
        /// </summary>
        internal static class Code39
        {
            internal static string CodeId = "CODE39";
            internal static SymbologyParameter Enabled = new SymbologyParameter(Code39.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter Minlen = new SymbologyParameter(Code39.CodeId, "Minlen", typeof(String), 1.ToString());
            internal static SymbologyParameter Maxlen = new SymbologyParameter(Code39.CodeId, "Maxlen", typeof(String), 127.ToString());
            /// <summary>
            /// This is the only "Check" parameter in this file that defaults to OffOn.Disable. Each
            /// other class that declares "Check" defaults it to OffOn.Enable.
            /// </summary>
            internal static SymbologyParameter CheckCharVerification = new SymbologyParameter(Code39.CodeId, "Check", typeof(OffOn), OffOn.Disable);
            internal static SymbologyParameter TransmitCheckChar = new SymbologyParameter(Code39.CodeId, "TrsmtChkChar", typeof(OffOn), OffOn.Disable);
            /// <summary>
            /// The setting string is "TrsmtStasrtStop", and Codabar passes the identical string.
            /// Altering the spelling in either place changes the name handed to the descriptor.
            /// </summary>
            internal static SymbologyParameter TrsmtStasrtStop = new SymbologyParameter(Code39.CodeId, "TrsmtStasrtStop", typeof(OffOn), OffOn.Disable);
            /// <summary>
            /// "FullAscii" is declared only for Code39 and defaults to OffOn.Enable.
            /// </summary>
            internal static SymbologyParameter FullAscii = new SymbologyParameter(Code39.CodeId, "FullAscii", typeof(OffOn), OffOn.Enable);
        }
        /// <summary>
        /// Контейнер для символики  Codabar и ее настроек.
        /// </summary>
        internal static class Codabar
        {
            internal static string CodeId = "CODABAR";
            internal static SymbologyParameter Enabled = new SymbologyParameter(Codabar.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter Minlen = new SymbologyParameter(Codabar.CodeId, "Minlen", typeof(String), 1.ToString());
            internal static SymbologyParameter Maxlen = new SymbologyParameter(Codabar.CodeId, "Maxlen", typeof(String), 127.ToString());
            internal static SymbologyParameter CheckCharVerification = new SymbologyParameter(Codabar.CodeId, "Check", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter TransmitCheckChar = new SymbologyParameter(Codabar.CodeId, "TrsmtChkChar", typeof(OffOn), OffOn.Disable);
            /// <summary>
            /// The same "TrsmtStasrtStop" setting defaults to OffOn.Enable here, while Code39
            /// defaults it to OffOn.Disable.
            /// </summary>
            internal static SymbologyParameter TrsmtStasrtStop = new SymbologyParameter(Codabar.CodeId, "TrsmtStasrtStop", typeof(OffOn), OffOn.Enable);
            /// <summary>
            /// The value type is the nested EnumStartStopMode, and the default ABCD has the
            /// underlying integer 0.
            /// </summary>
            internal static SymbologyParameter StartStopMode = new SymbologyParameter(Codabar.CodeId, "StartStopMode", typeof(EnumStartStopMode), EnumStartStopMode.ABCD);
            /// <summary>
            /// ABCD is pinned to 0 and TNE to 1. As with LengthISBN, renumbering these members
            /// changes the integers any consumer converting the enum to int would receive.
            /// </summary>
            internal enum EnumStartStopMode : int
            {
                ABCD = 0,
                TNE = 1
            };
        }
        /// <summary>
        /// Контейнер для символики  Code93 и ее настроек.
        /// </summary>
        internal static class Code93
        {
            /// <summary>
            /// Code93, and Code11, Plessey and MSI_Plessey below, repeat the Matrix2of5 parameter
            /// set and defaults: enable on, lengths 1 to 127, "Check" on and TrsmtChkChar off. Only
            /// the identifier strings differ.
            /// </summary>
            internal static string CodeId = "CODE93";
            internal static SymbologyParameter Enabled = new SymbologyParameter(Code93.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter Minlen = new SymbologyParameter(Code93.CodeId, "Minlen", typeof(String), 1.ToString());
            internal static SymbologyParameter Maxlen = new SymbologyParameter(Code93.CodeId, "Maxlen", typeof(String), 127.ToString());
            internal static SymbologyParameter CheckCharVerification = new SymbologyParameter(Code93.CodeId, "Check", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter TransmitCheckChar = new SymbologyParameter(Code93.CodeId, "TrsmtChkChar", typeof(OffOn), OffOn.Disable);
        }
        /// <summary>
        /// Контейнер для символики  Code11 и ее настроек.
        /// </summary>
        internal static class Code11
        {
            internal static string CodeId = "CODE11";
            internal static SymbologyParameter Enabled = new SymbologyParameter(Code11.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter Minlen = new SymbologyParameter(Code11.CodeId, "Minlen", typeof(String), 1.ToString());
            internal static SymbologyParameter Maxlen = new SymbologyParameter(Code11.CodeId, "Maxlen", typeof(String), 127.ToString());
            internal static SymbologyParameter CheckCharVerification = new SymbologyParameter(Code11.CodeId, "Check", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter TransmitCheckChar = new SymbologyParameter(Code11.CodeId, "TrsmtChkChar", typeof(OffOn), OffOn.Disable);
        }
        /// <summary>
        /// Контейнер для символики  Plessey и ее настроек.
        /// </summary>
        internal static class Plessey
        {
            /// <summary>
            /// Plessey ("PLSY") and MSI_Plessey ("MSIPLSY") are separate identifiers with
            /// independent copies of the same settings.
            /// </summary>
            internal static string CodeId = "PLSY";
            internal static SymbologyParameter Enabled = new SymbologyParameter(Plessey.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter Minlen = new SymbologyParameter(Plessey.CodeId, "Minlen", typeof(String), 1.ToString());
            internal static SymbologyParameter Maxlen = new SymbologyParameter(Plessey.CodeId, "Maxlen", typeof(String), 127.ToString());
            internal static SymbologyParameter CheckCharVerification = new SymbologyParameter(Plessey.CodeId, "Check", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter TransmitCheckChar = new SymbologyParameter(Plessey.CodeId, "TrsmtChkChar", typeof(OffOn), OffOn.Disable);
        }
        /// <summary>
        /// Контейнер для символики  MSI Plessey и ее настроек.
        /// </summary>
        internal static class MSI_Plessey
        {
            internal static string CodeId = "MSIPLSY";
            internal static SymbologyParameter Enabled = new SymbologyParameter(MSI_Plessey.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter Minlen = new SymbologyParameter(MSI_Plessey.CodeId, "Minlen", typeof(String), 1.ToString());
            internal static SymbologyParameter Maxlen = new SymbologyParameter(MSI_Plessey.CodeId, "Maxlen", typeof(String), 127.ToString());
            internal static SymbologyParameter CheckCharVerification = new SymbologyParameter(MSI_Plessey.CodeId, "Check", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter TransmitCheckChar = new SymbologyParameter(MSI_Plessey.CodeId, "TrsmtChkChar", typeof(OffOn), OffOn.Disable);
        }
        /// <summary>
        /// Контейнер для символики  PDF417 и ее настроек.
        /// </summary>
        internal static class PDF417
        {
            internal static string CodeId = "PDF417";
            internal static SymbologyParameter Enabled = new SymbologyParameter(PDF417.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter Minlen = new SymbologyParameter(PDF417.CodeId, "Minlen", typeof(String), 1.ToString());
            /// <summary>
            /// 2710.ToString() gives "2710". The classes with "CodeNum" settings each use their own
            /// upper bound: 2710 here, 7089 for QR, 3116 for DataMatrix, 7827 for
            /// ChineseSensibleCode and 3832 for Aztec.
            /// </summary>
            internal static SymbologyParameter Maxlen = new SymbologyParameter(PDF417.CodeId, "Maxlen", typeof(String), 2710.ToString());
            /// <summary>
            /// The field TwinCode is passed as "CodeNum" with the default
            /// SymbologyParameter.CodeNum.One. PDF417, QR, DataMatrix, ChineseSensibleCode and
            /// Aztec each declare this setting, together with the "NumFixed" and "VideoMode" pair,
            /// using the same defaults.
            /// </summary>
            internal static SymbologyParameter TwinCode = new SymbologyParameter(PDF417.CodeId, "CodeNum", typeof(SymbologyParameter.CodeNum), SymbologyParameter.CodeNum.One);
            /// <summary>
            /// The field Fixed is passed as "NumFixed" and defaults to OffOn.Enable.
            /// </summary>
            internal static SymbologyParameter Fixed = new SymbologyParameter(PDF417.CodeId, "NumFixed", typeof(OffOn), OffOn.Enable);
            /// <summary>
            /// The field Invers is passed as "VideoMode". Its value type is
            /// SymbologyParameter.InverseCodes and its default is InverseCodes.Both.
            /// </summary>
            internal static SymbologyParameter Invers = new SymbologyParameter(PDF417.CodeId, "VideoMode", typeof(SymbologyParameter.InverseCodes), SymbologyParameter.InverseCodes.Both);
        }
        /// <summary>
        /// Контейнер для символики  QR и ее настроек.
        /// </summary>
        internal static class QR
        {
            /// <summary>
            /// QR, filed under "QR", has the PDF417 parameter set; only the identifier and the
            /// upper bound differ.
            /// </summary>
            internal static string CodeId = "QR";
            internal static SymbologyParameter Enabled = new SymbologyParameter(QR.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter Minlen = new SymbologyParameter(QR.CodeId, "Minlen", typeof(String), 1.ToString());
            internal static SymbologyParameter Maxlen = new SymbologyParameter(QR.CodeId, "Maxlen", typeof(String), 7089.ToString());
            internal static SymbologyParameter TwinCode = new SymbologyParameter(QR.CodeId, "CodeNum", typeof(SymbologyParameter.CodeNum), SymbologyParameter.CodeNum.One);
            internal static SymbologyParameter Fixed = new SymbologyParameter(QR.CodeId, "NumFixed", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter Invers = new SymbologyParameter(QR.CodeId, "VideoMode", typeof(SymbologyParameter.InverseCodes), SymbologyParameter.InverseCodes.Both);
        }
        /// <summary>
        /// Контейнер для символики  DataMatrix и ее настроек.
        /// </summary>
        internal static class DataMatrix
        {
            internal static string CodeId = "DM";
            internal static SymbologyParameter Enabled = new SymbologyParameter(DataMatrix.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter Minlen = new SymbologyParameter(DataMatrix.CodeId, "Minlen", typeof(String), 1.ToString());
            internal static SymbologyParameter Maxlen = new SymbologyParameter(DataMatrix.CodeId, "Maxlen", typeof(String), 3116.ToString());
            /// <summary>
            /// "RectAngle" is declared only for DataMatrix and defaults to OffOn.Enable.
            /// </summary>
            internal static SymbologyParameter Rectangular = new SymbologyParameter(DataMatrix.CodeId, "RectAngle", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter TwinCode = new SymbologyParameter(DataMatrix.CodeId, "CodeNum", typeof(SymbologyParameter.CodeNum), SymbologyParameter.CodeNum.One);
            internal static SymbologyParameter Fixed = new SymbologyParameter(DataMatrix.CodeId, "NumFixed", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter Invers = new SymbologyParameter(DataMatrix.CodeId, "VideoMode", typeof(SymbologyParameter.InverseCodes), SymbologyParameter.InverseCodes.Both);
        }
        /// <summary>
        /// Контейнер для символики  ChineseSensibleCode и ее настроек.
        /// </summary>
        internal static class ChineseSensibleCode
        {
            /// <summary>
            /// These settings are filed under the identifier "CSC" and follow the same pattern as
            /// QR, with 7827 as the largest Maxlen in this file.
            /// </summary>
            internal static string CodeId = "CSC";
            internal static SymbologyParameter Enabled = new SymbologyParameter(ChineseSensibleCode.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter Minlen = new SymbologyParameter(ChineseSensibleCode.CodeId, "Minlen", typeof(String), 1.ToString());
            internal static SymbologyParameter Maxlen = new SymbologyParameter(ChineseSensibleCode.CodeId, "Maxlen", typeof(String), 7827.ToString());
            internal static SymbologyParameter TwinCode = new SymbologyParameter(ChineseSensibleCode.CodeId, "CodeNum", typeof(SymbologyParameter.CodeNum), SymbologyParameter.CodeNum.One);
            internal static SymbologyParameter Fixed = new SymbologyParameter(ChineseSensibleCode.CodeId, "NumFixed", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter Invers = new SymbologyParameter(ChineseSensibleCode.CodeId, "VideoMode", typeof(SymbologyParameter.InverseCodes), SymbologyParameter.InverseCodes.Both);
        }
        /// <summary>
        /// Контейнер для символики  Aztec и ее настроек.
        /// </summary>
        internal static class Aztec
        {
            /// <summary>
            /// Aztec, filed under "AZTEC", has the same parameter set as QR with an upper bound of
            /// 3832.
            /// </summary>
            internal static string CodeId = "AZTEC";
            internal static SymbologyParameter Enabled = new SymbologyParameter(Aztec.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter Minlen = new SymbologyParameter(Aztec.CodeId, "Minlen", typeof(String), 1.ToString());
            internal static SymbologyParameter Maxlen = new SymbologyParameter(Aztec.CodeId, "Maxlen", typeof(String), 3832.ToString());
            internal static SymbologyParameter TwinCode = new SymbologyParameter(Aztec.CodeId, "CodeNum", typeof(SymbologyParameter.CodeNum), SymbologyParameter.CodeNum.One);
            internal static SymbologyParameter Fixed = new SymbologyParameter(Aztec.CodeId, "NumFixed", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter Invers = new SymbologyParameter(Aztec.CodeId, "VideoMode", typeof(SymbologyParameter.InverseCodes), SymbologyParameter.InverseCodes.Both);
        }
        /// <summary>
        /// Контейнер для символики  MicroPDF417 и ее настроек.
        /// </summary>
        internal static class MicroPDF417
        {
            /// <summary>
            /// MicroPDF417, filed under "MICROPDF", declares only enable and a 1 to 366 length
            /// range. It lacks the "CodeNum", "NumFixed" and "VideoMode" settings that PDF417 has.
            /// </summary>
            internal static string CodeId = "MICROPDF";
            internal static SymbologyParameter Enabled = new SymbologyParameter(MicroPDF417.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter Minlen = new SymbologyParameter(MicroPDF417.CodeId, "Minlen", typeof(String), 1.ToString());
            internal static SymbologyParameter Maxlen = new SymbologyParameter(MicroPDF417.CodeId, "Maxlen", typeof(String), 366.ToString());
        }
        /// <summary>
        /// Контейнер для символики  MicroQR и ее настроек.
        /// </summary>
        internal static class MicroQR
        {
            internal static string CodeId = "MICROQR";
            internal static SymbologyParameter Enabled = new SymbologyParameter(MicroQR.CodeId, "Enable", typeof(OffOn), OffOn.Enable);
            internal static SymbologyParameter Minlen = new SymbologyParameter(MicroQR.CodeId, "Minlen", typeof(String), 1.ToString());
            /// <summary>
            /// 35 is the smallest Maxlen in this file. Like MicroPDF417, MicroQR declares no
            /// "CodeNum", "NumFixed" or "VideoMode" settings.
            /// </summary>
            internal static SymbologyParameter Maxlen = new SymbologyParameter(MicroQR.CodeId, "Maxlen", typeof(String), 35.ToString());
        }
    }
}
