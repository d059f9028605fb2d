/*
 * Defines the device API that DorvatorRfidInteropReader drives, plus the optional USB link
 * interface. Getters such as GetGen2 and GetPower fill values through ref parameters and return a
 * success flag. The setters also return flags, except UsbDisconnect. Tag reports arrive through
 * the TagScanned event, which the reader subscribes to while it polls GetReceived on a task.
 */
using System;
using ReaderAPI.UHF.Abstracts;
using MelleVia.Dorvator.Classes;

namespace MelleVia.Dorvator.Interfaces
{

	internal interface IUsbConnectable
	{
        bool UsbConnect();
        
        void UsbDisconnect();
	}
    
    internal interface IDorvatorApi
    {
        UHFURA4 UHFAPI { get; }

        event Action<ScannedTag> TagScanned;
    
        bool GetANT(byte[] buf);

        bool SetANT(byte saveflag, byte[] buf);

        bool GetGen2(ref byte Target, 
                    ref byte Action, 
                    ref byte T, 
                    ref byte Q, 
                    ref byte StartQ, 
                    ref byte MinQ, 
                    ref byte MaxQ, 
                    ref byte D, 
                    ref byte Coding, 
                    ref byte P, 
                    ref byte Sel, 
                    ref byte Session, 
                    ref byte G, 
                    ref byte LF);

        bool SetGen2(byte Target, 
                    byte Action, 
                    byte T, 
                    byte Q, 
                    byte StartQ, 
                    byte MinQ, 
                    byte MaxQ, 
                    byte D, 
                    byte C, 
                    byte P, 
                    byte Sel, 
                    byte Session, 
                    byte G, 
                    byte LF);

        bool GetPower(ref byte uPower);

        bool SetPower(int antennaId, byte uPower);

        int GetUHFGetDeviceID();

        bool Inventory();

        bool StopGet();

        bool SetEPCTIDMode(byte saveflag, byte mode);

        /// <summary>
        /// Returns the data read as text rather than a success flag. The reader treats null or
        /// empty text as nothing read.
        /// </summary>
        string ReadData(byte[] uAccessPwd, byte FilterBank, int FilterStartaddr, int FilterLen, byte[] FilterData, byte uBank, int uPtr, int uCnt);
        bool WriteData(byte[] uAccessPwd, byte FilterBank, int FilterStartaddr, int FilterLen, byte[] FilterData, byte uBank, int uPtr, byte uCnt, byte[] uDatabuf);
      
        bool SetBuzzer(byte mode);
        bool GetReceived();
    }
}
