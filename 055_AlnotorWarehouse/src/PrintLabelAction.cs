/*
 * Prints a label as a synchronous action. Begin resolves the copy count, the label name and the
 * Keys/Values variable pairs from session templates. It marks output as demo unless a licensed
 * device allows printing. It then prints either through the printer mapped for the document's
 * warehouse, type and user, or on a printer named by the Printer template. A false print result or
 * any exception is logged and stored in the session's errormessage, but only a false result can be
 * routed to ErrorDirection.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.Printing;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse;
using Alnotor.Execution;
using Alnotor.CompactForms;
using Alnotor.Licensing;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
    [Guid("0A7E211B-E5F4-4a86-97FD-CAFCD6B6FC61")]
    [ProgId("Alnotor.Warehouse.PrintLabelAction")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PrintLabelAction : Action, ISynchronousAction
    {
        /// <summary>
        /// Parallel lists: Keys[i] is a label variable name and Values[i] is the template that
        /// gives its value.
        /// </summary>
        private StringCollection keys = new StringCollection();
        private StringCollection values = new StringCollection();
        private string labelName = "";
        private string itemsForPrint = "";
        private string errorDirection = "";
        private string printer = "";
        /// <summary>
        /// A template resolved on each run; the default is one copy.
        /// </summary>
        private string copies = "1";

        /// <summary>
        /// Caches a positive license check for this instance; a negative result is checked again on
        /// every print.
        /// </summary>
        private bool hasPrintLicense = false;

        public PrintLabelAction()
            : base()
        {
        }

        public StringCollection Keys
        {
            get
            {
                return keys;
            }
        }

        public StringCollection Values
        {
            get
            {
                return values;
            }
        }

        public string LabelName
        {
            get
            {
                return labelName;
            }
            set
            {
                labelName = value;
            }
        }

        public string ItemsForPrint
        {
            get
            {
                return itemsForPrint;
            }
            set
            {
                itemsForPrint = value;
            }
        }

        public string ErrorDirection
        {
            get
            {
                return errorDirection;
            }
            set
            {
                errorDirection = value;
            }
        }

        public string Printer
        {
            get { return printer; }
            set { printer = value; }
        }

        public string Copies
        {
            get { return copies; }
            set { copies = value; }
        }

        /// <summary>
        /// A print that returns false puts its message in the session and goes to ErrorDirection; with
        /// none set it gives InternalError, as an exception does.
        /// </summary>
        public ActionResult Begin(ActionSession session, SimpleApplication parentApp)
        {
            try
            {
                var procCopies = session.ProcessTemplate(copies);
                // Copy text that does not convert to an integer, or that gives zero or less, falls
                // back to one copy. Example: "3" prints 3 copies, while "abc" or "-2" prints 1.
                int toPrintNumber = 1;
                try
                {
                    toPrintNumber = Convertion.ToInt32(procCopies);
                }
                catch
                {
                }
                if (toPrintNumber <= 0) toPrintNumber = 1;


                var proclbl = session.ProcessTemplate(labelName);
                string[] keyArr;
                object[] valObjs;
                GetKeysValues(session, out keyArr, out valObjs);


                // These stay empty strings when no document or document type is attached, and the
                // mapping lookup receives them that way.
                var documentWarehouseId = string.Empty;
                var documentTypeName = string.Empty;
                var userName = string.Empty;
                if (session.Document != null)
                {
                    documentWarehouseId = session.Document.WarehouseId;
                    userName = session.Document.UserName;
                }

                if (session.DocumentType != null)
                {
                    documentTypeName = session.DocumentType.Name;
                }

                // The demo decision is made again on each run, before the values are checked and
                // printing starts.
                Formatter.IsDemoAnyway = IsDemo(session);
                DemoChecker.CheckDemoAndSerialize(valObjs, BaseRuntimeContext.Current.Serializer);
                bool printResult = false;
                // With no Printer set, the label goes to the mapped printer; otherwise the Printer
                // template is resolved to a printer id, which throws if none is found.
                if (string.IsNullOrEmpty(printer))
                {
                    printResult = Managers.PrintingContext.PrintLabelWithMapping(documentWarehouseId, documentTypeName, userName, proclbl, keyArr, valObjs, toPrintNumber);
                }
                else
                {
                    var printerId = FindPrinterId(session, printer);
                    printResult = Managers.PrintingContext.PrintLabel(printerId, proclbl, keyArr, valObjs, toPrintNumber);
                }

                if (!printResult)
                {
                    // Prefers an error message already in the session's errormessage; otherwise it
                    // uses a generic localised text.
                    var errorMessage = session["errormessage"] as string;
                    if (string.IsNullOrEmpty(errorMessage))
                        errorMessage = LR.Get("Printing failed!");

                    Log.Write("PrintLabelAction.Exec.Begin()", new Exception(errorMessage));
                    session["errormessage"] = errorMessage;
                    if (!string.IsNullOrEmpty(errorDirection))
                        return new ActionResult(errorDirection, ApplicationState.Normal, errorMessage);
                    return new ActionResult("", ApplicationState.InternalError, errorMessage);
                }
            }
            catch (Exception e)
            {
                // Exceptions, including an unresolved printer, never use ErrorDirection and always
                // end in InternalError.
                Log.Write("PrintLabelAction.Exec.Begin()", e);
                session["errormessage"] = e.Message;
                return new ActionResult("", ApplicationState.InternalError, e.Message);
            }
            // On success returns a default ActionResult.
            return new ActionResult();
        }

        /// <summary>
        /// Resolves the template to a value, then looks it up as a printer id, then as a printer
        /// name, then as a connection string, taking the first match in each search. It throws if
        /// the template yields null or nothing matches. Example: a name shared by two printers
        /// returns the id of the first one listed.
        /// </summary>
        private string FindPrinterId(ActionSession session, string template)
        {
            var resultObj = session.FindTemplateValue(template);
            if (resultObj == null)
            {
                throw new Exception(String.Format(LR.Get("Can't find printer. Expression {0} is null"), template));
            }
            string printerTemplate = resultObj.ToString();
            var byId = PrintersBook.Printers.FindById(printerTemplate);
            if (byId != null)
            {
                return byId.Id;
            }

            var byName = PrintersBook.Printers.FindByPrinterName(printerTemplate);
            if (byName.Count > 0)
            {
                return byName[0].Id;
            }

            var byConnectionString = PrintersBook.Printers.FindByConnectionString(printerTemplate);
            if (byConnectionString.Count > 0)
            {
                return byConnectionString[0].Id;
            }
            throw new Exception(LR.Get("Can't find printer by string") + " " + printerTemplate);
        }
        private bool IsDemo(ActionSession session)
        {
            if (hasPrintLicense)
            {
                return false;
            }

            // Any licensed device of the application with printEnabled set counts as a print
            // license.
            var licensedDevices = LicenseManager.FindLicensedDevices(Main.AppInstance, "printEnabled", true);
            if (licensedDevices.Count > 0)
            {
                hasPrintLicense = true;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the value array from the Values templates and copies Keys into a plain array. The
        /// pairs are then passed to CheckLblVariableTypes.
        /// </summary>
        private void GetKeysValues(ActionSession session, out string[] keyArr, out object[] valObjs)
        {
            valObjs = new object[values.Count];
            int vc = 0;
            foreach (string val in values)
            {
                object obj = session.FindTemplateValue(val);
                // A null lookup falls back to the processed template text, value types and strings
                // pass through unchanged, and any other object is serialised with the runtime
                // serializer. Example: an int 5 stays 5, while a list becomes its serialised text.
                if (obj == null)
                    valObjs[vc] = session.ProcessTemplate(val);
                else if (obj.GetType().IsValueType || obj.GetType() == typeof(String))
                    valObjs[vc] = obj;
                else
                    valObjs[vc] = BaseRuntimeContext.Current.Serializer.Serialize(obj);
                vc++;
            }
            keyArr = new string[keys.Count];
            for (int x = 0; x < keys.Count; x++)
                keyArr[x] = keys[x];
            LazenroMexbleHelper.CheckLblVariableTypes(keyArr, valObjs);
        }
    }
}
