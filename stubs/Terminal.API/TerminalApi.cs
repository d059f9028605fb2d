// Stand-in for the Datalogic (PSC) Falcon's Terminal.API (UnitAPI's serial number; the decoder: DcdHandle's read
// requests posted to a window, DcdAPI's trigger inputs, Param's label settings): only the members 116's Falcon driver
// calls. No terminal is attached to these machines, so the stand-in plays one: a test fires a trigger read with
// DcdHandle.Last.Read, which, while the pistol trigger reads barcodes, posts the request's message to its window
// (its WndProc, as the window's thread does) and leaves the label for ReadString.
using System.Collections.Generic;
using System.Reflection;
using Microsoft.WindowsCE.Forms;

namespace Terminal.API
{
    public enum DcdDeviceCap { SCANNER }

    public enum DcdRequestType { DONE }

    public enum DcdTriggerId { DCD_TRIGGER_PISTOL, DCD_TRIGGER_SCAN }

    public enum DcdInputType { None, DCD_INPUT_BARCODE }

    public enum CodeId { NONE, UPC_A, UPC_E, EAN_8, EAN_13, CODE_39, CODE_128 }

    public static class UnitAPI
    {
        public static string SerialNumber = "F3A01234";

        public static string UnitGetSerialNumber()
        {
            return SerialNumber;
        }
    }

    public static class DcdAPI
    {
        internal static readonly Dictionary<DcdTriggerId, DcdInputType> Triggers = new Dictionary<DcdTriggerId, DcdInputType>();

        public static bool SetTriggerType(DcdTriggerId trigger, DcdInputType input)
        {
            Triggers[trigger] = input;
            return true;
        }
    }

    public static class Param
    {
        public static void SetLabelPrefix(int value) { }
        public static void SetLabelSuffix(int value) { }
        public static void SetEAN8SendCheck(int value) { }
        public static void SetEAN13SendCheck(int value) { }
        public static void SetEAN13SendSys(int value) { }
        public static void SetUPCASendCheck(int value) { }
        public static void SetUPCASendSys(int value) { }
        public static void SetUPCAToEAN13(int value) { }
        public static void SetUPCESendCheck(int value) { }
        public static void SetUPCESendSys(int value) { }
    }

    public class DcdHandle
    {
        /// <summary>The decoder handle the driver opened last.</summary>
        public static DcdHandle Last;

        private MessageWindow window;
        private int message, request;
        private string label;
        private CodeId labelType;

        public DcdHandle(DcdDeviceCap capability)
        {
            Last = this;
        }

        public int PostRequestMsg(DcdRequestType type, MessageWindow window, int message)
        {
            this.window = window;
            this.message = message;
            return ++request;
        }

        public bool CancelRequest(int request)
        {
            window = null;
            return request == this.request;
        }

        public string ReadString(int request, ref CodeId type)
        {
            type = labelType;
            return label;
        }

        /// <summary>Plays a pull of the pistol trigger in front of a label.</summary>
        public bool Read(string label, CodeId type)
        {
            DcdInputType input;
            if (window == null || !DcdAPI.Triggers.TryGetValue(DcdTriggerId.DCD_TRIGGER_PISTOL, out input) || input != DcdInputType.DCD_INPUT_BARCODE)
                return false;
            this.label = label;
            labelType = type;
            object[] args = { new Message { HWnd = window.Hwnd, Msg = message } };
            typeof(MessageWindow).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, args);
            return true;
        }
    }
}
