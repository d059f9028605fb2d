/*
 * Describes a logical, non-hardware reader built from antennas that may sit on different physical
 * readers. GetReaderIdList collects the distinct physical reader ids from the antenna list in
 * first-seen order, using a linear IndexOf check. For antennas on readers A, B and A it returns A
 * and B.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelleVia.Server
{
    public class RfidServerLogicalReaderInfo : RfidServerReaderInfo
    {
        private RfidServerReaderAntennaInfoList _antennaList = new RfidServerReaderAntennaInfoList();

        #region RfidServerReaderInfo Members

        public override bool IsHardware
        {
            get { return false; }
        }

        public override string ReaderClassName
        {
            get { return "MelleVia.Server.Service.RfidServerLogicalReader"; }
        }

        #endregion

        public RfidServerReaderAntennaInfoList AntennaList
        {
            get { return _antennaList; }
            // The list must not be set to null, since GetReaderIdList enumerates it.
            set { _antennaList = value; }
        }

        public List<string> GetReaderIdList()
        {
            List<string> readerIds = new List<string>();
            foreach (RfidServerReaderAntennaInfo antennaInf in AntennaList)
            {
                if (readerIds.IndexOf(antennaInf.ServerReaderId) < 0)
                {
                    readerIds.Add(antennaInf.ServerReaderId);
                }
            }
            return readerIds;
        }

    }
}
