/*
 * Prints a ZPL label on the ZT411 while encoding and verifying its RFID tag in the same job.
 * PrintLabel builds an RFID fragment that reads the EPC back, optionally locks it permanently, and
 * asks the printer to return the read value after an "EPC:" marker. The fragment is then either
 * sent alone or spliced into the caller's label image. The printer's answer is parsed for that
 * marker. The job succeeds only when exactly one EPC came back and it matches EPC_HEX, and any
 * other result logs every EPC read.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace MelleVia.Printing
{
    [ComVisible(true)]
    public class PrinterZT411 : PrinterZT410
    {
        public override string ModelId
        {
            get { return "ZT411"; }
        }

        /// <summary>
        /// Returns ModelId through virtual dispatch, so a subclass that overrides only ModelId also
        /// changes this value.
        /// </summary>
        public override string SpecifiedModelId
        {
            get { return this.ModelId; }
        }

        public PrinterZT411(string name)
            : base(name)
        {

        }

        /// <summary>
        /// testMode sends a fixed label built from LabelTop and from TearingMovement times 8 (for
        /// example, 2 gives "16"). It then switches inlineMode off and reports success without
        /// inspecting the answer.
        /// </summary>
        public override bool PrintLabel(LabelType lt, RFIDPrinterSettings sets, string label, bool testMode)
        {
            if (testMode)
            {
                label = "^XA~TA0" + (lt.TearingMovement * 8f).ToString() + "^LT" + lt.LabelTop.ToString()
                 + "^FO20,50^A0N,20^FN0^FS^FN0^RFR,H,0,24,2^HV0^FS^XZ";
                Communicate(label, withDelay: true, msec: 10000);
                inlineMode = false;
                return true;
            }
            if (label.LastIndexOf("^XZ", StringComparison.OrdinalIgnoreCase) == -1)
            {
                throw new Exception(string.Format("Не найдено окончание этикетки в ZPL коде! '{0}'", label));
            }
            // Half the length of EPC_HEX, so 24 characters give 12.
            int epc12Length = EPC_HEX.Length / 2;
            inlineMode = true;
            StringBuilder sb = new StringBuilder();
            sb.Append(GetReadEPCString(lt, EPC_HEX, epc12Length));
            if (sets.PermanentlyLockEPC)
            {
                sb.Append(ZplCommand.Instance.RFIDSetPasswordAndLock(true,
                            0, ZplCommand.RFIDMemoryPasswordBank.EPC, ZplCommand.RFIDLockStyle.PermanentlyLocked));
            }
            sb.Append(@"^HV1,,<$>EPC:,<$>,L");

            string printLabelZpl = sb.ToString();

            // Without label image printing, the incoming label text is replaced. Only CommonZpl
            // and one format holding the debug image and the RFID fragment are sent.
            if (!PrintLabelImage)
            {
                SetWebSensCommonZpl();
                label = CommonZpl + @"^XA"
                + GetDebugImageZPL()
                + printLabelZpl
                + "^XZ";

                string answer = Communicate(label, withDelay: true, msec: 10000);
                string[] resultEpcs = ParsePResult(answer, "EPC:");

                if (resultEpcs.Length == 1 && PrinterBase.ComparePCAndTagIDStrings(resultEpcs[0], EPC_HEX))
                {
                    return true;
                }

                AppLog.Write(string.Format("Считано {0} EPC:", resultEpcs.Length));
                foreach (string tid in resultEpcs)
                {
                    AppLog.Write(string.Format("EPC = '{0}'", tid));
                }
                return false;
            }
            else
            {
                const string PQ1 = @"^PQ1,0,1,Y^XZ";

                string z = ">!>!> PrintLabel";

                AppLog.Write(z + " label: " + label);
                RecalcLabelXShiftToFieldOrigin(ref label, OriginalLabelHomeX);
                AppLog.Write(z + " label after RecalcLabelXShiftToFieldOrigin: " + label);

                SetWebSensCommonZpl();
                label = CommonZpl + label;

                // With ":Z64:" data, the fragment goes before the last "^XZ\r\n^XA\r\n^ID" block.
                // If that block is absent, the fragment goes just before the last ^XZ and anything
                // after that ^XZ is dropped, so "...^FS^XZ" becomes "...^FS" + fragment + "^XZ".
                if (label.IndexOf(":Z64:") > -1)
                {
                    var iidx = label.LastIndexOf("^XZ\r\n^XA\r\n^ID");
                    if (iidx > -1)
                    {
                        var coden = label.Substring(iidx);
                        label = label.Substring(0, iidx) + printLabelZpl + coden;
                    }
                    else
                    {
                        int codex = label.LastIndexOf("^XZ");
                        label = label.Substring(0, codex) + printLabelZpl + "^XZ";
                    }

                }
                else
                {
                    // Line breaks are removed so that the marker strings below, which are written
                    // without them, can match.
                    label = label.Replace("\r\n", "");
                    label = label.Replace("\n", "");
                    if (label.IndexOf(@"~DG") >= 0)
                    {
                        // Replace inserts the fragment before every occurrence of this tail, not
                        // only the last one.
                        label = label.Replace(@"^XZ^XA^ID000.GRF^FS^XZ", printLabelZpl + @"^XZ^XA^ID000.GRF^FS^XZ");
                    }
                    else
                    {
                        // Other images must contain the PQ1 command. The fragment is inserted just
                        // before its last occurrence, and if PQ1 is absent the method throws.
                        int codex = label.LastIndexOf(PQ1);
                        if (codex < 0)
                        {
                            throw new Exception(@"Ошибка ZPL печати изображения. Неизвестный формат данных изображения.");
                        }
                        label = label.Substring(0, codex) + printLabelZpl + label.Substring(codex, label.Length - codex);
                    }
                }
                
                string answer = Communicate(label, withDelay: true, msec: 10000);
                string[] resultEpcs = ParsePResult(answer, "EPC:");

                if (resultEpcs.Length == 1 && PrinterBase.ComparePCAndTagIDStrings(resultEpcs[0], EPC_HEX))
                {
                    return true;
                }

                AppLog.Write(string.Format("Считано {0} EPC:", resultEpcs.Length));
                foreach (string tid in resultEpcs)
                {
                    AppLog.Write(string.Format("EPC = '{0}'", tid));
                }
                return false;
            }
        }
    }
}
