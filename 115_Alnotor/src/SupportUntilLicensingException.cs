/*
 * Licensing error that records the support end date it concerns, so a handler can report or
 * compare that date. Both constructors pass the message, and optionally a tag, to the base and set
 * UntilDate, which is read-only afterwards.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.Warehouse;

namespace Alnotor
{
    namespace Licensing
    {
        [ComVisible(false)]
        public class SupportUntilLicensingException : LicensingException
        {
            public SupportUntilLicensingException(
                DateTime untilDate,
                string message) : base(message)
            {
                this.UntilDate = untilDate;
            }

            public SupportUntilLicensingException(
                DateTime untilDate,
                string message,
                object tag) : base(message, tag)
            {
                this.UntilDate = untilDate;
            }

            public DateTime UntilDate { get; private set; }
        }
    }
}
