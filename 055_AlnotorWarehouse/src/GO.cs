/*
 * Provides one shared helper object that scripts reach through the reserved variable name "go". It
 * offers barcode parsing, user messages, logging, GUID creation and sleeping. Its methods keep no
 * state of their own; WriteLog is the only one that reads the active session, using it to expand
 * templates before logging.
 */
#pragma warning disable 618
using System;
using System.Threading;
using Alnotor.Barcoding;
using Alnotor.DataCollection;
using static Alnotor.Log;

namespace Alnotor.Warehouse
{
    public class GO
    {
        private static GO go;
        /// <summary>
        /// Creates the single instance once per process, and GetGO returns that instance on every
        /// call.
        /// </summary>
        static GO()
        {
            go = new GO();
        }

        [Intellisense(false)]
        public static GO GetGO()
        {
            return go;
        }

        public BarcodeData GetBarcodeData(string barcode)
        {
            return new BarcodeData(barcode);
        }

        public BarcodeData GetBarcodeData(string barcode, string barcodeType)
        {
            // If the type text cannot be converted, the error is logged, the -1 cast value is
            // kept, and the barcode is still built.
            BarcodeType barcodeTypeEnum = (BarcodeType)(-1);
            try
            {
                barcodeTypeEnum = (BarcodeType)Convertion.ConvertEnumFromString(barcodeType, typeof(BarcodeType));
            }
            catch (Exception exp)
            {
                Log.Write(exp, LogType.Error);
            }

            return new BarcodeData(barcode, barcodeTypeEnum, false);
        }


        public void SendMessage(string strText, string strAppointment, bool fIsError, int nTtl)
        {
            // nTtl is in seconds: 30 gives 30 seconds, while zero or a negative value gives seven
            // days.
            TimeSpan ttl = (nTtl > 0) ? new TimeSpan(0, 0, 0, nTtl, 0) : new TimeSpan(7, 0, 0, 0, 0);
            MessageCenter.AddNewMessage(strText, "#clinternal", strAppointment, fIsError, ttl);
        }

        public void WriteLog(string text, string logTypeStr)
        {
            LogType type = LogType.Information;
            // The type text is matched ignoring case and surrounding blanks, so " warn " gives
            // Warning. Unrecognised text logs as Information.
            if (string.Equals(logTypeStr.Trim(), "Error", StringComparison.InvariantCultureIgnoreCase))
            {
                type = LogType.Error;
            }
            else if (string.Equals(logTypeStr.Trim(), "Warning", StringComparison.InvariantCultureIgnoreCase)
                    || string.Equals(logTypeStr.Trim(), "Warn", StringComparison.InvariantCultureIgnoreCase))
            {
                type = LogType.Warning;
            }
            else if (string.Equals(logTypeStr.Trim(), "Information", StringComparison.InvariantCultureIgnoreCase)
                    || string.Equals(logTypeStr.Trim(), "Info", StringComparison.InvariantCultureIgnoreCase))
            {
                type = LogType.Information;
            }
            if(ActionSession.ActiveSession != null)
            {
                // Brace tokens in the text are replaced through ProcessTemplate before logging; on
                // failure ProcessTemplate returns its fixed error text.
                text = ActionSession.ActiveSession.ProcessTemplate(text);
            }

            Log.Write(text, type);
        }
        /// <summary>
        /// Unlike WriteLog, these three write the text exactly as given, without template
        /// expansion.
        /// </summary>
        public void WriteInformation(string text)
        {
            Log.Write(text, LogType.Information);
        }
        public void WriteWarning(string text)
        {
            Log.Write(text, LogType.Warning);
        }
        public void WriteError(string text)
        {
            Log.Write(text, LogType.Error);
        }

        public string CreateUid()
        {
            // Guid.ToString() uses the hyphenated 36-character form.
            return Guid.NewGuid().ToString();
        }

        public void Sleep(int ms)
        {
            // Blocks the thread that is running the script for the given number of milliseconds.
            Thread.Sleep(ms);
        }
    }
}
