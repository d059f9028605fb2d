/*
 * Exposes a Debugger instance as a web service so a remote client can drive it. Methods that
 * receive objects take XML text and rebuild the object with DataExchanging.LoadObjectFromString,
 * rejecting text of the wrong type. They then pass the object to the Debugger, and on any failure
 * they log it and rethrow so the caller still sees the fault. Methods that return objects
 * serialize the Debugger's result with DataExchanging.SaveObjectToString. Keys, barcodes and stop
 * or pause commands are passed straight through without logging.
 */
using System;

namespace Alnotor.Warehouse.Compact
{
	[System.Web.Services.WebService(Namespace = "http://alnotor.ru/DebugService")]
	public class DebugService
	{
        public DebugService(Debugger debugger)
		{
            // Every method uses debugger without checking it, so a null one is refused at
            // construction.
            if (debugger == null) throw new ArgumentNullException("debugger");
            this.debugger = debugger;
		}

        /// <summary>
        /// Set once in the constructor and shared by all web methods of this instance.
        /// </summary>
        private Debugger debugger;

        [System.Web.Services.WebMethod]
        public bool CheckConnection()
        {
            // Always returns true, because a call that completes is itself the connectivity check.
            return true;
        }

        [System.Web.Services.WebMethod]
        public void SetDebugDocument(string debugDocumentXml)
        {
            try
            {
                Document document = DataExchanging.LoadObjectFromString(debugDocumentXml) as Document;
                // The 'as' cast yields null for XML that describes another type, which is reported
                // as invalid input together with the received text.
                if (document == null) throw new ArgumentException("Invalid debugDocumentXml: " + debugDocumentXml);
                
                this.debugger.SetDebugDocument(document);
            }
            catch (Exception exp)
            {
                Log.Write("DebugService.SetDebugDocument function", exp);
                // The bare throw keeps the original stack trace after the entry is logged.
                throw;
            }
        }

        [System.Web.Services.WebMethod]
        public void SetChangedAction(string actionXml)
        {
            try
            {
                // Same pattern as SetDebugDocument, but the text must describe an Action, which
                // replaces the Debugger's current copy through UpdateAction.
                Action action = DataExchanging.LoadObjectFromString(actionXml) as Action;
                if (action == null) throw new ArgumentException("Invalid actionXml: " + actionXml);
                
                this.debugger.UpdateAction(action);
            }
            catch (Exception exp)
            {
                Log.Write("DebugService.SetChangedCurrentAction function", exp);
                throw;
            }
        }

        [System.Web.Services.WebMethod]
        public void UploadDebugDocument(string documentXml)
        {
            try
            {
                Document document = DataExchanging.LoadObjectFromString(documentXml) as Document;
                if (document == null) throw new ArgumentException("Invalid documentXml: " + documentXml);
                
                this.debugger.UploadDebugDocument(document);
            }
            catch (Exception exp)
            {
                Log.Write("DebugService.UploadDebugDocument function", exp);
                throw;
            }
        }

        [System.Web.Services.WebMethod]
        public void UploadSession(string sessionXml)
        {
            try
            {
                // The session arrives as one serialized SessionPairCollection, not as separate
                // pairs.
                SessionPairCollection session = DataExchanging.LoadObjectFromString(sessionXml) as SessionPairCollection;
                if (session == null) throw new ArgumentException("Invalid sessionXml: " + sessionXml);

                this.debugger.UploadSession(session);
            }
            catch (Exception exp)
            {
                Log.Write("DebugService.UploadSession function", exp);
                throw;
            }
        }

        [System.Web.Services.WebMethod]
        public void SendKey(int keyData, bool alt, bool shift, bool cntrl)
        {
            // keyData is cast directly to a Keys value, and each true flag ORs in its modifier.
            // For example, any key code with shift true gives that key | Keys.Shift.
            System.Windows.Forms.Keys inputKey = (System.Windows.Forms.Keys)keyData;
            if (alt) inputKey = inputKey | System.Windows.Forms.Keys.Alt;
            if (shift) inputKey = inputKey | System.Windows.Forms.Keys.Shift;
            if (cntrl) inputKey = inputKey | System.Windows.Forms.Keys.Control;
            
            // The combined value is wrapped in KeyEventArgs so the Debugger receives it in the
            // same form as local keyboard input.
            System.Windows.Forms.KeyEventArgs e = new System.Windows.Forms.KeyEventArgs(inputKey);

            this.debugger.RecieveKey(e);
        }

        [System.Web.Services.WebMethod]
        public void SendBarcode(string barcode)
        {
            this.debugger.RecieveBarcode(barcode);
        }

        [System.Web.Services.WebMethod]
        public void StopDebugging()
        {
            this.debugger.StopDebugging();
        }

        [System.Web.Services.WebMethod]
        public void ResetPause()
        {
            this.debugger.ResetPause();
        }

        [System.Web.Services.WebMethod]
        public string FindByTemplate(string template)
        {
            object obj = debugger.FindByTemplate(template);
            // The found object is returned in serialized form, whatever its type.
            return DataExchanging.SaveObjectToString(obj);
        }

        [System.Web.Services.WebMethod]
        public string GetSessionValues()
        {
            SessionPairCollection session = this.debugger.GetSessionValues();
            // Returns a snapshot of the current session values as one serialized string.
            return DataExchanging.SaveObjectToString(session);
        }

        [System.Web.Services.WebMethod]
        public string GetClientVersion()
        {
            // Reports the version of the assembly that defines this instance's runtime type.
            return base.GetType().Assembly.GetName().Version.ToString();
        }       
    }
}
