/*
 * Defines how a controlling application drives an RFID reader and the plain data exchanged with
 * it. IServiceRfidReader groups presence checks, initialization with a connection URL, power in
 * dBm, trigger keys, GPO outputs, and tag reading and writing. Reading and writing are each
 * described by a command object passed in its own call, apart from the argument-less start and
 * stop calls. A read command combines filters, which must all match, with the banks whose contents
 * are returned. Filters and read banks count offsets in bits while write banks count in words, and
 * copied structs share their Data arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Views;

namespace Alnotor.PluginInterop.Rfid
{
    /// <summary>
    /// RFID-reader service<br />
    /// While the service is initialized, the controlling application has exclusive access to RFID-reader
    /// </summary>
    public interface IServiceRfidReader
    {
        /// <summary>
        /// Checking the existence of RFID-reader on the device
        /// </summary>	
        /// <returns>True if the RFID-reader is available</returns>
        bool CheckReader();

        /// <summary>
        /// Checking the availability of RFID-reader
        /// </summary>	
        /// <returns>True if the RFID-reader is available</returns>
        bool IsRfidAvailable();

        /// <summary>
        /// Initializing RFID reader.
        /// </summary>				
        /// <returns>True if the RFID-reader is initialized</returns>
        bool Initialize(string connectionUrl);

        /// <summary>
        /// Turning the RFID reader into active mode
        /// </summary>	
        void TurnOn();

        /// <summary>
        /// Turning the RFID reader in energy saving mode
        /// </summary>	
        void TurnOff();

        /// <summary>
        /// Getting the integer vector of trigger keys
        /// </summary>	
        /// <returns>An integer vector of trigger keys</returns>
        List<Keycode> GetTriggerKeys();								

        /// <summary>
        /// Deinitializing RFID reader
        /// </summary>	
        void Deinitialize();

        /// <summary>
        /// Getting the power of the RFID reader
        /// </summary>	
        /// <returns>Power in dBm</returns>
        uint GetPower();

        /// <summary>
        /// Setting the power of the RFID reader
        /// </summary>
        /// <param name="power">Power in dBm</param>
        void SetPower(uint power);

        /// <summary>
        /// Initializing tag reading by parameters
        /// </summary>
        /// <param name="command">Tag reading command</param>
        void InitializeReading(RfidServiceReadCommand command);

        /// <summary>
        /// Starting tag reading
        /// </summary>	
        void StartReading();

        /// <summary>
        /// Stopping tag reading
        /// </summary>	
        void StopReading();

        /// <summary>
        /// Initializing a tag writing operation
        /// </summary>
        /// <param name="command">Tag writing command</param>		
        void InitializeWriting(RfidServiceWriteCommand command);

        /// <summary>
        ///  Starting tag writing
        /// </summary>	
        void StartWriting();

        /// <summary>
        /// Stopping tag writing
        /// </summary>	
        void StopWriting();

        /// <summary>
        /// Switching GPO port
        /// </summary>
        /// <param name="gpoNumber">GPO port number</param>
        /// <param name="status">True - turn on, false - turn off</param>
        void SetGPOState(int gpoNumber, bool status);
    }

    /// <summary>
    /// RFID-tag memory area
    /// </summary>
    public enum RfidServiceBankId
    {
        /// <summary>
        /// Members are stored and serialized as their numbers, so renumbering changes the meaning
        /// of values already sent or saved. A default-initialized RfidServiceFilter,
        /// RfidServiceReadBank or RfidServiceWriteBank holds RESERVED here, not None, because
        /// RESERVED is the zero value. Its contents are reported in RfidServiceTag.RESERVEDData.
        /// </summary>
        RESERVED = 0,
        /// <summary>
        /// The bank whose content RfidServiceTag reports as TagId.
        /// </summary>
        EPC = 1,
        /// <summary>
        /// The bank whose content RfidServiceTag reports as TIDData.
        /// </summary>
        TID = 2,
        /// <summary>
        /// The bank whose content RfidServiceTag reports as USERData.
        /// </summary>
        USER = 3,
        /// <summary>
        /// Lies outside the 0 to 3 range of the real banks, so it cannot be confused with one of
        /// them.
        /// </summary>
        None = 0xff
    }

    /// <summary>
    /// RFID-tag locking
    /// </summary>
    public enum RfidServiceLockPayload
    {
        /// <summary>
        /// Don't lock/unlock banks
        /// </summary>
        None = 0,
        /// <summary>
        /// Lock (write-protected) bank
        /// </summary>
        Lock = 1,
        /// <summary>
        /// Unlock bank
        /// </summary>
        Unlock = 2,
        /// <summary>
        /// Permanently lock (write-protected) bank
        /// </summary>
        Permalock = 3
    }

    /// <summary>
    /// The parameters for selecting tags to write/read. Tags must match all filters
    /// </summary>
    public struct RfidServiceFilter
    {
        /// <summary>
        /// Memory bank, in which the write operation takes place
        /// </summary>
        public RfidServiceBankId BankId { get; set; }
        /// <summary>
        /// Data to verify
        /// </summary>
        public byte[] Data { get; set; }
        /// <summary>
        /// Offset in data bits, where verification of tags begins
        /// </summary>
        public int OffsetInBits { get; set; }
        /// <summary>
        /// Length of data in bits for comparison to tags. If zero, the whole <b>Data</b> length will compared.
        /// </summary>
        public int LengthInBits { get; set; }
    }

    /// <summary>
    /// RFID-tag reading parameters
    /// </summary>
    public class RfidServiceReadCommand
    {
        /// <summary>
        /// Tag reading command Id
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// Access password to the tags being read. Needed only if tag is password-locked
        /// </summary>
        public uint AccessPassword { get; set; }
        /// <summary>
        /// Reading areas list. Data from these tag memory areas will be included to the reading command's response, even while a tag is read in a reading cycle.
        /// </summary>
        public RfidServiceReadBank[] Banks { get; set; }
        /// <summary>
        /// List of filters to find the specified tags. These filters are applied during reading cycle. The scanning reader returns found tags only.
        /// </summary>
        public RfidServiceFilter[] Filters { get; set; }
        /// <summary>
        /// RFID-reader search session number
        /// </summary>
        public int Session { get; set; }
    }

    /// <summary>
    /// Parameters for reading the memory area of an RFID tags at a time
    /// </summary>
    public struct RfidServiceReadBank
    {
        /// <summary>
        /// The tag memory area
        /// </summary>
        public RfidServiceBankId BankId { get; set; }
        /// <summary>
        /// Start offset in bits, where the reading starts
        /// </summary>
        public int OffsetInBits { get; set; }
        /// <summary>
        /// Read length in bits
        /// </summary>
        public int LengthInBits { get; set; }
    }

    /// <summary>
    /// RFID-tag parameters
    /// </summary>
    public class RfidServiceTag
    {
        /// <summary>
        /// Command ID hat initiated this tag reading
        /// </summary>
        public string CommandId { get; set; }
        /// <summary>
        /// content of the PC field of tag, hex-string
        /// </summary>
        public string PC { get; set; }
        /// <summary>
        /// content of the tag's EPC (actual or filtered), hex-string
        /// </summary>
        public string TagId { get; set; }
        /// <summary>
        /// Content of the TID field of the tag, hex-string
        /// </summary>
        public string TIDData { get; set; }
        /// <summary>
        /// Content of the USER memory field of the tag, hex-string
        /// </summary>
        public string USERData { get; set; }
        /// <summary>
        /// Content of the Reserced memory field of the tag, hex-string
        /// </summary>
        public string RESERVEDData { get; set; }
        /// <summary>
        /// Relative signal strength, dBm
        /// </summary>
        public int RSSI { get; set; }
        /// <summary>
        /// Number of antenna of the reader, that detects the tag
        /// </summary>
        public int AntennaId { get; set; }
    }

    /// <summary>
    /// RFID tag memory area record information
    /// </summary>
    public struct RfidServiceWriteBank
    {
        /// <summary>
        /// Area ID in RFID tag memory area
        /// </summary>
        public RfidServiceBankId BankId { get; set; }
        /// <summary>
        /// Data to be written
        /// </summary>
        public byte[] Data { get; set; }
        /// <summary>
        /// Offset in words in RFID tag memory area, where data should be writen
        /// </summary>
        public int OffsetInWords { get; set; }
        /// <summary>
        /// Lock area
        /// </summary>
        public RfidServiceLockPayload LockType { get; set; }
    }

    /// <summary>
    /// Parameters of tag writing operation
    /// </summary>
    public class RfidServiceWriteCommand
    {
        /// <summary>
        /// ID of the writing operation
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// Tag access password. Needed only if tag is password-locked
        /// </summary>
        public uint AccessPassword { get; set; }
        /// <summary>
        /// Array of areas to be written<br />
        /// Only the specified areas will be written. The remaining memory can be released
        /// </summary>
        public RfidServiceWriteBank[] Banks { get; set; }
        /// <summary>
        /// Array of filters to find the desired tags
        /// </summary>
        public RfidServiceFilter[] Filters { get; set; }
    }
}
