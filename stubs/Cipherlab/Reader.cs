// Stand-in for CipherLab's Windows CE SDK (Reader: the scan engine API, its settings per engine and the reader's other
// settings; Cipherlab.SystemAPI: the terminal's camera, vibrator and Bluetooth): only the members the CipherLab classes of
// 090 (9200), 072 (9300/9500/9600), 149 and 152 (CP30/CP50 settings) call.
// No reader is attached to these machines, so the stand-in plays one: the engine a test sets in ReaderEngineAPI.ReaderType,
// the active device, and the decoded data a test puts in DecodeData/DecodeType. Every call succeeds (the engine API and the
// reader's other settings answer 1; the per-engine settings 0, as the 9200 classes read them) and the settings calls leave
// the values they are given as they are.
using System;

namespace Reader
{
    public static class ReaderEngineAPI
    {
        /// <summary>The engine's model (0x40 2D 4507, 0x80 1D SE955, 0x200 2D SE4500).</summary>
        public static int ReaderType = 0x200;
        public static string DecodeData;
        public static int DecodeType;
        static int activeDevice;

        public static int GetReaderType() { return ReaderType; }
        public static int GetActiveDevice() { return activeDevice; }
        public static int SetActiveDevice(int device) { activeDevice = device; return 1; }
        public static int InitReader() { return 1; }
        public static int InitReaderEx() { return 1; }
        public static int ResetReaderToDefault(int reader) { return 1; }
        public static int GetErrorCode() { return 0; }
        public static int GetDecodeType() { return DecodeType; }

        public static int GetDecodeData(ref string data, int size)
        {
            data = DecodeData;
            return 1;
        }

        public static int GetOutputRecord(int reader, ref string data)
        {
            data = DecodeData;
            return 1;
        }
    }

    public static class engine1D
    {
        public static int CodaBar_1D(int action, ref int p1, ref int p2, ref int p3) { return 0; }
        public static int Code128_1D(int action, ref int p1) { return 0; }
        public static int Code39_1D(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5) { return 0; }
        public static int Code93_1D(int action, ref int p1) { return 0; }
        public static int Ean13UpcA_1D(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7, ref int p8, ref int p9) { return 0; }
        public static int Ean8_1D(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5) { return 0; }
        public static int GS1_128_1D(int action, ref int p1, ref int p2, ref int p3) { return 0; }
        public static int GS1_DataBar_1D(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7, ref int p8, ref int p9) { return 0; }
        public static int Gtin_1D(int action, ref int p1) { return 0; }
        public static int ISBT128_1D(int action, ref int p1) { return 0; }
        public static int I_F_Pharmacode_1D(int action, ref int p1, ref int p2, ref int p3, ref int p4) { return 0; }
        public static int Industrial25_1D(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7) { return 0; }
        public static int Interleaved25_1D(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7) { return 0; }
        public static int Matrix25_1D(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7) { return 0; }
        public static int Msi_1D(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6) { return 0; }
        public static int NegativeBarcode_1D(int action, ref int p1) { return 0; }
        public static int Plessey_1D(int action, ref int p1, ref int p2, ref int p3) { return 0; }
        public static int Telepen_1D(int action, ref int p1, ref int p2) { return 0; }
        public static int UpcE_1D(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7, ref int p8) { return 0; }
    }

    public static class engine1D_SE955
    {
        public static int Chinese2Of5_1D_SE955(int action, ref int p1) { return 0; }
        public static int Codabar_1D_SE955(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5) { return 0; }
        public static int Code11_1D_SE955(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5) { return 0; }
        public static int Code128_1D_SE955(int action, ref int p1, ref int p2, ref int p3) { return 0; }
        public static int Code39_1D_SE955(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7, ref int p8, ref int p9) { return 0; }
        public static int Code93_1D_SE955(int action, ref int p1, ref int p2, ref int p3) { return 0; }
        public static int EanJan_1D_SE955(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7, ref int p8) { return 0; }
        public static int GS1_DataBar_1D_SE955(int action, ref int p1, ref int p2, ref int p3, ref int p4) { return 0; }
        public static int Industrial2Of5_1D_SE955(int action, ref int p1, ref int p2, ref int p3) { return 0; }
        public static int Interleaved2Of5_1D_SE955(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6) { return 0; }
        public static int Msi_1D_SE955(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6) { return 0; }
        public static int Upc_1D_SE955(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7, ref int p8, ref int p9, ref int p10, ref int p11, ref int p12, ref int p13, ref int p14, ref int p15) { return 0; }
    }

    public static class engine2D
    {
        public static int Codabar_2D(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5) { return 0; }
        public static int Code11_2D(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5) { return 0; }
        public static int Code128_2D(int action, ref int p1, ref int p2, ref int p3) { return 0; }
        public static int Code39_2D(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7, ref int p8, ref int p9) { return 0; }
        public static int Code93_2D(int action, ref int p1, ref int p2, ref int p3) { return 0; }
        public static int EanJan_2D(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7, ref int p8) { return 0; }
        public static int Industrial2Of5_2D(int action, ref int p1, ref int p2, ref int p3) { return 0; }
        public static int Interleaved2Of5_2D(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6) { return 0; }
        public static int Msi_2D(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6) { return 0; }
        public static int Upc_2D(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7, ref int p8, ref int p9, ref int p10, ref int p11, ref int p12, ref int p13, ref int p14, ref int p15) { return 0; }
    }

    public static class engine2D_4500
    {
        public static int Chinese2Of5_2D_SE4500(int action, ref int p1) { return 0; }
        public static int Codabar_2D_SE4500(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5) { return 0; }
        public static int Code11_2D_SE4500(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5) { return 0; }
        public static int Code128_2D_SE4500(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5) { return 0; }
        public static int Code39_2D_SE4500(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7, ref int p8, ref int p9) { return 0; }
        public static int Code93_2D_SE4500(int action, ref int p1, ref int p2, ref int p3) { return 0; }
        public static int EanJan_2D_SE4500(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7, ref int p8, ref int p9) { return 0; }
        public static int Industrial2Of5_2D_SE4500(int action, ref int p1, ref int p2, ref int p3) { return 0; }
        public static int Interleaved2Of5_2D_SE4500(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6) { return 0; }
        public static int Msi_2D_SE4500(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6) { return 0; }
        public static int Symbologies_2D_SE4500(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7, ref int p8, ref int p9, ref int p10, ref int p11, ref int p12) { return 0; }
        public static int Upc_2D_SE4500(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7, ref int p8, ref int p9, ref int p10, ref int p11, ref int p12, ref int p13, ref int p14) { return 0; }
    }

    public static class engine2D_4507
    {
        public static int Chinese2Of5_2D_4507(int action, ref int p1) { return 0; }
        public static int Codabar_2D_4507(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5) { return 0; }
        public static int Code11_2D_4507(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5) { return 0; }
        public static int Code128_2D_4507(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5) { return 0; }
        public static int Code128_2D_4507(int action, ref int p1, ref int p2, ref int p3) { return 0; }
        public static int Code39_2D_4507(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7, ref int p8, ref int p9) { return 0; }
        public static int Code93_2D_4507(int action, ref int p1, ref int p2, ref int p3) { return 0; }
        public static int Composite_2D_4507(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6) { return 0; }
        public static int EanJan_2D_4507(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7) { return 0; }
        public static int GS1_DataBar_2D_4507(int action, ref int p1, ref int p2, ref int p3, ref int p4) { return 0; }
        public static int Industrial2Of5_2D_4507(int action, ref int p1, ref int p2, ref int p3) { return 0; }
        public static int Interleaved2Of5_2D_4507(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6) { return 0; }
        public static int Matrix2Of5_2D_4507(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6) { return 0; }
        public static int Msi_2D_4507(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6) { return 0; }
        public static int PostalCode_2D_4507(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7, ref int p8) { return 0; }
        public static int Symbologies_2D_4507(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7, ref int p8, ref int p9, ref int p10, ref int p11, ref int p12) { return 0; }
        public static int Upc_2D_4507(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7, ref int p8, ref int p9, ref int p10, ref int p11, ref int p12, ref int p13, ref int p14) { return 0; }
    }

    public static class other
    {
        public static int DataOutputSettings(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref string p6, ref string p7) { return 1; }
        public static int NotificationSettings(int action, ref int p1, ref int p2, ref int p3, ref int p4) { return 1; }
        public static int NotificationSettings(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6) { return 1; }
    }

}

namespace Cipherlab.SystemAPI
{
    /// <summary>The terminal's system calls: the camera (a still capture writes the named JPEG file), the vibrator and Bluetooth; 1 is success.</summary>
    public static class Member
    {
        public class PicState
        {
            public string lpPathName;
            public string lpFileName;
        }

        static PicState still;

        public static int GetErrorCode() { return 0; }
        public static int SetVibratorPower(int on) { return 1; }

        // Bluetooth: the radio switches on and off; no device is in range (the search finds none), pairing and the
        // connection status calls succeed.
        static bool bluetooth;

        public static int StartBluetooth() { bluetooth = true; return 1; }
        public static int StopBluetooth() { bluetooth = false; return 1; }
        public static int StartFindingDevice() { return bluetooth ? 1 : 0; }
        public static int FindNextBTDevice(ref int device) { return 0; }
        public static int FindService(int service, int device, ref int serviceInfo) { return 0; }
        public static int GetDeviceAddress(int device, ref ulong address) { return 0; }
        public static int GetDeviceName(int device, ref string name) { return 0; }
        public static int GetBTConnStatus(int serviceInfo, ref int status) { status = 0; return 1; }
        public static int StartPairing(int device, string pin) { return 1; }
        public static int StartUnpairing(int device) { return 1; }
        public static int SetBTConnStatus(int service, int status, int device, int serviceInfo) { return 1; }
        public static int EnableCamera(IntPtr window, int enable) { return 1; }
        public static int SetCameraResolution(int resolution) { return 1; }
        public static int EnablePreviewWindow(int enable) { return 1; }
        public static int StartGraph() { return 1; }
        public static int TerminateGraph() { return 1; }

        public static int SetStillCaptureState(PicState state)
        {
            still = state;
            return 1;
        }

        /// <summary>Writes the still as a 1x1 JPEG where SetStillCaptureState named it.</summary>
        public static int StartStillCapture(int count)
        {
            if (still == null)
                return 0;
            using (var bitmap = new System.Drawing.Bitmap(1, 1))
                bitmap.Save(System.IO.Path.Combine(still.lpPathName, still.lpFileName + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
            return 1;
        }
    }
}
