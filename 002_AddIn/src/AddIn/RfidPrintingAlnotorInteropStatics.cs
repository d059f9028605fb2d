using MelleVia.Printing.DataAccess;
using System;

namespace AddIn
{
    public class RfidPrintingAlnotorInteropStatics : AlnotorInteropStatics
    {
        /// <summary>
        /// Mirrors RFIDPrintingApi.DetailedLog, which VelvaVik's static constructor turns on only
        /// in DEBUG builds.
        /// </summary>
        public override bool DetailedLog
        {
            get
            {
                return RFIDPrintingApi.DetailedLog;
            }
        }
        public override void SetStaticException(Exception ex)
        {
            
        }
    }
}
