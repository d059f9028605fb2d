using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using MelleVia.JalsaRia.Common;
using Alnotor.Core.Helpers;
using MelleVia.JalsaRia.Helpers;
using MelleVia.JalsaRia.Devices;

namespace MelleVia.JalsaRia
{
    public class RRU9816Wrapper : IReaderWrapper, IDisposable
    {
        #region static

        #region Const
        public const string ModelStatic = "RRU9816";
        private const byte QValue = 0x4; //Параметр Qvalue. Диапазон: 0-15. Задает время инвентори. Определяет скорость чтения тегов. Чем ниже значение - тем выше скорость, но ниже надежность. По умолчанию обычно 4
        private const string DLL_NAME = "RRU9816.dll";
        #endregion Const

        #region DLL v.8
        /// <summary>
        /// Открытие порта RR Tcpip
        /// </summary>
        /// <param name="Port">TCPIP port</param>
        /// <param name="IPaddr">Ip address</param>
        /// <param name="ComAddr">Device address, здесь не играет роли</param>
        /// <param name="PortHandle">Port handle</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int OpenNetPort(Int32 Port, string IPaddr, ref Byte ComAddr, ref Int32 PortHandle);

        /// <summary>
        /// 关闭端口
        /// </summary>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int CloseNetPort(Int32 PortHandle);

        /// <summary>
        /// Открътие ком-порта, если успешно - задает скорость порта на 57600
        /// </summary>
        /// <param name="Port">ComX</param>
        /// <param name="ComAddr">Device address, здесь не играет роли</param>
        /// <param name="Baud">Пропускная способность. set at 57600</param>
        /// <param name="PortHandle">Port handle</param>
        /// <returns>Return code</returns>
        
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int OpenComPort(Int32 Port, ref Byte ComAddr, Byte Baud, ref Int32 PortHandle);

        /// <summary>
        /// Can be used to close the serial port when about to exit to render the port
        /// </summary>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int CloseComPort();

        /// <summary>
        /// Автоматическое определение ком-порта и установка соединения
        /// </summary>
        /// <param name="Port">Port - Return serial port number</param>
        /// <param name="ComAddr">Device address</param>
        /// <param name="Baud">Bandwidth</param>
        /// <param name="PortHandle">Port number</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int AutoOpenComPort(ref int Port, ref Byte ComAddr, Byte Baud, ref int PortHandle);

        /// <summary>
        /// Close the designated serial port
        /// </summary>
        /// <param name="Port">Port number</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int CloseSpecComPort(Int32 Port);

        /// <summary>
        /// Открытие USB порта
        /// </summary>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int OpenUSBPort(ref Byte ComAddr, ref Int32 PortHandle);

        /// <summary>
        /// Закрытие USB порта
        /// </summary>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int CloseUSBPort(Int32 PortHandle);

        /// <summary>
        /// Get Reader's configuration info
        /// </summary>
        /// <param name="ComAdr">The reader address OR″0xff ]</param>
        /// <param name="VersionInfo">Firmware version</param>
        /// <param name="ReaderType">Device type</param>
        /// <param name="TrType">Не используется</param>
        /// <param name="dmaxfre">Максимальная рабочая частота</param>
        /// <param name="dminfre">Минимальная рабочая частота</param>
        /// <param name="powerdBm">RF power</param>
        /// <param name="ScanTime">Inventory scan time</param>
        /// <param name="Ant">Antenna configuration</param>
        /// <param name="BeepEn">Beep on-off</param>
        /// <param name="OutputRep">Whether or not automatically output the reporting data (such as due to the reader itself detects an inventory data, use Rs232 transfer to a computer)×</param>
        /// <param name="CheckAnt">Check antenna connect</param>
        /// <param name="FrmHandle">Порт</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetReaderInformation(
            ref byte ComAdr,
            byte[] VersionInfo,
            ref byte ReaderType,
            ref byte TrType,
            ref byte dmaxfre,
            ref byte dminfre,
            ref byte powerdBm,
            ref byte ScanTime,
            ref byte Ant,
            ref byte BeepEn,
            ref byte OutputRep,
            ref byte CheckAnt,
            Int32 FrmHandle);
                    

        
        /// <summary>
        /// Установка нового частотного диапазона
        /// </summary>
        /// <param name="ComAdr">Device Address</param>
        /// <param name="dmaxfre">Max frequency</param>
        /// <param name="dminfre">Min frequency</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetRegion(ref Byte ComAdr, Byte dmaxfre, Byte dminfre, Int32 frmComPortindex);
        
        /// <summary>
        /// Установка адреса ридера
        /// </summary>
        /// <param name="ComAdr">The address of the reader</param>
        /// <param name="ComAdrData">The new address of the reader</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetAddress(ref byte ComAdr, byte ComAdrData, Int32 frmComPortindex);

        /// <summary>
        /// Установка времени сканирования антенны при инвентаризации
        /// </summary>
        /// <param name="ComAdr">Device Address</param>
        /// <param name="ScanTime">Antenna scanning time 0x01 ~ 0xFF Unit 10ms, the recommended value ≥ 1s (0x64)</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetInventoryScanTime(ref byte ComAdr, byte ScanTime, Int32 frmComPortindex);

        /// <summary>
        /// Установка скорости порта. По умолчанию 57600Kbps 
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="baud">Порт</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetBaudRate(ref byte ComAdr, byte baud, Int32 frmComPortindex);

        /// <summary>
        /// Установка мощности RFID поля. Около 26dBm с базовыми антеннами
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="powerDbm">RF power</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetRfPower(ref byte ComAdr, byte powerDbm, Int32 frmComPortindex);
        
        /// <summary>
        /// Befine the buzzer and LED action rate
        /// </summary>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int BuzzerAndLEDControl(
            ref Byte ComAdr,
            Byte AvtiveTime,
            Byte SilentTime,
            Byte Times,
            Int32 frmComPortindex);
        
        /// <summary>
        /// Установка режима ридера, активный или пассивный
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="Read_mode">Mode</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetWorkMode(ref byte ComAdr, byte Read_mode, Int32 frmComPortindex);

        /// <summary>
        /// Выбор используемых антенн
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="Ant">Antenna configuration 0b(0b7 0b6 0b5 0b4)(0b3 0b2 0b1 0b0) Bit0~3: bettels of Antenna 1~4 }0 - antenna inventory scan; 1- none inventory scan】</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetAntennaMultiplexing(ref byte ComAdr, byte Ant, Int32 frmComPortindex);

        /// <summary>
        /// Установка булзера
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="BeepEn">Включение и выключение </param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetBeepNotification(ref byte ComAdr, byte BeepEn, Int32 frmComPortindex);

        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetReal_timeClock(ref byte ComAdr, byte[] paramer, Int32 frmComPortindex);

        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetTime(ref byte ComAdr, byte[] paramer, Int32 frmComPortindex);

        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetRelay(ref byte ComAdr, byte RelayTime, Int32 frmComPortindex);

        #region GPIO [ADV]
        /// <summary>
        /// Установка состояния GPIO
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="OutputPin">Gpio status</param>
        /// <param name="frmComPortindex">Com port index</param>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetGPIO(ref byte ComAdr, byte OutputPin, Int32 frmComPortindex);//ADV
        //0 output 0
        //1 output 1

        /// <summary>
        /// Выдает статус GPIO ноги
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="OutputPin">Output pin status</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetGPIOStatus(ref byte ComAdr, ref byte OutputPin, Int32 frmComPortindex);

        #endregion

        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetNotificationPulseOutput(ref byte ComAdr, byte OutputRep, Int32 frmComPortindex);
        
        /// <summary>
        /// Выдает конфигурацию системы
        /// </summary>
        /// <param name="ComAdr">The reader address OR″0xff</param>
        /// <param name="Read_mode">Inventory mode 0 – Inventory mode 1 - Retriggering mode. Setting the 2 modes' accuracy and response parameters</param>
        /// <param name="Accuracy">Inventory distence setting</param>
        /// <param name="RepCondition">Response Condition reporting, not useful when used RS232, ignore it.</param>
        /// <param name="RepPauseTime">Response Condition reporting,not useful when used RS232, ignore it.</param>
        /// <param name="ReadPauseTim">Inventory cycle interval, not useful when used RS232, ignore it.</param>
        /// <param name="TagProtocol">Tag protocol 0x00 Other : Reserved Tag protocol list】Protocol list description</param>
        /// <param name="MaskMem">Mask size. 0-EPC,1-TID,2-UserBank</param>
        /// <param name="MaskAdr">Mask start address 2 bytes. Each byte is a word</param>
        /// <param name="MaskLen">Mask length</param>
        /// <param name="MaskData">Mask data. Length determined by MaskLen</param>
        /// <param name="TriggerTime">Retriggering mode’s deload time</param>
        /// <param name="AdrTID">Tid report start address</param>
        /// <param name="LenTID">Tid lenght for report. Word count</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetSystemParameter(
            ref byte ComAdr,
            ref byte Read_mode,
            ref byte Accuracy,
            ref byte RepCondition,
            ref byte RepPauseTime,
            ref byte ReadPauseTim,
            ref byte TagProtocol,
            ref byte MaskMem,
            byte[] MaskAdr,
            ref byte MaskLen,
            byte[] MaskData,
            ref byte TriggerTime,
            ref byte AdrTID,
            ref byte LenTID,
            Int32 frmComPortindex);

        /// <summary>
        /// Установка чувствительности
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="Accuracy">Work mode parameter, effects only the light and magnetic circuit. [Bit0...6] used to select working mode  - 0x00: Read mode, 0x01: Light and magnetic circuit mode ,communication is the same with 0x00 。[bit7] parameter power reduction switch 1: sense distance is lowered to less than 70% of the normal mode,help reducing power for battery mode reader. 0: works in normal mode.</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetEASSensitivity(ref byte ComAdr, byte Accuracy, Int32 frmComPortindex);

        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetTriggerTime(ref byte ComAdr, byte TriggerTime, Int32 frmComPortindex);        

        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetTIDParameter(ref byte ComAdr, byte AdrTID, byte LenTID, Int32 frmComPortindex);
        
        /// <summary>
        /// Установка маски для inventory
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="MaskMem">Mask size. 0-EPC,1-TID,2-UserBank</param>
        /// <param name="MaskAdr">Mask start address 2 bytes. Each byte is a word</param>
        /// <param name="MaskLen">Mask length</param>
        /// <param name="MaskData">Mask data. Length determined by MaskLen</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetMask(ref byte ComAdr, byte MaskMem, byte[] MaskAdr, byte MaskLen, byte[] MaskData, Int32 frmComPortindex);

        /// <summary>
        /// Установка параметров для отклика в ретроигровом режиме
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="RepCondition">Response condition 0x00 BIT0-BIT4 is valid only for UHF Report every loop0x01 Report only when changes occur</param>
        /// <param name="RepPauseTime">Response delay</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetResponsePamametersofAuto_runningMode(ref byte ComAdr, byte RepCondition, byte RepPauseTime, Int32 frmComPortindex);

        /// <summary>
        /// Установка промежутка сканирования
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="ReadPauseTim">Inventory cycle interval. First byte, unit is10ms. (00 recommended value) Second byte, expanded unit(default value set to 0)</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetInventoryInterval(ref byte ComAdr, byte ReadPauseTim, Int32 frmComPortindex);

        /// <summary>
        /// Выбор протокола тегов
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="Protocol">Tag protocol 0x00 Other : Reserved Tag protocol list 0x00(ClassⅡ UHF Protocol)</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SelectTagType(ref byte ComAdr, byte Protocol, Int32 frmComPortindex);
        
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetCommType(ref byte ComAdr, byte CommType, Int32 frmComPortindex);

        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetTagBufferInfo(
            ref Byte ComAdr,
            Byte[] Data,
            ref Int32 dataLength,
            Int32 frmComPortindex);

        /// <summary> Использовать с осторожностью! 
        /// </summary>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int ClearTagBuffer(ref Byte ComAdr, Int32 frmComPortindex);

        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int ReadActiveModeData(
            byte[] ScanModeData,
            ref int ValidDatalength,
            Int32 frmComPortindex);

        /// <summary>
        /// Запрос inventory с заданными параметрами
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="QValue">Param Qvalue (0-15). Sets inventory time.</param>
        /// <param name="Session">Not really needed</param>
        /// <param name="MaskMem">Mask size. 0-EPC,1-TID,2-UserBank</param>
        /// <param name="MaskAdr">Mask start address 2 bytes. Each byte is a word</param>
        /// <param name="MaskLen">Mask length</param>
        /// <param name="MaskData">Mask data. Length determined by MaskLen</param>
        /// <param name="MaskFlag">Mask operation flag 0：begging of inventory 1：
        /// 2：alternatively inventory data store in different buffer 
        /// </param>
        /// <param name="AdrTID">Not used</param>
        /// <param name="LenTID">Not used</param>
        /// <param name="TIDFlag">Not used</param>
        /// <param name="Target">Inventory mode: A,B or AB</param>
        /// <param name="InAnt">Antenna to report during inventory</param>
        /// <param name="Scantime">Inventory time</param>
        /// <param name="FastFlag">Quicly or not. 0 – No 1 - Yes The multiple electronic tags must be set 1</param>
        /// <param name="pEPCList">List of found tags. 2 bytes per tag</param>
        /// <param name="Ant">Antenna тег найден на</param>
        /// <param name="Totallen">Length of pEPCList</param>
        /// <param name="CardNum">Found tags count</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>0 if Okay. 249 - No tags found</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int Inventory_G2(
            ref byte ComAdr,
            byte QValue,
            byte Session,
            byte MaskMem,
            byte[] MaskAdr,
            byte MaskLen,
            byte[] MaskData,
            byte MaskFlag,
            byte AdrTID,
            byte LenTID,
            byte TIDFlag,
            byte Target,
            byte InAnt,
            byte Scantime,
            byte FastFlag,
            byte[] pEPCList,
            ref byte Ant,
            ref int Totallen,
            ref int CardNum,
            Int32 frmComPortindex);

        /// <summary>
        /// Быстрый inventory без возможности читать или записывать тег
        /// EPC length and EPC are reported in the format:
        /// One byte EPC length, Data produced, each byte to flip  
        /// EPC length is the number of words（2Bytes）the EPC contains, (epc_len=epc_lenth/2)
        /// The sample:if read 12bytes of EPC , EPC：FD09 00A5 0000 0000 1C4D 1E00  this parameters reported：091E4D1C0000000000A5 00FD, epc_len=09
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="QValue">Param Qvalue (0-15). Sets inventory time.</param>
        /// <param name="Session">Not really needed</param>
        /// <param name="Target">Inventory mode: A,B or AB</param>
        /// <param name="ScanTime">Inventory time</param>
        /// <param name="Ant">Antenna to report during inventory</param>
        /// <param name="pEPCList">Array with found tags. Each tag is preceded by the lenth byte</param>
        /// <param name="Totallen">pEPCList length</param>
        /// <param name="CardNum">Found tags count</param>
        /// <param name="frmComPortindex">Com port index</param>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int Fast_EPC_Inventory_G2(
            ref byte ComAdr,
            byte QValue,
            byte Session,
            byte Target,
            byte ScanTime,
            ref byte Ant,
            byte[] pEPCList,
            ref int Totallen,
            ref int CardNum,
            Int32 frmComPortindex);

        /// <summary>
        /// Read block of data from a tag
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="EPC">EPC tag we are here to read</param>
        /// <param name="ENum">EPC lenght. Word count</param>
        /// <param name="Mem">Bank to read: Reserved, EPC, TID, USER</param>
        /// <param name="WordPtr">Start word</param>
        /// <param name="Num">how many words to read</param>
        /// <param name="Password">Libraries Password. Eight words</param>
        /// <param name="MaskMem">Mask size. 0-EPC,1-TID,2-UserBank</param>
        /// <param name="MaskAdr">Mask start address 2 bytes. Each byte is a word</param>
        /// <param name="MaskLen">Mask length</param>
        /// <param name="MaskData">Mask data. Length determined by MaskLen</param>
        /// <param name="Data">Data read . Length determined by Num</param>
        /// <param name="errorcode">Ошибка тега</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>You probably don't want to use this for anything but 0 - i.e. Okay</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int ReadData_G2(
            ref byte ComAdr,
            byte[] EPC, byte ENum,
            byte Mem, byte WordPtr,
            byte Num, byte[] Password,
            byte MaskMem,
            byte[] MaskAdr,
            byte MaskLen,
            byte[] MaskData,
            Byte[] Data,
            ref int errorcode,
            Int32 frmComPortindex);

        /// <summary>
        /// Write data to a tag
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="EPC">EPC tag to write to</param>
        /// <param name="WNum">WData length</param>
        /// <param name="ENum">EPC length</param>
        /// <param name="Mem">Bank to write. (e.g.RESERVED,EPC)</param>
        /// <param name="WordPtr">Start word to write to</param>
        /// <param name="Wdt">The data to be written</param>
        /// <param name="Password">Password</param>
        /// <param name="MaskMem">Mask size. 0-EPC,1-TID,2-UserBank</param>
        /// <param name="MaskAdr">Mask start address 2 bytes. Each byte is a word</param>
        /// <param name="MaskLen">Mask length</param>
        /// <param name="MaskData">Mask data. Length determined by MaskLen</param>
        /// <param name="errorcode">Code of error if there were any</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int WriteData_G2(
            ref byte ComAdr,
            byte[] EPC, byte WNum,
            byte ENum, byte Mem,
            byte WordPtr,
            byte[] Wdt,
            byte[] Password,
            byte MaskMem,
            byte[] MaskAdr,
            byte MaskLen,
            byte[] MaskData,
            ref int errorcode,
            Int32 frmComPortindex);

        /// <summary>
        /// Конфигурация кода EPC
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="Password">Секретный ключ access</param>
        /// <param name="WriteEPC">EPC для записи в тег</param>
        /// <param name="ENum">Длина WriteEPC</param>
        /// <param name="errorcode">Код ошибки если таковая была</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int WriteEPC_G2(
            ref byte ComAdr,
            byte[] Password,
            byte[] WriteEPC,
            byte ENum,
            ref int errorcode, 
            Int32 frmComPortindex);

        /// <summary>
        /// Set one going to kill in an electronic label
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="EPC">Tag to kill EPC</param>
        /// <param name="ENum">EPC length</param>
        /// <param name="Password">Kill password</param>
        /// <param name="MaskMem">Mask size. 0-EPC,1-TID,2-UserBank</param>
        /// <param name="MaskAdr">Mask start address 2 bytes. Each byte is a word</param>
        /// <param name="MaskLen">Mask length</param>
        /// <param name="MaskData">Mask data. Length determined by MaskLen</param>
        /// <param name="errorcode">Code of error if there were any</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int KillTag_G2(
            ref byte ComAdr,
            byte[] EPC,
            byte ENum,
            byte[] Password,
            byte MaskMem,
            byte[] MaskAdr,
            byte MaskLen,
            byte[] MaskData,
            ref int errorcode,
            Int32 frmComPortindex);

        /// <summary>
        /// Блокировка метки
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="EPC">Tag to lock EPC</param>
        /// <param name="ENum">EPC length</param>
        /// <param name="select">Target set of actions [0,1,2,3] 0: Kill password, 1: access password, 2: Tag memory EPC, 3: Tag memory TID, 4: Tag memory User</param>
        /// <param name="setprotect">set operate 0-Allow 1-Forbid 2-to be permanent Allow 3-to be permanent Forbid</param>
        /// <param name="Password">Libraries Password. Eight words</param>
        /// <param name="MaskMem">Mask size. 0-EPC,1-TID,2-UserBank</param>
        /// <param name="MaskAdr">Mask start address 2 bytes. Each byte is a word</param>
        /// <param name="MaskLen">Mask length</param>
        /// <param name="MaskData">Mask data. Length determined by MaskLen</param>
        /// <param name="errorcode">Code of error if there were any</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int Lock_G2(
            ref byte ComAdr,
            byte[] EPC,
            byte ENum,
            byte select,
            byte setprotect,
            byte[] Password,
            byte MaskMem,
            byte[] MaskAdr,
            byte MaskLen,
            byte[] MaskData,
            ref int errorcode,
            Int32 frmComPortindex);

        /// <summary>
        /// Стирает данные
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="EPC">Tag to erase data from EPC</param>
        /// <param name="ENum">EPC length</param>
        /// <param name="Mem">Memory bank (Reserved,EPC,TID,UserData)</param>
        /// <param name="WordPtr">Address in the memory bank to start erasing from</param>
        /// <param name="Num">How many words to erase</param>
        /// <param name="Password">Libraries password. Four words</param>
        /// <param name="MaskMem">Mask size. 0-EPC,1-TID,2-UserBank</param>
        /// <param name="MaskAdr">Mask start address 2 bytes. Each byte is a word</param>
        /// <param name="MaskLen">Mask length</param>
        /// <param name="MaskData">Mask data. Length determined by MaskLen</param>
        /// <param name="errorcode">Error code of any errors happened</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int BlockErase_G2(
            ref byte ComAdr,
            byte[] EPC,
            byte ENum,
            byte Mem,
            byte WordPtr,
            byte Num,
            byte[] Password,
            byte MaskMem,
            byte[] MaskAdr,
            byte MaskLen,
            byte[] MaskData,
            ref int errorcode,
            Int32 frmComPortindex);

        #region privacy
        /// <summary>
        /// 在未注射的情况下设置隐私
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="Password">Password</param>
        /// <param name="errorcode">Error code of any error happened</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetPrivacyWithoutEPC_G2(ref byte ComAdr, byte[] Password, ref int errorcode, Int32 frmComPortindex);

        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetPrivacyByEPC_G2(ref byte ComAdr,
                               byte[] EPC,
                               byte ENum,
                               byte[] Password,
                               byte MaskMem,
                               byte[] MaskAdr,
                               byte MaskLen,
                               byte[] MaskData,
                               ref int errorcode,
                               Int32 frmComPortindex);

        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int ResetPrivacy_G2(ref byte ComAdr, byte[] Password, ref int errorcode ,Int32 frmComPortindex);

        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int CheckPrivacy_G2(ref byte ComAdr, ref byte readpro, ref int errorcode, Int32 frmComPortindex);
        #endregion

        #region EAS Alarm
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int EASConfigure_G2(
            ref byte ComAdr, byte[] EPC, byte ENum, byte[] Password, 
            byte EAS,
            byte MaskMem, byte[] MaskAdr, byte MaskLen, byte[] MaskData, ref int errorcode, Int32 frmComPortindex);

        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int EASAlarm_G2(ref byte ComAdr, ref int errorcode, Int32 frmComPortindex);
        #endregion

        /// <summary>
        /// Блокировка блока
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="EPC">Tag to lock EPC</param>
        /// <param name="ENum">EPC length</param>
        /// <param name="Password">Libraries Password. Eight words</param>
        /// <param name="WrdPointer">Block pointer</param>
        /// <param name="MaskMem">Mask size. 0-EPC,1-TID,2-UserBank</param>
        /// <param name="MaskAdr">Mask start address 2 bytes. Each byte is a word</param>
        /// <param name="MaskLen">Mask length</param>
        /// <param name="MaskData">Mask data. Length determined by MaskLen</param>
        /// <param name="errorcode">Code of error if there were any</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int BlockLock_G2(
           ref byte ComAdr,
           byte[] EPC,
           byte ENum,
           byte[] Password,
           byte WrdPointer,
           byte MaskMem,
           byte[] MaskAdr,
           byte MaskLen,
           byte[] MaskData,
           ref int errorcode,
           Int32 frmComPortindex);

        /// <summary>
        /// Запись блока
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="EPC">Tag to write to EPC</param>
        /// <param name="WNum">Wdt length</param>
        /// <param name="ENum">EPC length</param>
        /// <param name="Mem">Memory bank (Reserved,EPC,TID,UserData)</param>
        /// <param name="WordPtr">Start address</param>
        /// <param name="Wdt">Information to write</param>
        /// <param name="Password">Libraries Password. Eight words</param>
        /// <param name="MaskMem">Mask size. 0-EPC,1-TID,2-UserBank</param>
        /// <param name="MaskAdr">Mask start address 2 bytes. Each byte is a word</param>
        /// <param name="MaskLen">Mask length</param>
        /// <param name="MaskData">Mask data. Length determined by MaskLen</param>
        /// <param name="errorcode">Error code</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int BlockWrite_G2(
            ref byte ComAdr,
            byte[] EPC,
            byte WNum,
            byte ENum,
            byte Mem,
            byte WordPtr,
            byte[] Wdt,
            byte[] Password,
            byte MaskMem,
            byte[] MaskAdr,
            byte MaskLen,
            byte[] MaskData,
            ref int errorcode,
            Int32 frmComPortindex);

        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int ChangeATMode(ref Byte ConAddr, Byte ATMode, Int32 PortHandle);

        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int TransparentCMD(
            ref Byte ConAddr,
            Byte timeout,
            Byte cmdlen,
            Byte[] cmddata,
            ref Byte recvLen,
            Byte[] recvdata,
            Int32 PortHandle);

        /// <summary>
        /// Получить серийный номер считывателя
        /// </summary>
        /// <param name="ConAddr">Device address</param>
        /// <param name="SeriaNo">Serial number</param>
        /// <param name="PortHandle">Port number</param>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetSeriaNo(ref Byte ConAddr, Byte[] SeriaNo, Int32 PortHandle);

        /// <summary>
        /// Установить проверку подключения антенны
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="CheckAnt">Check antenna connect (0: no, 1: yes)</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetCheckAnt(ref byte ComAdr, byte CheckAnt, Int32 frmComPortindex);

        #region 6B

        /// <summary>
        /// Inventory single 6B
        /// </summary>
        /// <param name="ConAddr">Device address</param>
        /// <param name="ant">Antenna (0x80, 0x81, 0x82, 0x83)</param>
        /// <param name="ID_6B">UID</param>
        /// <param name="PortHandle">Port number</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int InventorySingle_6B(ref Byte ConAddr, ref Byte ant, Byte[] ID_6B, Int32 PortHandle);

        /// <summary>
        /// Inventory multiple 6B
        /// </summary>
        /// <param name="ConAddr">Device address</param>
        /// <param name="Condition">遇到指定条件结束（选择时间戳）0x01 遇到比指定用户地址和指定内容的小的ID结束 0x00 遇到比指定用户地址和指定内容的大的ID结 束</param>
        /// <param name="StartAddress">Target mark address</param>
        /// <param name="mask">Target marker comparison length=Mask*8</param>
        /// <param name="ConditionContent">Compare content</param>
        /// <param name="ant">Antenna (0x80, 0x81, 0x82, 0x83)</param>
        /// <param name="ID_6B">Tags' UIDs</param>
        /// <param name="Cardnum">Tags found count</param>
        /// <param name="PortHandle">Port number</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int InventoryMultiple_6B(ref Byte ConAddr,
                              Byte Condition,
                              Byte StartAddress,
                              Byte mask,
                              Byte[] ConditionContent,
                              ref Byte ant,
                              Byte[] ID_6B,
                              ref int Cardnum, Int32 PortHandle);

        /// <summary>
        /// Read data 6B
        /// </summary>
        /// <param name="ConAddr">Device address</param>
        /// <param name="ID_6B">Tag UID</param>
        /// <param name="StartAddress">Start address</param>
        /// <param name="Num">Bytes count to read</param>
        /// <param name="Data">Data read</param>
        /// <param name="errorcode">Error code</param>
        /// <param name="PortHandle">Port number</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int ReadData_6B(ref Byte ConAddr, Byte[] ID_6B, Byte StartAddress, Byte Num, Byte[] Data, ref int errorcode, Int32 PortHandle);

        /// <summary>
        /// Write data 6B
        /// </summary>
        /// <param name="ConAddr">Device address</param>
        /// <param name="ID_6B">Tag UID</param>
        /// <param name="StartAddress">Start address</param>
        /// <param name="Writedata">Data to write</param>
        /// <param name="Writedatalen">Byte count to write</param>
        /// <param name="writtenbyte">Count of data bytes written</param>
        /// <param name="errorcode">Error code</param>
        /// <param name="PortHandle">Port number</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int WriteData_6B(ref Byte ConAddr, 
                    Byte[] ID_6B, 
                    Byte StartAddress,
                    Byte[] Writedata,
                    Byte Writedatalen,
                    ref int writtenbyte,
                    ref int errorcode,
                    Int32 PortHandle);

        /// <summary>
        /// Lock 6B
        /// </summary>
        /// <param name="ConAddr">Device address</param>
        /// <param name="ID_6B">Tag UID</param>
        /// <param name="Address">Block address</param>
        /// <param name="errorcode">Error code</param>
        /// <param name="PortHandle">Port number</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int Lock_6B(ref Byte ConAddr, Byte[] ID_6B, Byte Address, ref int errorcode, Int32 PortHandle);

        /// <summary>
        /// Check if locked 6B
        /// </summary>
        /// <param name="ConAddr">Device address</param>
        /// <param name="ID_6B">Tag UID</param>
        /// <param name="Address">Block address</param>
        /// <param name="ReLockState">Lock status </param>
        /// <param name="errorcode">Error code</param>
        /// <param name="PortHandle">Port number</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int CheckLock_6B(ref Byte ConAddr, Byte[] ID_6B, Byte Address, ref Byte ReLockState, ref int errorcode, Int32 PortHandle);

        #endregion //6B

        /// <summary>
        /// Установить параметр Q и Session
        /// </summary>
        /// <param name="ConAddr">Device address</param>
        /// <param name="Qvalue">Значение Q</param>
        /// <param name="Session">Value of Session</param>
        /// <param name="PortHandle">Port number</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetQS(ref Byte ConAddr, Byte Qvalue, Byte Session, Int32 PortHandle);

        /// <summary>
        /// 读取QS参数
        /// </summary>
        /// <param name="ConAddr">Device address</param>
        /// <param name="Qvalue">Значение Q</param>
        /// <param name="Session">Value of Session</param>
        /// <param name="PortHandle">Port number</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetQS(ref Byte ConAddr, ref Byte Qvalue, ref Byte Session, Int32 PortHandle);

        /// <summary>
        /// 自动仅更升级程序
        /// </summary>
        /// <param name="ConAddr">Device address</param>
        /// <param name="PortHandle">Port number</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetFlashRom(ref Byte ConAddr, Int32 PortHandle);

        /// <summary>
        /// 读模块信息
        /// </summary>
        /// <param name="ConAddr">Device address</param>
        /// <param name="Version">版本信息</param>
        /// <param name="PortHandle">Port number</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetModuleVersion(ref Byte ConAddr, Byte[] Version, Int32 PortHandle);

        /// <summary>
        /// Read data from a tag with increased word pointer size
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="EPC">EPC tag we are here to read</param>
        /// <param name="ENum">EPC lenght. Word count</param>
        /// <param name="Mem">Bank to read: Reserved, EPC, TID, USER</param>
        /// <param name="WordPtr">Start word memory address high byte</param>
        /// <param name="Num">how many words to read</param>
        /// <param name="Password">Libraries Password. Eight words</param>
        /// <param name="MaskMem">Mask size. 0-EPC,1-TID,2-UserBank</param>
        /// <param name="MaskAdr">Mask start address 2 bytes. Each byte is a word</param>
        /// <param name="MaskLen">Mask length</param>
        /// <param name="MaskData">Mask data. Length determined by MaskLen</param>
        /// <param name="Data">Data read . Length determined by Num</param>
        /// <param name="errorcode">Ошибка тега</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int ExtReadData_G2(ref byte ComAdr, byte[] EPC, byte ENum, byte Mem, byte[] WordPtr, byte Num, 
                   byte[] Password, byte MaskMem, byte[] MaskAdr, byte MaskLen, byte[] MaskData, byte[] Data, ref int errorcode, Int32 frmComPortindex);

        /// <summary>
        /// Write data to a tag
        /// </summary>
        /// <param name="ComAdr">Device address</param>
        /// <param name="EPC">EPC tag to write to</param>
        /// <param name="WNum">WData length</param>
        /// <param name="ENum">EPC length</param>
        /// <param name="Mem">Bank to write. (e.g.RESERVED,EPC)</param>
        /// <param name="WordPtr">Start word address highest byte</param>
        /// <param name="Wdt">The data to be written</param>
        /// <param name="Password">Password</param>
        /// <param name="MaskMem">Mask size. ‘0-EPC,1-TID,2-UserBank</param>
        /// <param name="MaskAdr">Mask start address 2 bytes. Each byte is a word</param>
        /// <param name="MaskLen">Mask length</param>
        /// <param name="MaskData">Mask data. Length determined by MaskLen</param>
        /// <param name="errorcode">Code of error if there were any</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int ExtWriteData_G2(ref byte ComAdr, byte[] EPC, Byte WNum, byte ENum, byte Mem, byte[] WordPtr, 
                   byte[] Wdt, byte[] Password, byte MaskMem, byte[] MaskAdr, byte MaskLen, byte[] MaskData, ref int errorcode, Int32 frmComPortindex);

        /// <summary>
        /// 缓冲式询查
        /// </summary>
        /// <param name="ComAdr">设备地址</param>
        /// <param name="QValue">Параметр QValue. Диапазон: 0-15. Задает время инвентори. Определяет скорость чтения тегов. Чем ниже значение - тем выше скорость, но ниже надежность. По умолчанию обычно 4</param>
        /// <param name="Session">会话选项</param>
        /// <param name="MaskMem">掩码区存储区。 0-EPC,1-TID,2-User区</param>
        /// <param name="MaskAdr">掩模起始地址，两个字节。 每个字节是一个字。</param>
        /// <param name="MaskLen">掩盖长度</param>
        /// <param name="MaskData">掩盖数据。 由MaskLen确定的长度</param>
        /// <param name="MaskFlag">遮蔽操作标志 0：询查的开始 1： 中间 2：交替询查数据存储在不同的缓冲区中</param>
        /// <param name="AdrTID">TID报告起始地址</param>
        /// <param name="LenTID">询查时识别标签发送的TID长度（Байтов TID）</param>
        /// <param name="TIDFlag">识别标签发送的TID识别旗标志 0x00 尽可能多的操作（没有TID读）；0x01强迫读TID，如果没有TID，返回错误代码</param>
        /// <param name="Target">询查的标签的标志 0：选择A 1：选择B 2:选择AB</param>
        /// <param name="InAnt">Инвентарёмые Антенны。0bit0~3： Антенна от1-4。 0 - да; 1- Нет】</param>
        /// <param name="Scantime">询查时间。单位10ms</param>
        /// <param name="FastFlag">询查标签询查速度的标志 0x00：正常询查 0x01：更快询查 多个电子标签必须设置为1</param>
        /// <param name="BufferCount">询查搜索到的不重复的标签数量</param>
        /// <param name="TagNum">询查步骤中发送的时间段和标签数量。 只作为参考</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return Code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int InventoryBuffer_G2(ref byte ComAdr, byte QValue, byte Session, byte MaskMem, byte[] MaskAdr, byte MaskLen, 
                                 byte[] MaskData, byte MaskFlag, byte AdrTID, byte LenTID, byte TIDFlag, byte Target, 
                                 byte InAnt, byte Scantime, byte FastFlag, ref int BufferCount, ref int TagNum, Int32 frmComPortindex);

        /// <summary>
        /// 发送报告数据长度buf字节
        /// </summary>
        /// <param name="ComAdr">设备地址</param>
        /// <param name="SaveLen">N字节按deviceto返回</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetSaveLen(ref byte ComAdr, byte SaveLen, Int32 frmComPortindex);

        /// <summary>
        /// 获得报告数据长度buf字节
        /// </summary>
        /// <param name="ComAdr">设备地址</param>
        /// <param name="SaveLen">N字节按deviceto返回</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetSaveLen(ref byte ComAdr, ref byte SaveLen, Int32 frmComPortindex);

        /// <summary>
        /// 读取缓冲式询查结果 
        /// </summary>
        /// <param name="ComAdr">设备地址</param>
        /// <param name="Totallen">询查数据的长度 每个EPC为（epc长度+2）字节</param>
        /// <param name="CardNum">标签数量 返回的重复标签的数量</param>
        /// <param name="pEPCList">询查数据 数据的前两个字节读出的EPC迹象的长度; 下面的数据 是真正的EPC</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int ReadBuffer_G2(ref byte ComAdr, ref int Totallen, ref int CardNum, byte[] pEPCList, Int32 frmComPortindex);

        /// <summary>
        /// 清除缓冲区检查指定地址的缓冲区的内容 
        /// </summary>
        /// <param name="ComAdr">设备地址</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int ClearBuffer_G2(ref byte ComAdr, Int32 frmComPortindex);

        /// <summary>
        /// 读取缓冲区使用计数
        /// </summary>
        /// <param name="ComAdr">设备地址</param>
        /// <param name="Count">钦定地点缓冲计数</param>
        /// <param name="frmComPortindex">Com port index</param>
        /// <returns>Return code</returns>
        [DllImport(DLL_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetBufferCnt_G2(ref byte ComAdr, ref int Count, Int32 frmComPortindex);
        #endregion DLL

        #endregion static

        #region instance

        private int comPortNumber = -1;
        private int readerHandle = -1;
        private byte readerAddress;

        public RRU9816Wrapper()
        {
            // Baud code 5 is passed as the driver's setting for 57600.
            byte baud = 5;//57600Kbps
            // Auto-detect fills comPortNumber, readerAddress and readerHandle through ref, and
            // every later call depends on these.
            var result = ExecuteHelper.Execute(this, ThrowingExeptionOnError, () => AutoOpenComPort(ref comPortNumber, ref readerAddress, baud, ref readerHandle));
            ExecuteHelper.TestInitError(result);
            Test(result);
        }


        public RRU9816Wrapper(int comPortNumber)
        {  
            this.comPortNumber = comPortNumber;
            byte baud = 5;//57600Kbps
            var result = ExecuteHelper.Execute(this, ThrowingExeptionOnError, () => OpenComPort(comPortNumber, ref readerAddress, baud, ref readerHandle));
            ExecuteHelper.TestInitError(result);
            Test(result);      
        }

        private void Test(Result result)
        {
            // Any failure during the check closes the port before rethrowing, so a failed
            // constructor leaves no open handle. Dispose may run twice when the type check fails.
            try
            {
                ExecuteHelper.TestInitError(result);
                // Reader type 16 is the value this wrapper accepts as its model. Any other device
                // is closed and rejected, so a wrong reader never stays open.
                if (GetReaderInfo().ReaderType != 16)
                {
                    Dispose();
                    throw new InvalidOperationException("Считыватель не модели " + Model);
                }
            }
            catch //any exeption -> dispose
            {
                Dispose();
                throw;
            }
        }

        public int ComPortNumber { get { return comPortNumber; } }

        public bool ThrowingExeptionOnError { get; set; }

        public void BuzzerAndLEDControl(byte activeTime, byte silentTime, byte times)
        {
            throw new NotSupportedException("Ридер не поддерживает данную команду");
        }

        /// <summary>
        /// Dispose throws if the driver reports an error on close, so it can also throw from inside
        /// Test's cleanup.
        /// </summary>
        public void Dispose()
        {
            var result = ExecuteHelper.Execute(this, ThrowingExeptionOnError, () => CloseSpecComPort(readerHandle));
            if (result.Error)
            {
                throw new InvalidOperationException("Ошибка при освобождении ресурсов считывателя. Info: " +
                                                    result.ErrorSummary);
            }
        }

        public ReaderInfo GetReaderInfo()
        {
            var version = new byte[2];
            byte readerType = 0;
            byte trType = 0;
            byte dmaxfre = 0;
            byte dminfre = 0;
            byte powerdBm = 0;
            byte scanTime, ant, beepEn, outpuRep, checkAnt;
            scanTime = ant = beepEn = outpuRep = checkAnt = 0x0;
            ExecuteHelper.Execute(this, ThrowingExeptionOnError, () =>
                                                                GetReaderInformation(ref readerAddress, version, ref readerType, ref trType,
                                                                                     ref dmaxfre, ref dminfre, ref powerdBm,
                                                                                     ref scanTime, ref ant, ref beepEn,
                                                                                     ref outpuRep, ref checkAnt, readerHandle));

            var info = new ReaderInfo(readerType, version, dmaxfre, dminfre, powerdBm, scanTime, ant, beepEn, outpuRep,  checkAnt)
            {
                PowerInPercent = (powerdBm/26d*100) //26 - max
            };

            return info;
        }

        public string GetSerialNumber()
        {
            var seriaNo = new byte[4];
            var result = ExecuteHelper.Execute(this, ThrowingExeptionOnError, () =>
                                                                              GetSeriaNo(ref readerAddress, seriaNo, readerHandle));

            if (result.Ok)
            {
                return HEXHelper.ByteArrayToString(seriaNo);
            }
            throw new InvalidOperationException("Ошибка при получении серийного номера. Подробнее: " +
                                                result.ErrorSummary);
        }

        public List<InventoryResult> Inventory_G2()
        {
            return Inventory_G2(new InventoryPredicate());
        }
        

        public ListInventoryResult Inventory_G2(InventoryPredicate predicate)
        {
            // Fixed output buffer for the native call. The driver fills it and reports the used
            // length in totallen.
            var EPCLenthAndEPC = new byte[5000];
            int totallen = 0;
            int cardNum = 0;
            var session = predicate.Session;
            // TID length is passed only when TID reading is requested. It goes in as LenTID while
            // TIDFlag stays 0.
            byte lenTID = (predicate.ReadTID == true) ? predicate.TIDLength : (byte) 0;
            byte TIDFlag = 0x0; //need to read tid. Do not use!
            byte ant = 0x0;  //check value before use

            // The buzzer is silenced during the scan. It is turned back on only for the last extra
            // read planned for each tag, so one beep marks a fully processed tag.
            SetBuzzer(false);

            var result = new ListInventoryResult();
            var retVal = ExecuteHelper.Execute(this, ThrowingExeptionOnError, () =>
                                                                    Inventory_G2(
                                                                        ref readerAddress,
                                                                        //QValue: this value determine inventory time. 2^QValue
                                                                        QValue,
                                                                        session,
                                                                        //Что читаем
                                                                        (byte)0,
                                                                        //with offset of
                                                                        maskAdr,
                                                                        //mask length
                                                                        (byte)0,
                                                                        maskData, 
                                                                        0x00, //操作标志
                                                                        0x00, //TID address
                                                                        lenTID, //TID length
                                                                        TIDFlag, //не читать TID
                                                                        0x00, //inventory target
                                                                        0x80, //antenna
                                                                        0xFF, //scan time
                                                                        0x00, //fast flag
                                                                        EPCLenthAndEPC, ref ant, ref totallen, ref cardNum,  readerHandle));

            // Only failures other than "no tags found" flag an error. An empty field returns an
            // empty list with HasError unset.
            if (retVal.NotNoTagError)
            {
                result.HasError = true;
                return result;
            }

            // Fewer than 3 bytes cannot hold a length byte plus any EPC words, so an empty or
            // near-empty buffer returns an empty list without error.
            if (totallen < 3)
            {
                return result;
            }
            // The reader's buffer is a run of records, each one length byte followed by that many
            // EPC bytes; index always points at the next length byte when a record starts.
            int index = 0;
            while (true)
            {
                var epcLength = EPCLenthAndEPC[index];
                index++;
                
                var epc = new byte[epcLength];
                for (int i = 0; i < epcLength; i++)
                {
                    epc[i] = EPCLenthAndEPC[index + i];
                }
                index += epcLength;
                // Any failure while reading PC, TID or user data drops only this tag. The scan
                // goes on with the next record because index was already advanced past the EPC.
                try
                {
                    byte[] pc = null;
                    if (predicate.ReadPCBits)
                    {
                        // The beep goes on here only when no TID or user read follows. Otherwise
                        // the later read carries the beep.
                        SetBuzzer(!predicate.ReadTID && !predicate.ReadUser);
                        pc = Read(epc, BankType.EPC, 1, 1);
                    }

                    byte[] tid = null;
                    bool readWithTIDSuccess = false;
                    do
                    {
                        try
                        {
                            if (predicate.ReadTID)
                            {
                                SetBuzzer(!predicate.ReadUser);
                                tid = Read(epc, BankType.TID, 0, predicate.TIDLength);
                            }
                            readWithTIDSuccess = true;
                        }
                        catch (ReadException ex)
                        {
                            // Tag error 0x03 is treated as "length too large". The TID length
                            // shrinks by 2 words and the read is retried until it succeeds or the
                            // length reaches zero. Example: starting at 6 words, the tries use 6,
                            // 4 and then 2 words.
                            if (ex.ReadResult.TagErrorCode == 0x03)
                            {
                                //параметр слишком велик
                                //корректируем параметр 
                                predicate.TIDLength = (byte)Math.Max(0, predicate.TIDLength - 2);
                                
                            }
                            else
                            {
                                throw;
                            }
                        }
                    } while (!readWithTIDSuccess && (predicate.TIDLength > 0));
                    // The same flag is reused as the success marker for the user-bank loop, so it
                    // must be reset here or that loop would exit after one pass.
                    readWithTIDSuccess = false;

                    byte[] user = null;
                    do
                    {
                        try
                        {
                            if (predicate.ReadUser)
                            {
                                bool readWithUserSuccess = true;
                                SetBuzzer(readWithUserSuccess);
                                user = Read(epc, BankType.UserBank, 0, predicate.UserLength);
                            }
                            readWithTIDSuccess = true;
                        }
                        catch (ReadException ex)
                        {
                            // Same shrink-and-retry rule as for TID, applied to UserLength. It
                            // also persists on the predicate for later tags.
                            if (ex.ReadResult.TagErrorCode == 0x03)
                            {
                                //параметр слишком велик
                                //корректируем параметр 
                                predicate.UserLength = (byte)Math.Max(0, predicate.UserLength - 2);

                            }
                            else
                            {
                                throw;
                            }
                        }
                    } while (!readWithTIDSuccess && (predicate.UserLength > 0));

                    var ret = new InventoryResult(epc, pc, tid, user);
                    result.Add(ret);

                }
                catch (Exception)
                {
                }
            
                // This extra step skips one byte after each EPC, on top of the length byte and the
                // EPC bytes. With a 12-byte EPC at offset 0, the next record is read from offset
                // 14, not 13.
                index++;
                // The loop ends only on reaching totallen; a length byte that runs past the
                // 5000-byte buffer would throw outside the per-tag try.
                if (index >= totallen)
                {
                    break;
                }
            }
            return result;
        }

        public IResult SetCardProtect_G2(string tagIdHex, SelectMode selectMode, SetProtectMode setProtectMode)
        {
            var tagId = HEXHelper.StringToByteArray(tagIdHex);
            // EPC word count is the byte length halved. The hex string is expected to hold whole
            // words.
            byte eNum = (byte)(tagId.Length / 2);
            int errorCode = 0;
            return ExecuteHelper.Execute(this, ThrowingExeptionOnError, () =>
                                                                        Lock_G2(
                                                                            ref readerAddress,
                                                                            tagId,
                                                                            eNum,
                                                                            (byte)selectMode,
                                                                            (byte)setProtectMode,
                                                                            new byte[8],
                                                                            0,
                                                                            maskAdr,
                                                                            0,
                                                                            maskData,
                                                                            ref errorCode, readerHandle), ref errorCode);
        }

        public void SetFrequency(byte minValue, byte maxValue)
        {
           throw new NotSupportedException();
        }

        /// <summary>
        /// Установка мощности излучения передатчика
        /// </summary>
        /// <param name="powerInPercent">Процентное отношение от 0 до 100</param>
        public byte SetPower(double powerInPercent)
        {
            // Percent is mapped onto 0–26 dBm and rounded. For example, 50% gives 13 and 75% gives
            // 19.5, which rounds to 20. Values above about 981% overflow the byte cast.
            byte power = (byte)Math.Round(powerInPercent / 100d * 26d); //26 - max
            ExecuteHelper.Execute(this, ThrowingExeptionOnError, () =>
                                                                SetRfPower(ref readerAddress, power,
                                                                           readerHandle));
            return power;

        }

        public void SetScanTime(byte time)
        {
            throw new NotSupportedException();
        }

        public IResult WriteCard_G2(string tagIdHex, BankType bankType, string dataHex, byte startWord, string maskHex)
        {
            // Four hex characters make one 2-byte word, so data must align to words before the
            // word count is computed.
            if ((dataHex.Length%4) != 0) //2 bytes in a word
            {
                throw new RfidException(SR.HexWordsAlignError);
            }

            var tagId = HEXHelper.StringToByteArray(tagIdHex);
            var data = HEXHelper.StringToByteArray(dataHex);
            var eNum = (byte) (tagId.Length/2);
            // This is the word count passed as WNum. For example, "A1B2C3D4" gives 4 bytes, which
            // is 2 words.
            var dataLength = (byte) (data.Length/2);

            int errorCode = 0;
            return ExecuteHelper.Execute(this, ThrowingExeptionOnError, () =>
                                                                        WriteData_G2(
                                                                            ref readerAddress,
                                                                            tagId,
                                                                            dataLength,
                                                                            eNum,
                                                                            (byte) bankType,
                                                                            startWord,
                                                                            data,
                                                                            new byte[8],
                                                                            0,
                                                                            maskAdr,
                                                                            0,
                                                                            maskData,
                                                                            ref errorCode, readerHandle), ref errorCode);
        }

        public string GetId()
        {
            return "RRU9816-" + GetSerialNumber();
        }

        public string Model
        {
            get
            {
                return ModelStatic;
            }
        }

        public bool IsMemoryLocked(IResult writeResult)
        {
            return writeResult.IsMemoryLocked;
        }

        public void IsMemoryLockedReset()
        {
            //do nothing here
        }

        public bool GetGPO(int id)
        {
            byte outpuPin = GetGPIOStatus();
            switch (id)
            {
                //gpo read as gpi. Actually don't know why. It's mirrored
                case 1 :
                    // Output pins are read back from the upper nibble of the status byte: bit 4
                    // for output 1 and bit 5 for output 2.
                    return (outpuPin & 0x10) == 0x10;
                case 2 :
                    return (outpuPin & 0x20) == 0x20;
                default:
                    throw new ArgumentOutOfRangeException("Допустимые значения GPO: 0, 1");

            }
        }

        public bool GetGPI(int id)
        {
            byte outpuPin = GetGPIOStatus();
            switch (id)
            {
                case 1 :
                    // Input pins sit in the low bits: bit 0 for input 1 and bit 1 for input 2.
                    return (outpuPin & 0x01) == 0x01;
                case 2 :
                    return (outpuPin & 0x02) == 0x02;
                default:
                    throw new ArgumentOutOfRangeException("Допустимые значения GPI: 0, 1");

            }
        }

        public void SetGPO(int id, bool value)
        {
            byte gpioStatus = GetGPIOStatus();
            byte gpioByte = 0x0;

            bool setBit0 = false;
            bool setBit1 = false;

            // SetGPIO writes both outputs at once. The output not being changed is read back first
            // from bits 4–5 and resent in bits 0–1, so it keeps its current level.
            switch (id)
            {
                //id 1 = bit 0
                //id 2 = bit 1
                //gpo read as gpi. Actually don't know why. It's mirrored
                case 1 :
                    setBit0 = value;
                    setBit1 = (gpioStatus & 0x20) == 0x20;
                    break;
                case 2 :
                    setBit0 = (gpioStatus & 0x10) == 0x10;
                    setBit1 = value;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Допустимые значения GPI: 0, 1");

            }

            if (setBit0) gpioByte = Convert.ToByte(gpioByte | 0x01);
            if (setBit1) gpioByte = Convert.ToByte(gpioByte | 0x02);

            var result = ExecuteHelper.Execute(this, ThrowingExeptionOnError, () =>
                                                        SetGPIO(ref readerAddress, gpioByte, readerHandle));

            if (!result.Ok)
            {
                throw new InvalidOperationException("Ошибка при установке статуса GPO. Подробнее: " +
                                                  result.ErrorSummary);
            }
        }

        private byte[] Read(byte[] tagId, BankType type, byte startWord, byte countWords) 
        {
            byte eNum = (byte)(tagId.Length / 2);
            // The output buffer is sized at 2 bytes per word. A count of 0 gives an empty array.
            var data = new byte[countWords * 2]; //2 bytes per word
            byte[] maskAddr = { 0, 0 };
            byte[] maskData = { };
            int errorCode = 0x0;
            var result = ExecuteHelper.Execute(this,
                                                ThrowingExeptionOnError, () =>
                                                                                ReadData_G2(
                                                                                    ref readerAddress, //ComAdr
                                                                                    tagId, //EPC
                                                                                    eNum, //eNum - word count of EPC
                                                                                    (byte)type, //memory block type. 
                                                                                    startWord, //starting word
                                                                                    countWords, //Num - word count
                                                                                    new byte[8], //pwd 
                                                                                    0, //MaskMen - area of tag's memory to compare header target byte with
                                                                                    maskAddr, //!MaskAdr offset of maskMem
                                                                                    0, //MaskLen - length of comparison
                                                                                    maskData, //!MaskData - data to be compared
                                                                                    data, //read output goes here 
                                                                                    ref errorCode,      //errorCode
                                                                                    readerHandle), ref errorCode); //port
            if (result.Error)
            {
                throw new ReadException(result);
            }
            return data;
        }

        /// <summary>
        /// Shared all-zero mask buffers. Every call passes mask length 0, so their contents are not
        /// used as a mask.
        /// </summary>
        private static readonly byte[] maskAdr = new byte[2];
        private static readonly byte[] maskData = new byte[100];//up to 100 bytes. Don't know but better be safe.

        /// <summary>
        /// Null until the first call, so the first SetBuzzer always reaches the device.
        /// </summary>
        private bool? buzzerState;

        /// <summary>
        /// Выключение звука
        /// </summary>
        /// <param name="f">Если true -> звук включен</param>
        private void SetBuzzer(bool f)
        {
            // The cached state skips repeated device calls. The cache is updated before the call,
            // so a failed call still leaves it marked as set.
            if (this.buzzerState == f) return;
            byte beepEn = f ? (byte)1 : (byte)0;
            this.buzzerState = f;
            var res = ExecuteHelper.Execute(this, ThrowingExeptionOnError, () => 
                                                        SetBeepNotification(ref readerAddress, beepEn, readerHandle));
        }

        private byte GetGPIOStatus()
        {
            byte outputPin = 0x0;   // reserved value

            var result = ExecuteHelper.Execute(this, ThrowingExeptionOnError, () =>
                                                                                GetGPIOStatus(ref readerAddress, ref outputPin, readerHandle));
            if (result.Ok)
            {
                return outputPin;
            }
            throw new InvalidOperationException("Ошибка при получении статуса GPIO. Подробнее: " +
                                                  result.ErrorSummary);
        }
        #endregion instance
    }
}
