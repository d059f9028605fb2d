/*
 * Prints a label for a warehouse document, either on a locally resolved printer device or, when
 * none resolves, by sending key/value pairs through DataExchanging. Keys and Values are parallel
 * collections of names and template expressions. GetKeysValues resolves each expression against
 * the Session, and Print binds them into a temporary scope that fills a LabelTemplate before the
 * text goes to the device. Begin runs print attempts in a retry loop that finishes the action,
 * jumps to ErrorDirection, or asks the user to try again. A license check per document type
 * switches the formatter into demo mode and warns once across all instances, while StackCall holds
 * one of two callbacks to replay later with stored arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Stores one deferred call, either a parameterless action or a FillModelListBox callback with
    /// the model list and printer device to pass it, plus two flags the caller reads back.
    /// </summary>
    class StackCall
    {
        internal delegate void StackCallAction();

        internal delegate bool FillModelListBox(List<string> models, Alnotor.Printing.IPrinterDevice printerDevice);

        private StackCallAction action { get; set; }

        private FillModelListBox fillModelListBox { get; set; }

        /// <summary>
        /// Stays null when the second constructor receives null models; otherwise it holds a copy
        /// made by ToList, so later changes to the caller's list are not seen.
        /// </summary>
        private List<string> models = null;
        private Alnotor.Printing.IPrinterDevice printerDevice;

        /// <summary>
        /// Данный признак необходим, чтобы определить вернуться
        /// на форму выбора модели принтера или форму выбора принтера.
        /// После выполнения вызовов, идущих до StackCall, данный признак
        /// устанавливается в позицию, которая говорит о том, что
        /// мы вернулись на форму выбора принтера.
        /// </summary>
        internal bool isSelectedPrinterModel { get; set; }

        internal bool flFillModels { get; set; }

        /// <summary>
        /// Конструктор для вызова формы принтера
        /// или формы выбора моделей.
        /// </summary>
        public StackCall(bool isSelectedPrinterModel, bool flFillModels, StackCallAction action)
        {
            this.isSelectedPrinterModel = isSelectedPrinterModel;
            this.flFillModels = flFillModels;
            this.action = action;
            fillModelListBox = null;
        }

        /// <summary>
        /// Конструктор для вызова формы принтера
        /// или формы выбора моделей.
        /// </summary>
        public StackCall(bool isSelectedPrinterModel, bool flFillModels, List<string> models,
                            Alnotor.Printing.IPrinterDevice printerDevice, FillModelListBox action)
        {
            this.isSelectedPrinterModel = isSelectedPrinterModel;
            this.flFillModels = flFillModels;
            // Clearing action here makes CallAction take the fillModelListBox branch.
            this.action = null;
            this.fillModelListBox = action;
            this.printerDevice = printerDevice;
            if (models != null)
            {
                this.models = models.ToList();
            }
        }

        /// <summary>
        /// Runs the stored action when there is one; otherwise it calls fillModelListBox with the
        /// stored models and device and discards its bool result.
        /// </summary>
        internal void CallAction()
        {
            if (action != null)
                action();
            else
                fillModelListBox(models, printerDevice);
        }
    }

    public class PrintLabelAction : Action, IPrintAction
    {
        /// <summary>
        /// Static, so the demo-mode warning in CheckPrint appears at most once across all
        /// instances, not once per action.
        /// </summary>
        private static bool alreadyShowAboutDemo;
        /// <summary>
        /// Document type names already found licensed; only successful checks are cached, so a
        /// failed check is asked again on the next print.
        /// </summary>
        private HashSet<string> printLicenseOK = new HashSet<string>();

        /// <summary>
        /// Label variable names; entry i pairs with entry i of values by index.
        /// </summary>
        private StringCollection keys = new StringCollection();
        /// <summary>
        /// Template expressions resolved through the Session at print time, not literal values.
        /// </summary>
        private StringCollection values = new StringCollection();

        /// <summary>
        /// Template naming the items handed to a PrinterBase; when it does not resolve to an
        /// IEnumerable, Begin prints without items.
        /// </summary>
        private string itemsForPrint = "";
        private string labelName = "";
        /// <summary>
        /// Template resolved by the printer factory; when empty and no device resolves, Begin
        /// prints through PrintLabelWithMapping.
        /// </summary>
        private string printer = "";

        /// <summary>
        /// When non-empty, any failure finishes the action toward this direction instead of showing
        /// the retry prompt.
        /// </summary>
        private string errorDirection = "";

        /// <summary>
        /// Template for the copy count; Begin falls back to 1 when it is empty or does not convert.
        /// </summary>
        private string copies = "1";

        public PrintLabelAction()
        {
        }

        public override bool IsModifyData { get => false; }

        /// <summary>
        /// Copies the rows of a GeneralRowCollection into a new RowCollection in enumeration order,
        /// so GetKeysValues can serialize a plain RowCollection for server printing.
        /// </summary>
        internal static RowCollection GetRowsFromGeneralRowCollection(RowCollection.GeneralRowCollection grc)
        {
            var res = new RowCollection();
            foreach (Row row in grc)
            {
                res.Add(row);
            }

            return res;
        }

        /// <summary>
        /// Flattens each DocumentItem into a Row: the fixed properties are written first under
        /// their property names, then each custom field from item.Fields under its FieldName. An
        /// empty collection gives an empty RowCollection.
        /// </summary>
        private RowCollection GetRowsFromDocumentItemCollection(DocumentItemCollection grc)
        {
            var res = new RowCollection();
            foreach (DocumentItem item in grc)
            {
                var currentRow = new Row();

                currentRow.SetField("Uid", item.Uid);
                currentRow.SetField("CreatedBy", item.CreatedBy);
                currentRow.SetField("ProductId", item.ProductId);
                currentRow.SetField("DeclaredQuantity", item.DeclaredQuantity);
                currentRow.SetField("CurrentQuantity", item.CurrentQuantity);
                currentRow.SetField("FirstStorageId", item.FirstStorageId);
                currentRow.SetField("SecondStorageId", item.SecondStorageId);
                currentRow.SetField("FirstStorageBarcode", item.FirstStorageBarcode);
                currentRow.SetField("SecondStorageBarcode", item.SecondStorageBarcode);
                currentRow.SetField("PackingId", item.PackingId);
                currentRow.SetField("ProductName", item.ProductName);
                currentRow.SetField("ProductMarking", item.ProductMarking);
                currentRow.SetField("ProductBarcode", item.ProductBarcode);
                currentRow.SetField("PackingName", item.PackingName);
                currentRow.SetField("PackingUnitsQuantity", item.PackingUnitsQuantity);
                currentRow.SetField("SSCC", item.SSCC);
                currentRow.SetField("RegisteredDate", item.RegisteredDate);
                currentRow.SetField("RegistrationDate", item.RegistrationDate);
                currentRow.SetField("ExpiredDate", item.ExpiredDate);
                currentRow.SetField("Overload", item.Overload);
                currentRow.SetField("Underload", item.Underload);
                currentRow.SetField("UnderloadedOrOverloaded", item.UnderloadedOrOverloaded);
                currentRow.SetField("RemainsQuantity", item.RemainsQuantity);
                currentRow.SetField("LastEditBy", item.LastEditBy);
                foreach (FieldValue field in item.Fields)
                {
                    currentRow.SetField(field.FieldName, field.Value);
                }

                res.Add(currentRow);
            }

            return res;
        }

        /// <summary>
        /// Builds the arrays sent with a label: valObjs from the resolved values and keyArr copied
        /// from keys. Each array is sized from its own collection, so their lengths match only if
        /// Keys and Values were filled in pairs.
        /// </summary>
        public void GetKeysValues(out string[] keyArr, out object[] valObjs, bool forServerPrint)
        {
            valObjs = new object[values.Count];

            var pos = 0;
            foreach (string valueKey in values)
            {
                var val = Session.FindTemplateValue(valueKey);
                // A template that finds no value, or whose value is a string equal to the
                // expression itself, is rendered to text instead; a template resolving to a number
                // or collection keeps that object.
                if (val == null || (!string.IsNullOrEmpty(valueKey) && valueKey.Equals(val)))
                    valObjs[pos++] = Session.ProcessTemplateToString(valueKey);
                else
                {
                    if (forServerPrint)
                    {
                        // Row-like collections are first turned into a RowCollection so the
                        // serializer receives one known type.
                        if (val is RowCollection.GeneralRowCollection)
                        {
                            val = GetRowsFromGeneralRowCollection((RowCollection.GeneralRowCollection)val);
                        }
                        else if (val is DocumentItemCollection)
                        {
                            val = this.GetRowsFromDocumentItemCollection((DocumentItemCollection)val);
                        }
                    }
                    // For server printing, every reference type other than string is serialized;
                    // value types, strings, and all values when forServerPrint is false pass
                    // through unchanged.
                    if (forServerPrint && !val.GetType().IsValueType && val.GetType() != typeof(string))
                        valObjs[pos++] = DataExchanging.Serializer.Serialize(val);
                    else
                        valObjs[pos++] = val;
                }
            }

            keyArr = new string[keys.Count];

            for (int i = 0; i < keys.Count; i++)
                keyArr[i] = keys[i];

            Alnotor.Printing.LazenroMexbleHelper.CheckLblVariableTypes(keyArr, valObjs);
        }

        /// <summary>
        /// Returns the variable names and hands back the raw value templates through valuesRes;
        /// unlike GetKeysValues, nothing is looked up in the Session.
        /// </summary>
        public string[] GetKeys(out string[] valuesRes)
        {
            valuesRes = new string[values.Count];

            for (int i = 0; i < values.Count; i++)
                valuesRes[i] = values[i];

            string[] keyArr = new string[keys.Count];

            for (int i = 0; i < keys.Count; i++)
                keyArr[i] = keys[i];

            return keyArr;
        }

        /// <summary>
        /// Each pass of the loop is one print attempt; the loop repeats only when the user answers
        /// Yes to the retry prompt, and every other outcome ends with break.
        /// </summary>
        public override void Begin()
        {
            int stage = 0;

            while (true)
            {
                try
                {
                    // Pumps pending window messages so the wait cursor is displayed before
                    // printing starts.
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    System.Windows.Forms.Application.DoEvents();

                    stage++;

                    // All templates are resolved inside the loop, so a retry sees any Session
                    // changes made in between.
                    var copiesString = (string)Session.ProcessTemplate(copies);

                    int copiesCount = 1;

                    if (!string.IsNullOrEmpty(copiesString))
                    {
                        try
                        {
                            // Conversion errors are swallowed and the count stays 1: "3" gives 3,
                            // "abc" gives 1.
                            copiesCount = Convert.ToInt32(copiesString);
                        }
                        catch
                        {
                        }
                    }

                    var labelNameString = (string)Session.ProcessTemplate(labelName);

                    // Null when the template finds nothing or the value is not enumerable.
                    var activeItems = Session.FindTemplateValue(this.itemsForPrint, true) as System.Collections.IEnumerable;

                    object printerObj = null;
                    var flag = false;

                    // printerObj comes back from the same call and is used below when no local
                    // device is returned.
                    var printerLocal = Alnotor.Printing.PrinterFactory.Default.GetPrinter(Session, printer, out printerObj);
                    if (printerLocal != null)
                    {
                        // PrinterBase instances print themselves, with the items when available;
                        // other device types go through the static PrinterBase.Print.
                        if (printerLocal is Alnotor.Printing.PrinterBase)
                        {
                            var printerBase = (Alnotor.Printing.PrinterBase)printerLocal;
                            if (activeItems == null)
                                flag = printerBase.Print(labelNameString, copiesCount, this);
                            else
                                flag = printerBase.Print(labelNameString, copiesCount, this, activeItems);
                        }
                        else
                            flag = Alnotor.Printing.PrinterBase.Print(printerLocal, labelNameString, copiesCount, this);
                    }
                    else
                    {
                        // No local device: values are resolved with forServerPrint false and
                        // passed to DataExchanging.
                        string[] keyArr;
                        object[] valObjs;
                        this.GetKeysValues(out keyArr, out valObjs, false);

                        DemoChecker.CheckDemoAndSerialize(valObjs, DataExchanging.Serializer);

                        // An empty Printer template prints by the document type's mapping,
                        // otherwise printerObj's text names the target. If Printer is set but
                        // printerObj is null, neither call runs and flag stays false, which counts
                        // as a failure.
                        if (String.IsNullOrEmpty(printer))
                        {
                            flag = DataExchanging.PrintLabelWithMapping(Session.DocumentType.Name, labelNameString, keyArr, valObjs, copiesCount);
                        }
                        else if (printerObj != null)
                        {
                            flag = DataExchanging.PrintLabel(printerObj.ToString(), labelNameString, keyArr, valObjs, copiesCount);
                        }
                    }

                    // Cleared after every attempt so the demo flag does not carry into later
                    // formatting.
                    CompactForms.Formatter.IsDemoAnyway = false;

                    // On failure with an ErrorDirection the action ends there; otherwise the
                    // Session message, or a generic one, is thrown into the catch below, which
                    // logs it and offers a retry.
                    if (!flag && !flag)
                    {
                        if (!string.IsNullOrEmpty(errorDirection))
                        {
                            OnFinished(errorDirection);
                            break;
                        }

                        var error = Session["ErrorMessage"] as string;
                        if (String.IsNullOrEmpty(error))
                            throw new Exception(Alnotor.LR.Get("Printing failed!"));

                        throw new Exception(error);
                    }

                    OnFinished();
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                    Log.Write("PrintLabelAction.Begin()", ex);

                    // Stored before the prompt, whose text refers to ErrorMessage.
                    Session["ErrorMessage"] = ex.Message;

                    // Checked here too because exceptions raised by the printing calls themselves
                    // reach this point, not only the one thrown above.
                    if (!string.IsNullOrEmpty(errorDirection))
                    {
                        OnFinished(errorDirection);
                        break;
                    }

                    AudioPlayer.PlayError();
                    Baloon.CloseBaloon();
                    GO.GetGO().HideWaitMessage();

                    // Button2, No, is the default, so accepting the default ends the action rather
                    // than retrying.
                    if (CompactForms.MessageBox.Show("{CDATA(ErrorMessage)}<hr/>" + Alnotor.LR.Get("Try again?"), "",
                                           System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk,
                                           System.Windows.Forms.MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes)
                    {
                        // errorDirection is empty here, since a non-empty value breaks out above.
                        OnFinished(errorDirection);
                        break;
                    }

                    // Retries the whole attempt from the top of the loop.
                    continue;
                }

                break;
            }
        }

        /// <summary>
        /// Maps a printer template to a device: a PrinterBase value is used as is, a string is
        /// looked up by name and a WirelessDeviceView by its Url, both through PrinterFactory. Any
        /// other value type gives null, as does a template that finds nothing, which is also
        /// logged.
        /// </summary>
        private IStreamDevice GetPrinter(string printerTempl, out object printerObj)
        {
            IStreamDevice printer = null;
            printerObj = Session.FindTemplateValue(printerTempl);
            if (printerObj == null)
            {
                Log.Write("GetPrinter can't find template value " + printerTempl);
                return null;
            }

            if (printerObj is Alnotor.Printing.PrinterBase)
            {
                printer = printerObj as Alnotor.Printing.PrinterBase;
            }
            else if (printerObj is string)
                printer = Alnotor.Printing.PrinterFactory.Default.GetPrinter((string)printerObj);
            else if (printerObj is WirelessDeviceView)
                printer = Alnotor.Printing.PrinterFactory.Default.GetPrinter((printerObj as WirelessDeviceView).Url);

            return printer;
        }

        /// <summary>
        /// Fills a label template for the given device and prints it. Returns false after showing
        /// an error when the printer is null or no template is found, true after printing;
        /// exceptions are logged and rethrown.
        /// </summary>
        internal bool Print(Alnotor.Printing.IPrinterDevice printer, string labelName, string[] keys, object[] values, int copiesCount)
        {
            try
            {
                if (printer == null)
                {
                    Baloon.ShowErrorAnyway(Alnotor.LR.Get("Printing error: printer not connected"));
                    return false;
                }

                // The device is prepared before PrinterModel is read, and the model is passed to
                // the template lookup.
                printer.PrepareBeforePrinting();
                string printerModel = printer.PrinterModel;
                LabelTemplate labelTemplate = LabelTemplate.GetTemplate(labelName, printer.Name, printerModel);
                if (labelTemplate == null)
                {
                    string errorMsg;
                    // The message names where the label was sought: the model's subfolder and the
                    // base folder when the model has a directory, the base folder alone when it
                    // has none, and the printer name when the model is unknown.
                    if (printerModel != null)
                    {
                        string printerModelDir = Alnotor.Printing.PrintHelper.GetPrinterModelDirectory(printerModel);
                        if (printerModelDir != null)
                            errorMsg = string.Format(Alnotor.LR.Get("Label '{1}' not found in folder '{0}' or in folder '{2}'"),
                                                     PathConfiguration.LabelTemplatesPath + "\\" + printerModelDir, labelName,
                                                     PathConfiguration.LabelTemplatesPath);
                        else
                            errorMsg = string.Format(Alnotor.LR.Get("Label '{1}' not found in folder '{0}'."), PathConfiguration.LabelTemplatesPath,
                                                     labelName);
                    }
                    else
                        errorMsg = string.Format(Alnotor.LR.Get("Label '{1}' not found for printer '{0}'."), printer.Name, labelName);
                    Alnotor.Log.Write(errorMsg);
                    Session["ErrorMessage"] = errorMsg;

                    Baloon.ShowErrorAnyway(errorMsg);
                    return false;
                }

                Session["bthlblqty"] = copiesCount;

                // Sets Formatter.IsDemoAnyway from the license before the label text is generated;
                // the finally below clears it even if generation or printing throws.
                this.CheckPrint();

                try
                {
                    Alnotor.Parsing.ILocalScope globalScope = null;
                    // Variables are bound only when both arrays exist and have equal length;
                    // otherwise GetLabel gets a null scope. For example, 3 keys with 2 values bind
                    // nothing.
                    if (keys != null && values != null && keys.Length == values.Length)
                    {
                        // A temporary scope over the active session holding each key with the
                        // value at the same index.
                        ActionSessionTemp production = new ActionSessionTemp(ActionSession.ActiveSession, keys);
                        for (int i = 0; i < keys.Length; i++)
                            production.SetVariableValue(keys[i], values[i]);

                        globalScope = production;
                    }

                    string label = labelTemplate.GetLabel(globalScope);

                    printer.Print(label);
                }
                finally
                {
                    Formatter.IsDemoAnyway = false;
                }
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write(Alnotor.LR.Get("Printing error"), ex);
                throw;
            }

            return true;
        }

        #region IPrintAction Members

        /// <summary>
        /// Lets printers write into this action's Session through the interface.
        /// </summary>
        void IPrintAction.SetSessionValue(string key, object value)
        {
            Session[key] = value;
        }

        #endregion
        /// <summary>
        /// Decides demo mode for the next label; the first time demo mode is chosen, it plays an
        /// error sound and shows the license warning.
        /// </summary>
        public void CheckPrint()
        {
            Formatter.IsDemoAnyway = !CheckLicense();
            if (Formatter.IsDemoAnyway && !alreadyShowAboutDemo)
            {
                alreadyShowAboutDemo = true;
                AudioPlayer.PlayError();
                CompactForms.MessageBox.Show(LR.Get("Mobile Printing License not found! Labels will be printed in <b>DEMO mode</b>!"));
            }
        }

        /// <summary>
        /// Checks printing rights for the current document type, using an empty name when there is
        /// none.
        /// </summary>
        private bool CheckLicense()
        {
            var docType = DocumentType;
            var docTypeName = docType == null ? "" : docType.Name;

            // A cache hit skips asking MainApp again for a type this instance already found
            // licensed.
            if (printLicenseOK.Contains(docTypeName))
                return true;

            try
            {
                // An exception here is logged and treated as unlicensed, which means demo mode and
                // no abort.
                // The client's own licence answer (MainApp.CheckLicense): "" when the type is licensed here.
                if (MainApp.CheckLicense(docTypeName, false) == "")
                {
                    printLicenseOK.Add(docTypeName);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write(Alnotor.LR.GetLog("Мобильная печать не разрешена по условиям лицензии"), ex);
            }

            return false;
        }

        /// <summary>
        /// Returns the live collection, so callers add names directly; GetKeys and GetKeysValues
        /// copy it at call time.
        /// </summary>
        public StringCollection Keys { get { return keys; } }

        public StringCollection Values { get { return values; } }

        public string ItemsForPrint { get { return itemsForPrint; } set { itemsForPrint = value; } }

        public string LabelName { get { return labelName; } set { labelName = value; } }

        public string Printer { get { return printer; } set { printer = value; } }

        public string ErrorDirection { get { return errorDirection; } set { errorDirection = value; } }

        public string Copies { get { return copies; } set { copies = value; } }

        /// <summary>
        /// Calls CloseAll on PrinterFactory.Default, the same factory Begin resolves printers from.
        /// </summary>
        protected override void DisposeInternalResources()
        {
            Alnotor.Printing.PrinterFactory.Default.CloseAll();
        }
    }
}
