/*
 * Parses a reader reply into a tag object. A static lexer and grammar, built once, accept either
 * ERR or one or more tag records, each a hex tag id followed by data values. ParseReadResult takes
 * the first record and fills count, antenna, time and RSSI from its first four values. It then
 * pairs the remaining values with the command's read parameters in order, and finally decodes
 * TagId parameters from the tag id.
 */
using System;
using System.Globalization;
using Alnotor.Parsing;
using MelleVia;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Core.Intermec
{
    class BriResultParser
    {
        const int obligatoryFieldCount = 4;

        static Parser resultsParser;

        static BriResultParser()
        {
            // Hex tokens are 'H' followed by digits or capital A-F. Runs of other non-whitespace
            // characters, together with the sl and quot tokens, form non-hex data values.
            var lexer = new Lexer(new Lexeme[] {
                              Lexemes.Whitespace
                              , new Literal("sl", "\\\\", false)
                              , new Literal("quot", "\"", false)
                              , new GenericLexeme2("hex", "hex",
                                    c => c == 'H',
                                    c => Char.IsDigit(c) || "ABCDEF".IndexOf(c) != -1)
                              , new GenericLexeme1("nws", "nws", c => !Char.IsWhiteSpace(c))
                              });

            var g = new Grammar("result");

            g.GrammarRules.Add("result", "tag+ | error");

            g.GrammarRules.Add("tag", "tagid (ws? data)* ws?");

            g.GrammarRules.Add("tagid", "hex");
            g.GrammarRules.Add("data", "hex | (nws | sl | quot)+");

            g.GrammarRules.Add("error", "'ERR'");

            resultsParser = new Parser(lexer, g);
        }

        public RfidTag ParseReadResult(string result, RfidReadCommand command)
        {
            var readCode = resultsParser.Parse(result);

            var readResult = readCode.Body.FindFirstShallow("tag");

            // A reply with no tag record, such as ERR, yields null.
            if (readResult == null)
                return null;
            
            // Substring(1) drops the leading 'H' of the hex token.
            string tagId = readResult.FindFirstDeep("tagid").FindFirstDeep("hex").GetCode().Substring(1);
            var tag = new RfidTagExpandable(tagId);

            int fieldNumber = 0;
            int field = 0;

            foreach (var data in readResult.FindAllShallow("data"))
            {
                string dataString = data.GetCode();
                // A write-success or write-error marker ends the data values, so nothing after it
                // is read.
                if (String_Ext.StartsWith(dataString, global::Intermec.DataCollection.RFID.BRIConstants.BRI_WRITE_SUCCESS))
                    break;
                if (String_Ext.StartsWith(dataString, global::Intermec.DataCollection.RFID.BRIConstants.BRI_WRITE_ERROR))
                    break;

                if (fieldNumber < obligatoryFieldCount)
                {
                    // The reported time value is not parsed; FirstTimeSeen is set to the local
                    // clock instead. RSSI is negated, scaled by 255/100 and truncated, so -65
                    // gives 65 × 255 / 100 = 165.75, stored as 165.
                    if (fieldNumber == 0)
                        tag.SeenCount = int.Parse(dataString);
                    else if (fieldNumber == 1)
                        tag.AntennaId = dataString;
                    else if (fieldNumber == 2)
                        tag.FirstTimeSeen = System.DateTime.Now;
                    else if (fieldNumber == 3)
                        tag.PeakRSSI = (int)(-double.Parse(dataString, CultureInfo.InvariantCulture) * 255.0 / 100.0);

                    fieldNumber++;
                    continue;
                }

                RfidCommandReadParam readParam = null;
                // Skips Epc and TagId parameters, so each remaining value pairs with the next
                // parameter of another bank. Once the parameters run out, the remaining data is
                // ignored.
                while (true)
                {
                    if (field >= command.ReadParams.Count) break;
                    readParam = command.ReadParams[field];
                    if (readParam.Field.BankId != RfidBankId.Epc
                        && readParam.Field.BankId != RfidBankId.TagId)
                        break;
                    field++;
                }

                if (field >= command.ReadParams.Count)
                    break;

                // Hex values lose their 'H' prefix, while other values reach HexString.GetBytes
                // unchanged.
                if (data.FindFirstShallow("hex") != null)
                    dataString = dataString.Substring(1);

                var bytes = HexString.GetBytes(dataString);
                var value = readParam.Field.Decode(bytes);
                readParam.Field.SetValue(tag, value);

                field++;
            }

            // TagId parameters are decoded from the tag id string rather than from data values.
            foreach (RfidCommandReadParam readParam in command.ReadParams)
            {
                if (readParam.Field.BankId == RfidBankId.TagId)
                {
                    var value = readParam.Field.Decode(tag.TagId);
                    readParam.Field.SetValue(tag, value);
                }
            }

            return tag;
        }
    }
}
