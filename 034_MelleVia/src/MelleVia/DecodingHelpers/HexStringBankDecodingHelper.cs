/*
 * Decodes hex text of a memory bank into a result node, for four layouts. The first is a full EPC
 * bank read through EPCUII_BANK. The second is a 16-bit PC word followed by the tag identity. The
 * third is a bare tag identity for which a PC word is synthesized with a GS1 or ISO flag. The
 * fourth is a TID bank. Every method fills ConvertorType, DecodeMethod and Data before decoding.
 * Any exception inside decoding becomes an error node through SetErrorResult, so these methods
 * return a node instead of throwing. Successful EPC results also add the identity's URI to
 * ResultExInfo when it has one.
 */
using System;
using System.Runtime.InteropServices;

using MelleVia;
using MelleVia.GS1;
using static MelleVia.RfidTag;

namespace MelleVia.DecodingHelpers
{
    [ComVisible(false)]
    public class HexStringBankDecodingHelper : BankDecodingHelperBase
    {
        private static HexStringBankDecodingHelper _instance;

        private HexStringBankDecodingHelper()
        {
        }

        public static HexStringBankDecodingHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new HexStringBankDecodingHelper();
                }
                return _instance;
            }
        }


        /// <summary>
        /// Only GS1.Epc identities have a URI here; any other identity gives an empty string, which
        /// callers skip.
        /// </summary>
        private string GetUriResult(ObjectIdentity oi)
        {
            if (oi is GS1.Epc)
            {
                return (oi as GS1.Epc).URI;
            }
            return "";
        }

        public override BankDecodingResultNode DecodeEPCFull(string hexData)
        {
            BankDecodingResultNode result = new BankDecodingResultNode();
            result.ConvertorType = BankDecodingDataType.HexString;
            result.DecodeMethod = BankDecodingMethod.EpcFullBank;
            result.Data = hexData;

            try
            {
                // At least one 16-bit word (4 hex characters) is needed before the bank is parsed.
                if (hexData.Length < 4) throw new Exception("недостаточно данных");

                // An invalid identity is turned into an exception whose text still shows the
                // formatted PC bits. The catch block below then records it as the error.
                EPCUII_BANK bank = EPCUII_BANK.Decode(hexData);
                if (!bank.EPCUII.IsValid)
                {
                    throw new Exception(
                        BankDecodingStringFormat.Instance.FormatEpcFullError(bank));
                }

                result.Result = BankDecodingStringFormat.Instance.FormatEpcFullOK(bank);
                result.ResultDescription = result.Result;
                result.ResultIsOK = true;
                // The whole bank object is stored, so ResultSgtin on this node depends on what
                // type EPCUII_BANK is.
                result.ResultObject = bank;

                string uri = this.GetUriResult(bank.EPCUII);
                if (!String.IsNullOrEmpty(uri))
                {
                    result.ResultExInfo.Add(uri);
                }
            }
            catch (Exception ex)
            {
                result.SetErrorResult(ex.Message);
            }
            return result;
        }

        public override BankDecodingResultNode DecodeEPCTagIdPC(string hexData)
        {
            BankDecodingResultNode result = new BankDecodingResultNode();
            result.ConvertorType = BankDecodingDataType.HexString;
            result.DecodeMethod = BankDecodingMethod.EpcPCTagId;
            result.Data = hexData;

            try
            {
                if (hexData.Length < 4) throw new Exception("недостаточно данных");

                // The first 4 hex characters are the PC word: "3000…" gives pc 0x3000. A non-hex
                // character there throws FormatException, which is caught below.
                string pcstr = hexData.Substring(0, 4);
                ushort pc = ushort.Parse(pcstr, System.Globalization.NumberStyles.HexNumber);
                EPCUII_BANK.PC_FIELD pc_field = EPCUII_BANK.PC_FIELD.Decode(pc);

                // The identity is decoded from the characters after the PC word, with the raw PC
                // value passed along.
                ObjectIdentity oi = ObjectIdentity.Decode(hexData.Substring(4), pc);
                if (!oi.IsValid)
                {
                    throw new Exception(oi.ErrorString);
                }

                result.Result = BankDecodingStringFormat.Instance.FormatEpcPcTagIDOK(pc_field, oi);
                result.ResultDescription = result.Result;
                result.ResultIsOK = true;
                result.ResultObject = oi;

                string uri = this.GetUriResult(oi);
                if (!String.IsNullOrEmpty(uri))
                {
                    result.ResultExInfo.Add(uri);
                }
            }
            catch (Exception ex)
            {
                result.SetErrorResult(ex.Message);
            }
            return result;
        }

        public override BankDecodingResultNode DecodeEPCTagIdGs1ISO(string hexData, bool isEpc)
        {
            BankDecodingResultNode result = new BankDecodingResultNode();
            result.ConvertorType = BankDecodingDataType.HexString;
            result.DecodeMethod = isEpc ? BankDecodingMethod.EpcTagIdGS1 : BankDecodingMethod.EpcTagIdIso;
            result.Data = hexData;

            try
            {
                if (hexData.Length < 4) throw new Exception("недостаточно данных");

                // Length in 16-bit words, rounded down: 24 hex characters give 6 words (96 bits),
                // and 26 characters also give 6.
                int sLengthWords = hexData.Length / 4;
                // No PC is present in this input, so one is built from the word count. The fourth
                // flag is set only when decoding in ISO mode (isEpc false).
                ushort pc = (ushort)EPCUII_BANK.PC_FIELD.CreatePCBits(sLengthWords, false, false, !isEpc, 0);
                EPCUII_BANK.PC_FIELD.Decode(pc);

                // Unlike DecodeEPCTagIdPC, the whole input is the identity, because no PC word
                // precedes it.
                ObjectIdentity oi = ObjectIdentity.Decode(hexData, pc);
                if (!oi.IsValid)
                {
                    throw new Exception(oi.ErrorString);
                }

                result.Result = BankDecodingStringFormat.Instance.FormatObjectIdentity(oi);
                result.ResultDescription = result.Result;
                result.ResultIsOK = true;
                result.ResultObject = oi;

                string uri = this.GetUriResult(oi);
                if (!String.IsNullOrEmpty(uri))
                {
                    result.ResultExInfo.Add(uri);
                }
            }
            catch (Exception ex)
            {
                result.SetErrorResult(ex.Message);
            }

            return result;
        }

        public override BankDecodingResultNode DecodeTID(string hexData)
        {
            BankDecodingResultNode result = new BankDecodingResultNode();
            result.ConvertorType = BankDecodingDataType.HexString;
            result.DecodeMethod = BankDecodingMethod.TID;
            result.Data = hexData;

            try
            {
                // TID decoding needs at least 8 hex characters (32 bits); shorter input is
                // reported as insufficient data.
                if (hexData.Length < 8) throw new Exception("недостаточно данных");

                var bank = TID_BANK.Decode(hexData, true);
                // An unknown chip is reported as an error that includes the MDID and TMN read from
                // the bank.
                if (bank.ChipModel == null)
                {
                    throw new Exception(String.Format("Неизвестный чип (MDID={0}, TMN={1})",
                        bank.MDID, bank.TMN));
                }

                // The serial number ({1}) is printed before the chip description ({0}). Chips
                // without MCS serialization show "не поддерживается" instead of a value.
                result.Result = String.Format("MCSSerial={1}, CHIP ( {0} )",
                    bank.ChipModel.GetExtendedDescription(),
                    bank.IsMcsSerializable ? bank.McsSerialValue : "не поддерживается");
                result.ResultDescription = result.Result;
                // No ResultObject or extra info is set for TID, so ResultSgtin is null and
                // ResultEAN13 is empty for these nodes.
                result.ResultIsOK = true;
            }
            catch (Exception ex)
            {
                result.SetErrorResult(ex.Message);
            }
            return result;
        }
    }
}
