/*
 * Builds an RFID tag from the barcodes on a label image. Encode decodes the bitmap and collects
 * Ean128 results from GS1-128 text (when EncodeFromEAN128 is set), from the user patterns in
 * BarcodeTemplatesForParse, or from both. EncodeEAN128 then takes the first AI 8006 value as the
 * GTIN and a serial from AI 21 or from the AIs in AisForSerial, and passes the pair to
 * Epc.FromITIP. When no serial is found, the tag's TID McsSerialValue is used instead.
 * GetDefaultVariations yields two preset schemes that differ only in whether AI 10 may also supply
 * the serial.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

using Alnotor.Barcoding;
using Alnotor.GS1;
using Alnotor.Multilang;

using ZXing;

namespace MelleVia.Printing.EncodingSchemes
{
    [ComVisible(false)]
    public class ITIPByEan128 : EncodingScheme
    {
        /// <summary>
        /// Created once and never replaced; BarcodeTemplatesForParse returns this same instance, so
        /// callers add templates to it before calling Encode.
        /// </summary>
        List<string> barcodeTemplatesForParse = new List<string>();

        /// <summary>
        /// This public constructor sets AisForSerial to an empty list, so only AI 21 is tried for
        /// the serial.
        /// </summary>
        public ITIPByEan128()
        {
			Description = "http://labels.example";

            AisForSerial = new string[0];
            EncodeFromEAN128 = true;
        }

        /// <summary>
        /// Used only by GetDefaultVariations. The aisForSerial values are tried in the given order,
        /// and only after AI 21 has yielded nothing. Unlike the public constructor, this one sets
        /// HelpURL rather than Description.
        /// </summary>
        private ITIPByEan128(string id, string name, string encodingObject, params string[] aisForSerial)
        {
            Id = id;
            Name = name;

            AisForSerial = aisForSerial;
            EncodingObject = encodingObject;

			HelpURL = "http://labels.example";
            EncodeFromEAN128 = true;
        }

        public override string Id { get; protected set; }

        public override string Name { get; protected set; }

        public string[] AisForSerial { get; protected set; }

        public override string[] LicenseLimitationKeys
        {
            get { return DefaultLicenseLimitationKeys; }
        }

        /// <summary>
        /// A new array is built on each read, so a caller that changes the returned array does not
        /// affect later reads.
        /// </summary>
        public static string[] DefaultLicenseLimitationKeys
        {
            get { return new[] { "sgtin" }; }
        }

        /// <summary>
        /// EncodeEAN128 may read tid.McsSerialValue as the serial when the label supplies none, so
        /// the TID bank is needed.
        /// </summary>
        public override bool NeedReadTID
        {
            get { return true; }
        }

        public List<string> BarcodeTemplatesForParse
        {
            get { return barcodeTemplatesForParse; }
        }

        /// <summary>
        /// Use EAN128 barcodes for encoding by default, if found on the label
        /// </summary>
        public bool EncodeFromEAN128 { get; set; }

        internal static IEnumerable<EncodingScheme> GetDefaultVariations()
        {
            var variations = new List<EncodingScheme>();

            // No serial AIs are passed, so only AI 21 can supply the serial; otherwise the TID
            // serial is used.
            variations.Add(new ITIPByEan128(
                "ITIP110EAN12801",
                MultiLang.TR.Translate("CNH6eg-137", "ITIP-110 by EAN128"),
                MultiLang.TR.Translate("CdFqRw-550", "by EAN128")
            ));
            // Passing "10" lets the GS1 batch/lot AI stand in for the serial when AI 21 is absent.
            variations.Add(new ITIPByEan128(
                "ITIP110EAN12802",
                MultiLang.TR.Translate("COWHcw-549", "ITIP-110 by EAN128 + serial number (from AI10)"),
                MultiLang.TR.Translate("CdFqsw-551", "by EAN128"),
                "10"
            ));

            return variations;
        }

        private string TrimEan128Text(string textBarcode)
        {
            var result = new StringBuilder();

            // "]C1" is the AIM symbology identifier that scanners prefix to GS1-128 data; for
            // example "]C121ABC" becomes "21ABC" before the control-character filter runs.
            if (textBarcode.StartsWith("]C1"))
            {
                textBarcode = textBarcode.Substring(3);
            }

            // Characters below 0x20 are dropped, except the FNC1 group separator (0x1D) that
            // ends a variable-length AI for Ean128.FormatAndParse.
            foreach (char ch in textBarcode)
            {
                if (ch >= 0x20 || ch == 0x1D)
                {
                    result.Append(ch);
                }
            }

            return result.ToString();
        }

        private Ean128[] GetEan128RawStrings(Result[] barcodes)
        {
            // A null input gives null and an empty input gives an empty array; Encode handles both
            // by adding nothing.
            if (barcodes == null) return null;

            var result = new List<Ean128>();
            foreach (var barcode in barcodes)
            {
                // Each barcode is parsed on its own. A null parse is logged, while an exception is
                // swallowed so that one bad barcode does not stop the rest.
                try
                {
                    // Clear the barcode string (remove service signs)
                    var textBarcode = TrimEan128Text(barcode.Text);
                    var strBarcode = Ean128.FormatAndParse(textBarcode);
                    if (strBarcode != null)
                    {
                        result.Add(strBarcode);
                    }
                    else
                    {
                        AppLog.Write(MultiLang.TR.Translate("CNH6YQ-125", "Unable to recognize the EAN-128 string: '") + textBarcode + "'");
                    }
                }
                #pragma warning disable CC0004
                catch
                {
                    // No error - maybe, a string is incorrect
                }
                #pragma warning restore CC0004
            }
            return result.ToArray();
        }

        public override EncodingResult Encode(RfidTag.TID_BANK tid, Bitmap label)
        {
            // The Decode override drops results with empty text, so every barcode used below has
            // non-empty Text.
            var barcodes = Decode(label);

            if (barcodes == null) return null;

            // All decoded texts are kept here, including those that yield no AIs, and are handed
            // to the EncodingResult unchanged.
            var allBarcodes = barcodes.Select(x => x.Text).ToArray();

            var parseResults = new List<Ean128>();

            // Get data from EAN128
            if (EncodeFromEAN128)
            {
                // Getting the EAN128 barcodes
                Ean128[] arrEan128 = GetEan128RawStrings(barcodes);

                if (arrEan128 != null)
                {
                    parseResults.AddRange(arrEan128);
                }
            }

            // Get data from custom barcode templates
            if (this.BarcodeTemplatesForParse != null && this.BarcodeTemplatesForParse.Count > 0)
            {
                // Template results are appended after the GS1-128 results, so EncodeEAN128, which
                // scans in order, takes values from GS1-128 barcodes first.
                Ean128[] arrTemplatesEan128 = GetEan128FromTemplates(barcodes);
                if (arrTemplatesEan128 != null)
                {
                    parseResults.AddRange(arrTemplatesEan128);
                }
            }

            // A non-empty list is not enough for success: EncodeEAN128 still returns null, without
            // logging, if no item carries AI 8006.
            if (parseResults.Count > 0)
            {
                // Write AIs
                return EncodeEAN128(tid, label, parseResults, allBarcodes);
            }
            else
            {
                AppLog.Write(MultiLang.TR.Translate("CNH6YQ-126", "No valid EAN128 barcodes were found on the image of the label"));

                return null;
            }
        }

        private Ean128[] GetEan128FromTemplates(Result[] barcodes)
        {
            // Don't parse all the templates for each template
            var templates = new List<TemplateDescription>();
            // Each template is parsed once up front rather than once per barcode; templates that
            // the parser rejects (null) are skipped.
            foreach (var template in this.BarcodeTemplatesForParse)
            {
                var templateDescription = BarcodeTemplateParser.ProcessTemplate(template);
                if (templateDescription != null)
                {
                    templates.Add(templateDescription);
                }
            }
            // With no usable template, null is returned, and Encode adds nothing from this source.
            if (templates.Count == 0) return null;

            var parseResults = new List<Ean128>();
            foreach (var currentBarcode in barcodes)
            {
                // Only surrounding whitespace is removed here; unlike TrimEan128Text, no "]C1"
                // prefix or control characters are stripped.
                var trimmedText = currentBarcode.Text.Trim();
                foreach (var template in templates)
                {
                    var templateResult = BarcodeTemplateParser.Parse(trimmedText, template);
                    if (templateResult != null)
                    {
                        var entries = new List<Ean128.Entry>();

                        /// Take all the values with keys, starting with "ai" (or written in UPPER case)
                        var ais = templateResult.PatternInfos.Keys.Cast<string>().Where(
                            pi => pi.StartsWith("ai", System.StringComparison.CurrentCultureIgnoreCase));
                        foreach (var ai in ais)
                        {
                            /// Enter the required AI value, if exists
                            var entry = Ean128.Entry.Create(ai, templateResult[ai]);
                            // Keys that Entry.Create does not recognise give AI None and are left
                            // out, so a template match with no recognised AI adds nothing.
                            if (entry.AI != ApplicationIndentifier.None)
                            {
                                entries.Add(entry);
                            }
                        }

                        /// If we have added data from the template to the parsing results, there is no need to parse more
                        if (entries.Count > 0)
                        {
                            /// Create a full version of EAN128 for support of all the program logics
                            var strBarcode = Ean128.FromEntries(entries, trimmedText);

                            parseResults.Add(strBarcode);

                            // The first template that yields entries wins, so each barcode
                            // contributes at most one Ean128.
                            break;
                        }
                    }
                }
            }
            return parseResults.ToArray();
        }

        private EncodingResult EncodeEAN128(RfidTag.TID_BANK tid, Bitmap label, IEnumerable<Ean128> arrEan128, string[] allBarcodes)
        {
            List<string> sourceCodes = new List<string>();
            string gtin = string.Empty;
            string serial = string.Empty;

            // Values are taken greedily in list order. If item A has 8006 and 10 and item B has
            // 21, then with AisForSerial ["10"] the serial comes from A's AI 10, and B is never
            // read. A's Barcode is then added to sourceCodes twice, once for the GTIN and once for
            // the serial.
            foreach (var item in arrEan128)
            {
                if (item != null)
                {
                    // Taking GTIN
                    if (string.IsNullOrEmpty(gtin))
                    {
                        gtin = item.GetStringValue("8006");
                        if (!string.IsNullOrEmpty(gtin))
                            sourceCodes.Add(item.Barcode);
                    }

                    // Taking serial from AI21
                    if (string.IsNullOrEmpty(serial))
                    {
                        serial = item.GetStringValue("21");
                        if (!string.IsNullOrEmpty(serial))
                            sourceCodes.Add(item.Barcode);
                    }

                    // Taking serial from specific serial AIs
                    foreach (var ai in this.AisForSerial)
                    {
                        // Checked first so that an AI 21 serial, or one from an earlier AI in the
                        // list, is not overwritten.
                        if (!string.IsNullOrEmpty(serial)) break;
                        serial = item.GetStringValue(ai);
                        if (!string.IsNullOrEmpty(serial))
                            sourceCodes.Add(item.Barcode);
                    }

                    // Stops scanning once both values are known; later items are ignored even if
                    // they carry other AIs.
                    if (!String.IsNullOrEmpty(gtin) && !String.IsNullOrEmpty(serial)) break;
                }
            }
            // A serial without a GTIN is not enough; the caller receives null and no tag is built.
            if (String.IsNullOrEmpty(gtin)) return null;

            // Create the serial number if it is not present
            if (string.IsNullOrEmpty(serial))
            {
                serial = tid.McsSerialValue;
            }

            // sourceCodes lists only the barcodes that supplied the GTIN or the serial. It is
            // empty of any serial source when the TID fallback was used.
            return new EncodingResult(RfidTag.CreateTag(RFID.GS1.Epc.FromITIP(gtin, serial)), allBarcodes, sourceCodes.ToArray());
        }

        protected override Result[] Decode(Bitmap image)
        {
            var barcodes = EncodingScheme.Decode(image, true, PossibleFormats);
            if (barcodes == null) return null;

            // Results with null or empty text are dropped here, which both Encode and
            // GetEan128FromTemplates rely on when they read Text.
            return barcodes.Where(res => !String.IsNullOrEmpty(res.Text)).ToArray();
        }
    }
}
