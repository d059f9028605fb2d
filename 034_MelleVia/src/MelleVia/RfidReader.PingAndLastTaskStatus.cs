/*
 * Gives RfidReader a settable Ping instance and a stored RfidReaderStatus, each kept in a private
 * field.
 */
using MelleVia.Configuration;
using System.Net.NetworkInformation;

namespace MelleVia
{
    partial class RfidReader
    {
        Ping ping;
        RfidReaderStatus lastTaskStatus;

        public Ping Ping
        {
            get
            {
                return ping;
            }
            set
            {
                ping = value;
            }
        }


        /// <summary>
        /// Both setters store whatever they are given, with no checks or change notification, so
        /// these values change only when a caller assigns them.
        /// </summary>
        public RfidReaderStatus LastTaskStatus
        {
            get
            {
                return lastTaskStatus;
            }
            set
            {
                lastTaskStatus = value;
            }
        }

    }
}
