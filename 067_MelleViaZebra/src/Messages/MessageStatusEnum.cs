namespace MelleVia.Zebra.Messages
{
    /// <summary>
    /// Message statuses.
    /// </summary>
    public enum MessageStatusEnum
    {
        /// <summary>
        /// If the ReaderDevice is not in passive Read mode, and the Client sends an RFID operation message to the ReaderDevice, 
        /// the ReaderDevice will accept it and send a Sended status. This indicates that it is sending the Client the results of 
        /// the requested action.
        /// </summary>
        Sended,
        /// <summary>
        /// If the ReaderDevice is in passive Read mode, and the Client sends an RFID operation message to the ReaderDevice,
        /// the ReaderDevice will accept it and send a Confirmed status. This indicates that the ReaderDevice is in passive Read 
        /// mode, it has begun the requested automatic action, and it will eventually send the Client an InventoryTag status message.
        /// </summary>
        Confirmed,
        /// <summary>
        /// If a ReaderDevice does not respond to a Client request within the expected amount of time, the Client will indicate 
        /// a TimeOut.
        /// </summary>
        TimeOut,

        /// <summary>
        /// Members without comments continue the implicit numbering after TimeOut, so Started is 3,
        /// Stoped 4 and Error 5. Any value stored or sent as a number depends on this order, and a
        /// default status reads as Sended.
        /// </summary>
        Started,
        Stoped,
        Error
    }
}
