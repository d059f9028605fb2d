using System;

namespace Alnotor
{
    /// <summary>
    /// Wraps an exception with extra text for the log; Log writes AdditionalInfo and then describes
    /// the wrapped exception.
    /// </summary>
    public class AdvancedLogInfoException : Exception
    {
        public AdvancedLogInfoException(string additionalInfo, Exception innerException)
            : base(innerException != null ? innerException.Message : additionalInfo, innerException)
        {
            AdditionalInfo = additionalInfo;
        }

        public string AdditionalInfo { get; private set; }
    }
}
