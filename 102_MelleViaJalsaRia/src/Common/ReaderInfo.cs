/*
 * Holds the settings a reader reports: type, firmware version, power, scan time and frequency
 * bounds, plus four optional byte settings. The short constructor leaves those four null. The long
 * one chains to it and then fills them, so a null value means the reading did not include that
 * setting.
 */
using System;


namespace MelleVia.JalsaRia.Common
{
    public class ReaderInfo
    {
        public byte ReaderType { get; set; }
        public Version FirmwareVersion { get; private set; }

        public byte Power { get; set; }
        public double PowerInPercent { get; set; }

        public byte ScanTime { get; set; }

        public byte MinFreq { get; set; }
        public byte MaxFreq { get; set; }

        public Byte? Ant { get; set; }
        public Byte? BeepEn { get; set; }
        public Byte? OutputRep { get; set; }
        public Byte? CheckAnt { get; set; }
        public ReaderInfo(byte readerType, byte[] version, byte dmaxfre, byte dminfre, byte powerdBm, byte scanTime)
        {
            this.ReaderType = readerType;
            // version must hold at least two bytes: the first becomes Major and the second Minor,
            // so {2, 5} gives 2.5.
            this.FirmwareVersion = new Version(version[0], version[1]);
            this.Power = powerdBm;
            this.ScanTime = scanTime;

            this.MinFreq = dminfre;
            this.MaxFreq = dmaxfre;
        }

        public ReaderInfo(byte readerType, byte[] version, byte dmaxfre, byte dminfre, byte powerdBm, byte scanTime, byte ant, byte beepEn, byte outputRep, byte checkAnt)
            : this (readerType, version, dmaxfre, dminfre, powerdBm, scanTime)
        {
            this.Ant = ant;
            this.BeepEn = beepEn;
            this.OutputRep = outputRep;
            this.CheckAnt = checkAnt;
        }


    }
}
