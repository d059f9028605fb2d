using System;
using MelleVia.Dorvator.Classes;
using MelleVia.Dorvator.Interfaces;
using ReaderAPI.UHF.Abstracts;
using UHFAPP;

namespace MelleVia.Dorvator.API
{
    /// <summary>
    /// The reader API of the R1, R3, UR4 and U300 readers (USB, serial port or network) over the UHFAPP SDK's
    /// UHFAPIInterop, one shared instance as DorvatorReaderAPIWrapper is for the URA8. Written from its callers
    /// (DorvatorRfidInteropReader, the devices): tags come from GetReceived, which the reading loop calls over and over,
    /// and go out through TagScanned.
    /// </summary>
    internal class DorvatorUHFAPIWrapper : IDorvatorApi, IUsbConnectable, IComConnectable, ITcpConnectable
    {
        private static readonly DorvatorUHFAPIWrapper _instance = new DorvatorUHFAPIWrapper();

        private UHFAPIInterop Api => UHFAPIInterop.getInstance();

        public static IDorvatorApi getInstance()
        {
            return _instance;
        }

        /// <summary>These readers have no network reader API object (GPIO belongs to the URA8).</summary>
        public UHFURA4 UHFAPI => null;

        public event Action<ScannedTag> TagScanned;

        public bool UsbConnect() => Api.UsbConnect();
        public void UsbDisconnect() => Api.UsbDisconnect();
        public bool ComConnect(int comName) => Api.ComConnect(comName);
        public bool ComDisconnect() => Api.ComDisconnect();
        public bool TcpConnect(string ip, uint port) => Api.TcpConnect(ip, port);
        public void TcpDisconnect() => Api.TcpDisconnect();

        public bool GetANT(byte[] buf) => Api.GetANT(buf);
        public bool SetANT(byte saveflag, byte[] buf) => Api.SetANT(saveflag, buf);

        public bool GetGen2(ref byte Target, ref byte Action, ref byte T, ref byte Q, ref byte StartQ, ref byte MinQ, ref byte MaxQ,
            ref byte D, ref byte Coding, ref byte P, ref byte Sel, ref byte Session, ref byte G, ref byte LF)
            => Api.GetGen2(ref Target, ref Action, ref T, ref Q, ref StartQ, ref MinQ, ref MaxQ, ref D, ref Coding, ref P, ref Sel, ref Session, ref G, ref LF);

        public bool SetGen2(byte Target, byte Action, byte T, byte Q, byte StartQ, byte MinQ, byte MaxQ, byte D, byte C, byte P,
            byte Sel, byte Session, byte G, byte LF)
            => Api.SetGen2(Target, Action, T, Q, StartQ, MinQ, MaxQ, D, C, P, Sel, Session, G, LF);

        public bool GetPower(ref byte uPower) => Api.GetPower(ref uPower);
        public bool SetPower(int antennaId, byte uPower) => Api.SetPower((byte)antennaId, uPower);
        public int GetUHFGetDeviceID() => Api.GetUHFGetDeviceID();
        public bool Inventory() => Api.Inventory();
        public bool StopGet() => Api.StopGet();
        public bool SetEPCTIDMode(byte saveflag, byte mode) => Api.SetEPCTIDMode(saveflag, mode);
        public bool SetBuzzer(byte mode) => Api.SetBuzzer(mode);

        public string ReadData(byte[] uAccessPwd, byte FilterBank, int FilterStartaddr, int FilterLen, byte[] FilterData, byte uBank, int uPtr, int uCnt)
            => Api.ReadData(uAccessPwd, FilterBank, FilterStartaddr, FilterLen, FilterData, uBank, uPtr, uCnt);

        public bool WriteData(byte[] uAccessPwd, byte FilterBank, int FilterStartaddr, int FilterLen, byte[] FilterData, byte uBank, int uPtr, byte uCnt, byte[] uDatabuf)
            => Api.WriteData(uAccessPwd, FilterBank, FilterStartaddr, FilterLen, FilterData, uBank, uPtr, uCnt, uDatabuf);

        /// <summary>Takes the next tag the reader reports, if there is one, and hands it to TagScanned.</summary>
        public bool GetReceived()
        {
            string epc = string.Empty, tid = null, rssi = string.Empty, antennaId = string.Empty, pc = string.Empty;
            if (!Api.uhfGetReceived(ref epc, ref tid, ref rssi, ref antennaId, ref pc))
                return false;
            TagScanned?.Invoke(new ScannedTag(epc, tid, rssi, antennaId, pc));
            return true;
        }
    }
}
