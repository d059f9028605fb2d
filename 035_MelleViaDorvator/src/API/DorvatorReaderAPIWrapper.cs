using MelleVia.Dorvator.Interfaces;
using ReaderAPI.UHF.Entity;
using ReaderAPI.UHF.Enums;
using ReaderAPI.UHF.ReaderEventArgs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelleVia.Dorvator.API
{
    /// <summary>
    /// A single shared instance is exposed through Instance. UHFAPI stays null until TcpConnect
    /// runs, so every reader call needs a connection first.
    /// </summary>
    internal class DorvatorReaderAPIWrapper : IDorvatorApi, ITcpConnectable
    {
        public DorvatorReaderAPIWrapper() { }

        private static IDorvatorApi uhfManage = new DorvatorReaderAPIWrapper();

        private ReaderAPI.UHF.UHFURA4Network network = new ReaderAPI.UHF.UHFURA4Network();

        private ReaderAPI.UHF.Abstracts.UHFURA4 iuhf = null;

        /// <summary>
        /// Чтение допустимых антенн
        /// </summary>
        /// <param name="buf"></param>
        /// <returns></returns>
        public bool GetANT(byte[] buf)
        {
            // buf must hold at least two bytes. It is left untouched when the reader reports no
            // antennas, and the method still returns true.
            var list = UHFAPI.GetANT();
            if (list?.Count > 0)
            {
                ushort ant_cfg = 0;
                for (int i = list.Count - 1; i >= 0; --i)
                {
                    AntennaState antenna = list[i];
                    switch (antenna.AntennaEnum)
                    {
                        case AntennaEnum.Antenna1:
                        case AntennaEnum.Antenna2:
                        case AntennaEnum.Antenna3:
                        case AntennaEnum.Antenna4:
                        case AntennaEnum.Antenna5:
                        case AntennaEnum.Antenna6:
                        case AntennaEnum.Antenna7:
                        case AntennaEnum.Antenna8:
                            // Each enabled antenna sets the bit at its enum value. Loop order does
                            // not change the OR result.
                            ant_cfg |= (ushort)(1 << (int)antenna.AntennaEnum);
                            break;
                    }
                }
                // Written in machine byte order, which is little-endian on x86.
                BitConverter.GetBytes(ant_cfg).CopyTo(buf, 0);
            }
            return true;
        }

        /// <summary>
        /// Получение параметров Gen2
        /// </summary>
        /// <param name="Target"></param>
        /// <param name="Action"></param>
        /// <param name="T"></param>
        /// <param name="Q">Q value for the Gen2 anti-collision algorithm.Q at the start of an Inventory round
        /// When Q is static, this value represents the natural log of the number of tags that the reader can physically read. If the reader attempts to read 94 tags, where loge(94) is 4.5,
        /// the reader should set Q to 4.There are various proprietary mechanisms reader manufacturers may exploit to cause Q to be modified, but an initial Q that is incorrect could result in
        /// significant delay in transaction processing.
        /// 
        /// Static Q is recommended when it is known in advance how many tags will be found in the reader field.If Dynamic Q is used, a mechanism to adjust the minimum and / or maximum Q may be required
        /// if the reader incorrectly sets the Q.</param>
        /// <param name="StartQ">The lower and upper allowable range for Q, each in the range of 0 to 15.
        /// typically, max_Q is 15. </param>
        /// <param name="MinQ"></param>
        /// <param name="MaxQ"></param>
        /// <param name="D">Sets the Tari value in Query.
        /// в assertion Tari value of the reader signal. 0: Tari =6.25 μs. 1: Tari =12.5μs.
        /// </param>
        /// <param name="Coding">The reader will let tag to use FM0 or Miller to code the data.
        /// 0: FM0.1: Miller-2. 2: Miller-4.3: Miller-8.</param>
        /// <param name="P">Pilot to preamble. Extra long pilot tone before the order line is used to improve the demodulation performance. This adds extra processing time for the inventory round.
        /// 0: Pilot is 0. 1: Pilot is 1.</param>
        /// <param name="Sel"></param>
        /// <param name="Session"></param>
        /// <param name="G"></param>
        /// <param name="LF"></param>
        public bool GetGen2(ref byte Target, ref byte Action, ref byte T, ref byte Q, ref byte StartQ, ref byte MinQ, ref byte MaxQ, ref byte D,
                        ref byte Coding, ref byte P, ref byte Sel, ref byte Session, ref byte G, ref byte LF)
        {
            var gen2 = UHFAPI.GetGen2();
            if (gen2 != null)
            {
                Target = (byte)gen2.SelectTarget;//s0-sl 0-3
                Action = (byte)gen2.SelectAction;//1
                T = (byte)gen2.SelectTruncate;
                Q = (byte)gen2.Q;
                StartQ = (byte)gen2.StartQ;
                MinQ = (byte)gen2.MinQ;
                MaxQ = (byte)gen2.MaxQ;
                D = (byte)gen2.QueryDR;
                Coding = (byte)gen2.QueryM;
                P = (byte)gen2.QueryTRext;
                Sel = (byte)gen2.QuerySel;
                Session = (byte)gen2.QuerySession;
                G = (byte)gen2.QueryTarget;
                LF = (byte)gen2.LinkFrequency;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Получение мощности
        /// </summary>
        /// <param name="uPower">моощность все антенны</param>
        public bool GetPower(ref byte uPower)
        {
            var power = UHFAPI.GetAntennaPower();
            if (power?.Count > 0)
            {
                // Only the first antenna's power is reported. A value above 255 makes
                // Convert.ToByte throw OverflowException.
                int antennaPower = power.First().Power;
                uPower = Convert.ToByte(antennaPower);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Настройка мощности
        /// </summary>
        /// <param name="antennaId"></param>
        /// <param name="uPower">мощность</param>
        public bool SetPower(int antennaId, byte uPower)
        {
            // The id is cast straight to AntennaEnum, so callers must pass enum values.
            AntennaEnum antennaEnum = (AntennaEnum)antennaId;
            return UHFAPI.SetAntennaPower(antennaEnum, uPower);
        }

        /// <summary>
        /// Номер устройства чтения
        /// </summary>
        /// <returns></returns>
        public int GetUHFGetDeviceID()
        {
            return 0;
        }

        /// <summary>
        /// Инвентарь
        /// </summary>
        public bool Inventory()
        {
            // The handler is removed before it is added, so repeated Inventory calls never deliver
            // each tag twice.
            bool result = UHFAPI.StartInventory();
            UHFAPI.InventoryTagEvent -= InventoryTagEvent;
            UHFAPI.InventoryTagEvent += InventoryTagEvent;
            return result;
        }

        /// <summary>
        /// Чтение данных
        /// </summary>
        /// <param name="uAccessPwd"></param>
        /// <param name="FilterBank"></param>
        /// <param name="FilterStartaddr"></param>
        /// <param name="FilterLen"></param>
        /// <param name="uBank"></param>
        /// <param name="uPtr"></param>
        /// <param name="uCnt"></param>
        public string ReadData(byte[] uAccessPwd, byte FilterBank, int FilterStartaddr, int FilterLen, byte[] FilterData, byte uBank, int uPtr, int uCnt)
        {
            // Both arrays must be non-null. They become contiguous uppercase hex with no spaces,
            // e.g. {0x12, 0x34} gives "1234".
            string hexFilterData = string.Join("", FilterData.Select(b => b.ToString("X2")));
            string hexAccessPwd = string.Join("", uAccessPwd.Select(b => b.ToString("X2")));

            FilterEntity filter = new FilterEntity(FilterBank, FilterStartaddr, FilterLen, hexFilterData);
            MemoryEntity memory = new MemoryEntity(uBank, uPtr, uCnt);
            string tagData = UHFAPI.ReadData(hexAccessPwd, filter, memory);

            return tagData;
        }

        /// <summary>
        /// Настройка допустимых антенн
        /// </summary>
        /// <param name="saveflag"></param>
        /// <param name="buf"></param>
        /// <returns></returns>
        public bool SetANT(byte saveflag, byte[] buf)
        {
            List<AntennaState> antennaStates = new List<AntennaState>();
            // Bits are read LSB-first from buf[0], then buf[1]. buf[0] bit 0 maps to antenna 16
            // and bit 7 to 9; buf[1] bit 0 maps to 8 and bit 7 to 1.
            for (int i = 0; i < 16; i++)
            {
                int ant = i < 8 ? 16 - i : (8 - (i - 8));
                bool state = (((buf[i / 8] >> (i % 8)) & 1) == 1);
                antennaStates.Add(new AntennaState((AntennaEnum)ant, state));
            }

            return UHFAPI.SetANT(antennaStates);
        }

        /// <summary>
        /// Настройка режима суда EPTC или EPC / TID
        /// </summary>
        /// <param name="saveflag"></param>
        /// <param name="mode">0=EPTC,  1=EPC/TID</param>
        public bool SetEPCTIDMode(byte saveflag, byte mode)
        {
            bool result = false;
            // Any mode other than 0 or 1 returns false without contacting the reader.
            switch (mode)
            {
                case 0:       //EPC
                    result = UHFAPI.SetEPCMode();
                    break;
                case 1:       //EPC/TID
                    result = UHFAPI.SetEPCAndTIDMode();
                    break;
            }

            return result;
        }

        /// <summary>
        /// Настройка параментров Gen2
        /// </summary>
        /// <param name="Target">0=A,  1=B ,2=A&B,3=B>A</param>
        /// <param name="Action"></param>
        /// <param name="T"></param>
        /// <param name="Q"></param>
        /// <param name="StartQ"></param>
        /// <param name="MinQ"></param>
        /// <param name="MaxQ"></param>
        /// <param name="D">0=6.25μs,  1=12.5μs</param>
        /// <param name="C">0=FM0,  1=Miller2 ,2=Miller4 ,3=Miller8</param>
        /// <param name="P">0=null,  1=pilot</param>
        /// <param name="Sel">0=All,  1=~SL, 2=SL</param>
        /// <param name="Session">0=S0,  1=S1, 2=S2, 3=S3</param>
        /// <param name="G">0=A,  1=B</param>
        /// <param name="LF">LF(25, 250, 300, 320, 640) = (0, 1, 2, 3, 4)</param>
        public bool SetGen2(byte Target, byte Action, byte T, byte Q, byte StartQ, byte MinQ, byte MaxQ, byte D, byte C, byte P, byte Sel, byte Session, byte G, byte LF)
        {
            // The current settings are read first, so fields not assigned below keep the values
            // the device already has.
            var gen2 = UHFAPI.GetGen2();
            if (gen2 != null)
            {
                gen2.SelectTarget = Target;
                gen2.SelectAction = Action;
                gen2.SelectTruncate = T;
                gen2.Q = Q;
                gen2.StartQ = StartQ;
                gen2.MinQ = MinQ;
                gen2.MaxQ = MaxQ;
                gen2.QueryDR = D;
                gen2.QueryM = C;
                gen2.QueryTRext = P;
                gen2.QuerySel = Sel;
                gen2.QueryTarget = G;
                gen2.QuerySession = Session;
                gen2.LinkFrequency = LF;

                if (UHFAPI.SetGen2(gen2))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Остановить инвентаризацию
        /// </summary>
        /// <returns></returns>
        public bool StopGet()
        {
            bool result = UHFAPI.StopInventory();
            // Unsubscribing here means tags arriving after stop are not raised as TagScanned.
            UHFAPI.InventoryTagEvent -= InventoryTagEvent;
            return result;
        }

        /// <summary>
        /// TCP Connect
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        public bool TcpConnect(string ip, uint port)
        {
            // A fresh network object replaces the previous one on every connect, and becomes the
            // target of UHFAPI.
            network = new ReaderAPI.UHF.UHFURA4Network();
            SetCurrentUHFURA4API(network);
            bool reader = network.Connect(ip, (int)port);
            return reader;
        }

        /// <summary>
        /// Получить устройство чтения
        /// </summary>
        public static IDorvatorApi Instance
        {
            get { return uhfManage; }
        }

        private void SetCurrentUHFURA4API(ReaderAPI.UHF.Abstracts.UHFURA4 iuhf)
        {
            this.iuhf = iuhf;
        }

        public ReaderAPI.UHF.Abstracts.UHFURA4 UHFAPI
        {
            get { return this.iuhf; }
        }

        /// <summary>
        /// TCP Disconnect
        /// </summary>
        public void TcpDisconnect()
        {
            network.DisConnect();
        }

        /// <summary>
        /// Получить данные
        /// </summary>
        public bool GetReceived()
        {
            return true;
        }

        public event Action<MelleVia.Dorvator.Classes.ScannedTag> TagScanned;
        public void InventoryTagEvent(object device, InventoryTagEventArgs eventArgs)
        {
            // Events without tag data are dropped rather than raised.
            if (eventArgs.TagInfo == null)
                return;

            MelleVia.Dorvator.Classes.ScannedTag scannedTag = new MelleVia.Dorvator.Classes.ScannedTag(eventArgs.TagInfo);

            TagScanned?.Invoke(scannedTag);
        }

        /// <summary>
        /// Настройка зуммера
        /// </summary>
        /// <param name="mode">0=无音,  1=有音</param>
        public bool SetBuzzer(byte mode)
        {
            // Only 1 turns the beep on; every other value turns it off.
            if (UHFAPI.SetBeep(mode == 1))
                return true;
            else return false;
        }

        /// <summary>
        /// Запись данных
        /// </summary>
        /// <param name="uAccessPwd">логин</param>
        /// <param name="FilterBank">Default is 0x01. For EPC command, Mask Mem 01b
        /// For other commands it means the customized tag memory area.</param>
        /// <param name="FilterStartaddr">Default is 0x20. For EPC command , Mask Pointer=0x20
        /// For other commands it stands for the start address of the area.</param>
        /// <param name="FilterLen">Default is 0x60. For EPC command it is Mask Length 0x60
        /// For other commands it stands for the data length.</param>
        /// <param name="uBank"></param>
        /// <param name="uPtr"></param>
        /// <param name="uCnt"></param>
        /// <param name="uDatabuf">uDatabuf- Write data
        /// When writing single word , the value of word is written here.
        /// When writing array data , uBank, uPtr and uCnt are specified, then uDataBuf[0] to uDataBuf[n],n= uCnt*2-1</param>
        public bool WriteData(byte[] uAccessPwd, byte FilterBank, int FilterStartaddr, int FilterLen, byte[] FilterData, byte uBank, int uPtr, byte uCnt, byte[] uDatabuf)
        {
            string hexAccessPwd = string.Join("", FilterData.Select(b => b.ToString("X2")));
            string hexData = string.Join("", uAccessPwd.Select(b => b.ToString("X2")));
            // The data bytes go out as contiguous uppercase hex with no spaces.
            string hexDatabuf = string.Join("", uDatabuf.Select(b => b.ToString("X2")));

            FilterEntity filter = new FilterEntity(FilterBank, FilterStartaddr, FilterLen, hexAccessPwd);
            MemoryEntity memory = new MemoryEntity(uBank, uPtr, uCnt, hexDatabuf);

            bool tagData = UHFAPI.WriteData(hexData, filter, memory);
            return tagData;
        }
    }
}
