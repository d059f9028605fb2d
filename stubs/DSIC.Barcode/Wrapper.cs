// Stand-in for the DSIC terminals' barcode library (DSIC.Barcode.Wrapper over the scan engine's DLL): only the members 123's
// DS5 scanner calls. No engine is attached to these machines, so the stand-in plays an imager whose symbologies are each
// enabled or disabled as the driver sets them (all enabled at first); the symbology numbers are chosen (none is given).
using System;
using System.Collections.Generic;

namespace DSIC.Barcode
{
    public static class Wrapper
    {
        public enum MB_RESULT { FALSE, TRUE }

        public enum SCAN_RESULT { SCAN_SUCCESS, SCAN_FAIL }

        public enum SND_TYPE { MUTE, SND }

        public enum BARCODE_READER_TYPE { UNKNOWN = -1, SCANNER, IMAGER }

        public enum SYMBOLOGY
        {
            BC_AZTEC, BC_CODABAR, BC_CODE11, BC_CODE128, BC_CODE32, BC_CODE39, BC_CODE93, BC_DATA_MATRIX, BC_EAN128, BC_EANUPC,
            BC_GS1_DATABAR, BC_GS1_DATABAR_EXP, BC_GS1_DATABAR_LIM, BC_I2OF5, BC_MATRIX_25, BC_MAXICODE, BC_MICRO_PDF,
            BC_MSI_PLESSEY, BC_PDF417, BC_POSTAL_JAPAN, BC_QR_CODE, BC_S2OF5_COMPUTER, BC_S2OF5_DL_IATA, BC_S2OF5_EU_LIQUORCODE,
            BC_S2OF5_FANUC, BC_S2OF5_HK_LOGISTICS, BC_S2OF5_IATA, BC_S2OF5_INVERTED, BC_S2OF5_NEW_IATA, BC_S2OF5_NUCC,
            BC_S2OF5_OLD_IATA, BC_S2OF5_STANDARD, BC_S2OF5_S_IATA, BC_TRIOPTIC39, BC_UPCE0, BC_UPCE1
        }

        static readonly HashSet<SYMBOLOGY> disabled = new HashSet<SYMBOLOGY>();

        public static MB_RESULT DSBarcodeOpen() { return MB_RESULT.TRUE; }
        public static MB_RESULT DSBarcodeClose() { return MB_RESULT.TRUE; }
        public static MB_RESULT DSBarcodeSetWindow(IntPtr window) { return MB_RESULT.TRUE; }
        public static MB_RESULT DSBarcodeSetSoundType(SCAN_RESULT result, SND_TYPE type) { return MB_RESULT.TRUE; }
        public static MB_RESULT DSBarcodeSetSoundPath(SCAN_RESULT result, string path) { return MB_RESULT.TRUE; }
        public static MB_RESULT DSBarcodeScanStart() { return MB_RESULT.TRUE; }
        public static MB_RESULT DSBarcodeScanStop() { return MB_RESULT.TRUE; }

        public static MB_RESULT DSBarcodeGetBarcodeModuleType(ref BARCODE_READER_TYPE type)
        {
            type = BARCODE_READER_TYPE.IMAGER;
            return MB_RESULT.TRUE;
        }

        /// <summary>The symbology of a scan message: its wParam.</summary>
        public static MB_RESULT DSBarcodeGetSymbologyFromMsgWParam(IntPtr wParam, out SYMBOLOGY symbology)
        {
            symbology = (SYMBOLOGY)wParam.ToInt32();
            return MB_RESULT.TRUE;
        }

        public static MB_RESULT DSBarcodeGetSymbologyEnable(SYMBOLOGY symbology, ref bool enabled)
        {
            if (!Enum.IsDefined(typeof(SYMBOLOGY), symbology))
                return MB_RESULT.FALSE;
            enabled = !disabled.Contains(symbology);
            return MB_RESULT.TRUE;
        }

        public static MB_RESULT DSBarcodeSetSymbologyEnable(SYMBOLOGY symbology, bool enable)
        {
            if (enable)
                disabled.Remove(symbology);
            else
                disabled.Add(symbology);
            return MB_RESULT.TRUE;
        }

        public static MB_RESULT DSBarcodeSetSymbologyAllEnable()
        {
            disabled.Clear();
            return MB_RESULT.TRUE;
        }

        public static MB_RESULT DSBarcodeSetSymbologyAllDisable()
        {
            foreach (SYMBOLOGY symbology in Enum.GetValues(typeof(SYMBOLOGY)))
                disabled.Add(symbology);
            return MB_RESULT.TRUE;
        }
    }
}
