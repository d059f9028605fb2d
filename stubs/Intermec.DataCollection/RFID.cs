// Stand-in for Intermec's DataCollection SDK's RFID part (Intermec.DataCollection.RFID, BRI.NET): a BRI reader of
// Windows CE terminals, only the members 122's IntermecRfidReader calls. No reader is attached to these machines: the
// stand-in answers the BRI text commands itself over the tags a test places in BRIReader.Field (EPC ids in hex):
// "READ ..." lists each tag as its H-prefixed id with its count, antenna, time and RSSI (and H-prefixed bytes for each
// HEX(1:offset,length) asked of the EPC bank), NOTAG when the field is empty; "READ STOP" and the DCE's adminstatus
// are acknowledged; what it cannot do (writes, other commands) is refused with ERR. Its one event is the centre trigger,
// which a test presses (BRIReader.PressCenterTrigger).
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Intermec.DataCollection.RFID
{
    public static class BRIConstants
    {
        public static readonly byte[] BRI_COMMAND_SUCCESS = Encoding.ASCII.GetBytes("OK>");
        public static readonly byte[] BRI_COMMAND_ERROR = Encoding.ASCII.GetBytes("ERR");
        public static readonly byte[] ATTRIBUTE_NOTAG = Encoding.ASCII.GetBytes("NOTAG");
        public static readonly byte[] BRI_WRITE_SUCCESS = Encoding.ASCII.GetBytes("WROK");
        public static readonly byte[] BRI_WRITE_ERROR = Encoding.ASCII.GetBytes("WRERR");
        /// <summary>The end of one tag's line in a reply.</summary>
        public static readonly byte[] EVENT_END_INVERT = Encoding.ASCII.GetBytes("\r\n");
    }

    public class BasicReaderException : Exception
    {
        public BasicReaderException(string message, int errorCode) : base(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; private set; }
    }

    public class EVTADV_Tag_EventArgs : EventArgs
    {
    }

    public class EVTADV_DCE_EventArgs : EventArgs
    {
    }

    public class EVTADV_CenterTrigger_EventArgs : EventArgs
    {
        public enum STATE { OFF, ON }

        public STATE CenterTriggerState { get; internal set; }
    }

    public class EVTADV_DeviceConnectStateEventArgs : EventArgs
    {
        public enum States { NOT_CONNECTED, CONNECTING, CONNECTED, INVALID }

        public States DeviceConnectState { get; internal set; }
    }

    public class BRIReader : IDisposable
    {
        public enum RFIDButtonIDs { Center }

        public enum RFIDTagTypes { EPCC1G2, ISO181006 }

        public class LoggerOptionsAdv
        {
            public string LogFilePath { get; set; }
            public bool ShowNonPrintableChars { get; set; }
            public int MaxFileSize { get; set; }
        }

        public class ReaderAttributes
        {
            public RFIDTagTypes RFIDTagType { get; set; }
        }

        /// <summary>The EPC ids (hex) of the tags in the reader's field.</summary>
        public static readonly List<string> Field = new List<string>();

        public BRIReader(System.Windows.Forms.Control owner, string url) : this(owner, url, null)
        {
        }

        public BRIReader(System.Windows.Forms.Control owner, string url, LoggerOptionsAdv options)
        {
            IsConnected = true;
            lock (live)
                live.Add(this);
        }

        public event EventHandler<EVTADV_Tag_EventArgs> EventHandlerTag;
        public event EventHandler<EVTADV_CenterTrigger_EventArgs> EventHandlerCenterTrigger;
        public event EventHandler<EVTADV_DeviceConnectStateEventArgs> EventHandlerDeviceConnectState;
        public event EventHandler<EVTADV_DCE_EventArgs> EventHandlerDCE;

        public bool IsConnected { get; private set; }
        public ReaderAttributes Attributes { get; } = new ReaderAttributes();

        public void RFIDButtonEnable(RFIDButtonIDs button)
        {
        }

        public void RFIDButtonDisable(RFIDButtonIDs button)
        {
        }

        public string Execute(string command)
        {
            if (!IsConnected)
                throw new BasicReaderException("Not connected", -1);
            string text = command.Trim().ToUpperInvariant();
            if (text == "DEVICE 1 ATTRIB ADMINSTATUS")
                return "ADMINSTATUS=ON\r\nOK>";
            if (text == "DEVICE 1 ATTRIB ADMINSTATUS=ON" || text == "READ STOP")
                return "OK>";
            if (!text.StartsWith("READ "))
                return "ERR";
            var reply = new StringBuilder();
            lock (Field)
                foreach (string epc in Field)
                {
                    reply.Append("H").Append(epc).Append(" 1 1 0 45.0");
                    foreach (Match hex in Regex.Matches(text, @"HEX\(1:(\d+),(\d+)\)"))
                        reply.Append(" H").Append(epc.Substring(2 * int.Parse(hex.Groups[1].Value), 2 * int.Parse(hex.Groups[2].Value)));
                    reply.Append("\r\n");
                }
            return reply.Length == 0 ? "NOTAG\r\nOK>" : reply.Append("OK>").ToString();
        }

        public void Dispose()
        {
            IsConnected = false;
            lock (live)
                live.Remove(this);
        }

        static readonly List<BRIReader> live = new List<BRIReader>();

        /// <summary>The terminal's centre trigger pressed or released (a test plays the user): every reader not disposed
        /// reports it.</summary>
        public static void PressCenterTrigger(EVTADV_CenterTrigger_EventArgs.STATE state)
        {
            BRIReader[] readers;
            lock (live)
                readers = live.ToArray();
            foreach (BRIReader reader in readers)
            {
                EventHandler<EVTADV_CenterTrigger_EventArgs> handler = reader.EventHandlerCenterTrigger;
                if (handler != null)
                    handler(reader, new EVTADV_CenterTrigger_EventArgs { CenterTriggerState = state });
            }
        }
    }
}
