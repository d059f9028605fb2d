namespace Alnotor.Licensing
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Raised when a license's support period has ended; UntilDate carries the date it ended on.
    /// </summary>
    [ComVisible(false)]
    public class SupportUntilLicensingException : LicensingException
    {
        public SupportUntilLicensingException(DateTime untilDate, string message)
            : base(message)
        {
            this.UntilDate = untilDate;
        }

        /// <param name="tag">Usually this would be the instance of the licensing class that caused the problem</param>
        public SupportUntilLicensingException(DateTime untilDate, string message, object tag)
            : base(message, tag)
        {
            this.UntilDate = untilDate;
        }

        /// <summary>
        /// Set only by the constructors, so it cannot change after the exception is thrown.
        /// </summary>
        public DateTime UntilDate { get; private set; }
    }
}
