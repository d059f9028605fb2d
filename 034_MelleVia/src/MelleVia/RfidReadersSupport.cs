/*
 * Defines the extension point that reader manufacturers implement to discover readers and identify
 * a reader model from a URL, plus a proxy reader that stands in for a reader whose model is not
 * yet known. The proxy holds only a URL until it is connected. On connect it asks RfidReader to
 * determine the model from that URL, creates the concrete reader, and from then on forwards every
 * operation to it. Connection must come first: before it, descriptive properties report automatic
 * placeholders and all tag, antenna and power operations throw.
 */
using System;
using MelleVia;
using System.Collections.Generic;

namespace MelleVia
{
    /// <summary>
    /// Abstract base class for supporting RFID readers manufacturers
    /// </summary>
    public abstract class RfidReadersSupport
    {
        /// <summary>
        /// Called on partner side to find RFID readers of current manufacturer.
        /// </summary>
        /// <param name="readerFound">Called to notify current application on each found reader.</param>
        /// <returns>List of discovered readers.</returns>
        public abstract RfidReaderCollection LookupReaders(ReaderFoundEventHandler readerFound);

        /// <summary>
        /// Called on partner side to determine reader type from the specified URL.
        /// This is the basic method that partner is encouraged the override and implement.
        /// </summary>
        /// <param name="url">URL to make determination by</param>
        /// <param name="express">Pass false to make determination by querying the hardware.
        /// Pass true to speed things up at the cost of accepting greater risk of incorrect determination.</param>
        /// <returns>The reader model if the URL unambiguously points to this hardware manufacturer.
        /// Return null if the URL points to another manufacturer or hardware is not found
        /// </returns>
        public abstract RfidReaderModel DetermineReaderModel(string url, bool express);
    }

    /// <summary>
    /// Wraps a concrete reader that is created lazily, so callers can hold a reader object for a
    /// URL before knowing which manufacturer's driver serves it.
    /// </summary>
    class ProxyRfidReader : RfidReader
    {
        /// <summary>
        /// Stays null until ConnectWithPassword succeeds in creating a reader; every null check
        /// below keys off this field.
        /// </summary>
        RfidReader realReader = null;
        string url;

        public ProxyRfidReader(string url)
        {
            this.url = url;
        }

        /// <summary>
        /// Before connection the display name and model report the automatic placeholders rather
        /// than throwing, so an unconnected proxy can still be listed or shown.
        /// </summary>
        public override string DisplayName { get { return realReader != null ? realReader.DisplayName : SR.Auto; } }
        public override string Url { get { return url; } }
        public override RfidReaderModel Model { get { return realReader != null ? realReader.Model : RfidReaderModels.Auto; } }

        public override string Id { get { return realReader != null ? realReader.Id : SR.Auto; } }
        /// <summary>
        /// Reports false while no concrete reader exists; after that it reflects the concrete
        /// reader's own state.
        /// </summary>
        public override bool IsConnected { get { return realReader != null ? realReader.IsConnected : false; } }

        /// <summary>
        /// Each call resolves the model again from the stored URL and replaces the held reader with
        /// a newly created one before connecting it with the given credentials.
        /// </summary>
        public override void ConnectWithPassword(string userName, string password)
        {
            // Passing false asks for the slower determination that queries the hardware instead of
            // the express, riskier guess.
            realReader = RfidReader.DetermineReaderModel(url, false).CreateReader(url);
            realReader.ConnectWithPassword(userName, password);
        }

        public override RfidTag FetchTag(string tagid)
        {
            // Like every operation below except Disconnect, this guard turns use before connection
            // into an InvalidOperationException instead of a null dereference.
            if (realReader == null) 
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            return realReader.FetchTag(tagid);
        }
        public override RfidTag[] FetchTags()
        {
            if (realReader == null) 
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            return realReader.FetchTags();
        }

        public override RfidReaderCapabilities GetCapabilities()
        {
            if (realReader == null)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            return realReader.GetCapabilities();
        }

        /// <summary>
        /// Unlike the operations, this property answers false instead of throwing when unconnected,
        /// so polling it is allowed at any time.
        /// </summary>
        public override bool LookupTagsInProgress
        {
            get
            {
                if (realReader == null) return false;
                return realReader.LookupTagsInProgress;
            }
        }
        public override RfidTagCollection LookupTags(int readTime)
        {
            if (realReader == null)
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            return realReader.LookupTags(readTime);
        }
        /// <summary>
        /// Begin and the matching LookupTagsEnd are forwarded to the same held reader, so the field
        /// must not be replaced between the two calls.
        /// </summary>
        public override void LookupTagsBegin(int readTime)
        {
            if (realReader == null) 
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            realReader.LookupTagsBegin(readTime);
        }
        public override RfidTagCollection LookupTagsEnd()
        {
            if (realReader == null) 
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            return realReader.LookupTagsEnd();
        }

        public override RfidTag.EPCUII_BANK ReadEPCUII(string tagId, uint accessPassword)
        {
            if (realReader == null) 
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            return realReader.ReadEPCUII(tagId, accessPassword);
        }

        public override RfidTag.RESERVED_BANK ReadRESERVED(string tagId, uint accessPassword)
        {
            if (realReader == null) 
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            return realReader.ReadRESERVED(tagId, accessPassword);
        }

        public override RfidTag.TID_BANK ReadTID(string tagId, uint accessPassword)
        {
            if (realReader == null) 
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            return realReader.ReadTID(tagId, accessPassword);
        }

        /// <summary>
        /// The read time and access password are passed through unchanged; the proxy adds no
        /// validation of ranges.
        /// </summary>
        public override RfidTagCollection ReadTIDs(int readTime, uint accessPassword)
        {
            if (realReader == null) 
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            return realReader.ReadTIDs(readTime, accessPassword);
        }

        public override RfidTag.USER_BANK ReadUSER(string tagId, uint accessPassword)
        {
            if (realReader == null) 
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            return realReader.ReadUSER(tagId, accessPassword);
        }

        public override RfidTagCollection ReadUSERs(int readTime, uint accessPassword)
        {
            if (realReader == null) 
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            return realReader.ReadUSERs(readTime, accessPassword);
        }

        /// <summary>
        /// Write operations are forwarded with the tag ID, identity and password as given, so any
        /// failure comes from the concrete reader.
        /// </summary>
        public override void WriteEPCUII(string tagId, ObjectIdentity epcuii, uint accessPassword)
        {
            if (realReader == null) 
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            realReader.WriteEPCUII(tagId, epcuii, accessPassword);
        }

        public override void WriteEPCUIIforTID(string tagId, RfidTag.TID_BANK tid, ObjectIdentity epcuii, uint accessPassword)
        {
            if (realReader == null) 
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            realReader.WriteEPCUIIforTID(tagId, tid, epcuii, accessPassword);
        }
        public override void EnableAntenna(int antennaId)
        {
            if (realReader == null) 
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            realReader.EnableAntenna(antennaId);
        }

        public override void DisableAntenna(int antennaId)
        {
            if (realReader == null) 
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            realReader.DisableAntenna(antennaId);
        }

        /// <summary>
        /// Returns whatever power value the concrete reader reports, with no conversion by the
        /// proxy.
        /// </summary>
        public override decimal SetTransmitPower(int antennaId, int powerLevel)
        {
            if (realReader == null) 
                throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
            return realReader.SetTransmitPower(antennaId, powerLevel);
        }

        /// <summary>
        /// Calling this when never connected does nothing. The field is not cleared, so after
        /// disconnecting, later calls still reach the concrete reader instead of failing the null
        /// guards here.
        /// </summary>
        public override void Disconnect()
        {
            if (realReader != null) realReader.Disconnect();
        }
    }
}
