// Stand-in for CipherLab's Windows CE SDK (Reader: the scan engine API, its settings per engine and the reader's other
// settings; Cipherlab.SystemAPI: the terminal's camera and vibrator): only the members 090's CipherLab 9200 classes call.
// No reader is attached to these machines, so the stand-in plays one: the engine a test sets in ReaderEngineAPI.ReaderType,
// the active device, and the decoded data a test puts in DecodeData/DecodeType. Every call succeeds (0; the SDK's failure
// is 1) and the settings calls leave the values they are given as they are.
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
        public static int SetActiveDevice(int device) { activeDevice = device; return 0; }
        public static int InitReader() { return 0; }
        public static int ResetReaderToDefault(int reader) { return 0; }
        public static int GetErrorCode() { return 0; }
        public static int GetDecodeType() { return DecodeType; }

        public static int GetDecodeData(ref string data, int size)
        {
            data = DecodeData;
            return 0;
        }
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
        public static int Industrial2Of5_1D_SE955(int action, ref int p1, ref int p2, ref int p3) { return 0; }
        public static int Interleaved2Of5_1D_SE955(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6) { return 0; }
        public static int Msi_1D_SE955(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6) { return 0; }
        public static int Upc_1D_SE955(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7, ref int p8, ref int p9, ref int p10, ref int p11, ref int p12, ref int p13, ref int p14, ref int p15) { return 0; }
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
        public static int Code39_2D_4507(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7, ref int p8, ref int p9) { return 0; }
        public static int Code93_2D_4507(int action, ref int p1, ref int p2, ref int p3) { return 0; }
        public static int EanJan_2D_4507(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7) { return 0; }
        public static int Industrial2Of5_2D_4507(int action, ref int p1, ref int p2, ref int p3) { return 0; }
        public static int Interleaved2Of5_2D_4507(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6) { return 0; }
        public static int Msi_2D_4507(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6) { return 0; }
        public static int Symbologies_2D_4507(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7, ref int p8, ref int p9, ref int p10, ref int p11, ref int p12) { return 0; }
        public static int Upc_2D_4507(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref int p6, ref int p7, ref int p8, ref int p9, ref int p10, ref int p11, ref int p12, ref int p13, ref int p14) { return 0; }
    }

    public static class other
    {
        public static int DataOutputSettings(int action, ref int p1, ref int p2, ref int p3, ref int p4, ref int p5, ref string p6, ref string p7) { return 0; }
        public static int NotificationSettings(int action, ref int p1, ref int p2, ref int p3, ref int p4) { return 0; }
    }

}

namespace Cipherlab.SystemAPI
{
    /// <summary>The terminal's system calls: the camera (a still capture writes the named JPEG file) and the vibrator; non-zero is success.</summary>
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
