/*
 * Publishes label printing as ASMX web methods. InitializeService must run once first: it loads
 * the application instance, builds and loads the service's Web.config, re-initializes logging and
 * sets the main paths. The direct methods take a template file or template code, format it with an
 * ILabelFormatter and send the result over a socket to a printer listed in the "printers" section.
 * PrintLabelFromXml renders text labels through RawPrinter and hands other label types to
 * ThreadPrint, one print at a time under a static lock. Incoming strings that hold XML are first
 * deserialized with the shared serializer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing.Printing;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.Common;
using Alnotor.DataCollection.Xml;
using Alnotor.Infrastructure;
using Alnotor.Parsing;
using Alnotor.Printing.Commands;
using Alnotor.Warehouse;

namespace Alnotor.ZalvaVik.Printing
{
    [WebService(Namespace = "http://alnotor.ru/EasyWarehousePrinting")]
    public class PrintingService : System.Web.Services.WebService
    {
        /// <summary>
        /// Shared by every request. The static constructor registers the assembly of InvokeArgs
        /// with its type provider before any instance exists, so deserialized values can include
        /// the InvokeArgs records that GetDataForMulti casts to.
        /// </summary>
        private static XmlSerializer xml;
        public PrintingService()
        {
            //CODEGEN: Этот вызов требуется для поддержки конструктора Web Services Designer.
            InitializeComponent();
        }

        static PrintingService()
        {
            xml = WarehouseModel.Serializer;
            xml.TypeProvider.AddAssembly(typeof(InvokeArgs).Assembly);
        }

        /// <summary>
        /// Returns true only for non-empty strings that begin with the XML declaration or with the
        /// other fixed prefix, and the comparison is case-sensitive.
        /// </summary>
        public static bool IsSerializedString(string str)
        {
            if (string.IsNullOrEmpty(str))
                return false;
            if (str.StartsWith("<?xml") || str.StartsWith("H4s"))
                return true;
            return false;
        }

        /// <summary>
        /// Returns null for a null or empty string, and also when deserialization throws after the
        /// failing text is logged. Callers therefore cannot tell bad input from no input by the
        /// result alone.
        /// </summary>
        internal static object LoadObjectFromString(string objectXml)
        {
            try
            {
                if (string.IsNullOrEmpty(objectXml))
                    return null;
                return xml.Deserialize(objectXml);

            }
            catch (Exception ex)
            {
                Log.Write("Не удалось десериализовать строку " + objectXml, ex);
                return null;
            }
        }

        private IContainer components = null;
        ILabelFormatter labelFormatter;
        private const string DEFAULT_CONFIG_FILE_NAME = "PrintingServiceWeb.config";
        /// <summary>
        /// Set once by InitializeService while holding _lockInst; once it is non-null, later
        /// initialization calls return at once.
        /// </summary>
        private static AppInstance _appInstance = null;
        private static object _lockInst = new object();
        /// <summary>
        /// Built on the first read of Config from _appInstance, so Config must not be read before
        /// InitializeService has set _appInstance.
        /// </summary>
        static AppInstancePrintServiceConfig _printConfig;

        /// <summary>
        /// Конфигурация печати
        /// </summary>
        public static AppInstancePrintServiceConfig Config
        {
            get
            {
                if (_printConfig == null)
                {
                    _printConfig = new AppInstancePrintServiceConfig(
                        _appInstance.AppId,
                        _appInstance.Folders.PrintServicePath,
                        FolderInfo.GetPlatformPrintServiceDir());
                }

                return _printConfig;
            }
        }

        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void ProcessException(Exception exp)
        {
            Log.Write(exp);
        }

        #region Web methods
        /// <summary>
        /// The "printers" section maps printer names to strings that PrinterInfo.Parse reads. A
        /// missing section throws, an unknown name returns null, and a name with an empty value
        /// makes Parse throw.
        /// </summary>
        private PrinterInfo GetPrinterInfo(string printerName)
        {
            IDictionary printersProperties = ConfigurationManager.GetSection("printers") as IDictionary;
            if (printersProperties == null)
            {
                throw new ApplicationException("printers section is not found in web.config file.");
            }

            if (printersProperties.Contains(printerName) == false)
            {
                return null;
            }

            string str = printersProperties[printerName] as string;
            return PrinterInfo.Parse(printerName, str);
        }

        /// <summary>
        /// A missing file yields an empty string, the same as an empty file, and callers treat an
        /// empty result as not found.
        /// </summary>
        private string LoadTextContent(string filename)
        {
            if (File.Exists(filename) == false)
            {
                return "";
            }

            string template = "";
            using (StreamReader sr = new StreamReader(filename))
            {
                template = sr.ReadToEnd();
            }
            return template;
        }

        /// <summary>
        /// Tries the name with ".raw" and then with ".lbl" under the label templates folder, so
        /// "Pallet" is looked up as Pallet.raw and then Pallet.lbl. A file that resolves outside
        /// the folder, is missing or is empty counts as absent, and the result is "" when neither
        /// file gives text.
        /// </summary>
        private string GetLabelTemplate(string templateName)
        {
            string templatesPath = PathConfiguration.LabelTemplatesPath;
            string filename = Path.Combine(templatesPath, templateName);

            // пробуем прямо как "сырой" файл
            string filewraw = filename + ".raw";
            string template = IsInsideFolder(templatesPath, filewraw) ? LoadTextContent(filewraw) : "";
            if (template == "")
            {
                // пробуем как lbl
                string filelbl = filename + ".lbl";
                template = IsInsideFolder(templatesPath, filelbl) ? LoadTextContent(filelbl) : "";
            }

            return template;
        }

        /// <summary>
        /// Both paths are made absolute before comparing, so ".." segments are resolved. The
        /// separator appended to the root keeps "C:\tpl" from matching "C:\tpl2\a.raw". An empty
        /// folder means the current directory, and case is ignored.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Every configured printer is reached through NetworkPrinter.
        /// </summary>
        private IPrinter GetPrinter(PrinterInfo printerInfo)
        {
            return new NetworkPrinter(printerInfo);
        }

        private ILabelFormatter GetLabelFormatter()
        {

            if (labelFormatter == null)
            {
                labelFormatter = new LabelFormatter();
            }

            return labelFormatter;
        }

        /// <summary>
        /// Returns a new array of the same length. Only strings starting with the XML declaration
        /// are replaced by their deserialized objects, and everything else, null included, is
        /// copied as is. The values array must not be null, and a deserialization error propagates
        /// to the caller.
        /// </summary>
        private object[] UnwrapValues(object[] values)
        {
            object[] newValues = new object[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                string sVal = values[i] as string;
                if (sVal == null)
                {
                    newValues[i] = values[i];
                    continue;
                }
                if (sVal.StartsWith("<?xml"))
                {
                    newValues[i] = xml.Deserialize(sVal);
                    continue;
                }
                newValues[i] = values[i];
            }
            return newValues;
        }

        /// <summary>
        /// The first call with a non-empty argument does the work. An empty argument returns
        /// without setting anything, so a later call can still initialize. Failures are logged and
        /// rethrown to the client.
        /// </summary>
        [WebMethod]
        public void InitializeService(string strAppInstance)
        {
            try
            {
                lock (_lockInst)
                {
                    if (_appInstance != null)
                        return;

                    if (string.IsNullOrEmpty(strAppInstance))
                        return;

                    _appInstance = AppInstance.Deserialize(strAppInstance);
                    Log.SecondFilePath =
                        _appInstance.Folders.GetMainLogFilePath(FolderInfo.LogFunction.PrintingWebService);

                    string assemblyConfigFile = WebConfigInitializer.GetAssemblyWebConfigFile();
                    string platformDir = FolderInfo.GetPlatformPrintServiceDir();
                    // Web.config is first assembled in the print service folder from the
                    // assembly's config file and the platform print service directory. It is
                    // loaded as the alternate configuration only if that file exists afterwards.
                    WebConfigInitializer.Initialize(_appInstance.Folders.PrintServicePath, new string[] { assemblyConfigFile, platformDir }, "Web.config");

                    string cfgFilePath = Path.Combine(_appInstance.Folders.PrintServicePath, "Web.config");
                    if (File.Exists(cfgFilePath))
                    {
                        AlternateAppConfig.InitializeConfig(cfgFilePath);
                    }

                    // The log level falls back to "All" when the configuration gives none.
                    string level = "All";
                    string lv = BaseRuntimeContext.Current.Configuration.LogLevel;
                    if (string.IsNullOrEmpty(lv) == false)
                    {
                        level = lv;
                    }

                    Log.Initialize(FolderInfo.GetLogFilePath(FolderInfo.LevelType.Local, FolderInfo.LogFunction.PrintingWebService), true, level,
                        false, null);

                    // Both the Warehouse PathConfiguration and this namespace's PathConfiguration
                    // are pointed at the instance folder, replacing the path set in
                    // Application_Start.
                    Alnotor.Warehouse.PathConfiguration.MainPath = _appInstance.Folder;
                    PathConfiguration.MainPath = _appInstance.Folder;
                }
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Always returns true, so a successful call shows only that the service answers.
        /// </summary>
        [WebMethod]
        public bool CheckConnection(string deviceInfoXml)
        {
            return true;
        }

        /// <summary>
        /// Печать этикетки по шаблону
        /// </summary>
        /// <param name="printerName"></param>
        /// <param name="templateName"></param>
        /// <param name="keys"></param>
        /// <param name="values"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        [WebMethod]
        public bool PrintLabelDirect(string printerName, string templateName,
            string[] keys, object[] values, int count)
        {
            try
            {
                Log.Write("PrintLabelDirect вход", Log.LogType.Full);

                // An empty template means neither file was found or had content. This becomes an
                // ApplicationException and then a false result.
                string tpl = GetLabelTemplate(templateName);
                if ((tpl == null) || (tpl == string.Empty))
                {
                    throw new ApplicationException(string.Format(
                        "Label '{0}' is not found.", templateName));
                }

                // Values are unwrapped here and again in PrintLabelDirectFromTemplate. The second
                // pass only touches strings, so objects that are already deserialized pass through
                // unchanged.
                object[] newValues = UnwrapValues(values);

                return this.PrintLabelDirectFromTemplate(printerName, tpl, keys, newValues, count);
            }
            catch (Exception exp)
            {
                ProcessException(exp);

                return false;
            }
            finally
            {
                Log.Write("PrintLabelDirect выход", Log.LogType.Full);
            }
        }

        [WebMethod]
        public bool PrintLabelDirectFromTemplate(string printerName, string templateCode,
            string[] keys, object[] values, int count)
        {
            try
            {
                Log.Write("PrintLabelDirectFromTemplate вход", Log.LogType.Full);

                PrinterInfo printerInfo = GetPrinterInfo(printerName);
                if (printerInfo == null)
                {
                    throw new ApplicationException(string.Format(
                        "Printer '{0}' is not found.", printerName));
                }

                ILabelFormatter formatter = GetLabelFormatter();

                object[] newValues = UnwrapValues(values);

                string label = formatter.Format(templateCode, keys, newValues, count);

                IPrinter printer = GetPrinter(printerInfo);

                Log.Write("Labels count: " + count);
                printer.Print(label, count);
            }
            catch (Exception exp)
            {
                ProcessException(exp);

                return false;
            }
            finally
            {
                Log.Write("PrintLabelDirectFromTemplate выход", Log.LogType.Full);
            }

            // Reached only when nothing threw; every failure above is logged and turned into
            // false.
            return true;
        }

        /// <summary>
        /// Depends on a printer and a template with these names being configured, and returns false
        /// otherwise.
        /// </summary>
        [WebMethod]
        public bool TestDirectPrint()
        {
            // пробная печать этикетки ЭтикеткаПаллеты с баркодом 12345678 на принтер PM4i-A
            return this.PrintLabelDirect("PM4i-A", "ЭтикеткаПаллеты", new string[] { "Barcode" },
                new object[] { "12345678" }, 17);
        }

        /// <summary>
        /// Returns false for every call. An empty printer name is logged as an error, and any other
        /// name reaches the thrown exception, which is also logged and turned into false.
        /// </summary>
        [WebMethod]
        [STAThread]
        public bool PrintLabel(string printerName, string templateName,
            string[] keys, object[] values, int count, byte[] printerSetting)
        {
            try
            {
                if (string.IsNullOrEmpty(printerName))
                {
                    Log.Write("Невозможно распечатать этикетку на принтер с пустым именем.", Log.LogType.Error);
                    return false;
                }

                throw new Exception("Метод PrintLabel не поддерживается! Используйте PrintLabelFromXml");
            }
            catch (Exception exp)
            {
                ProcessException(exp);

                return false;
            }
        }

        /// <summary>
        /// Set after the first registration so that later calls skip the lock. It is checked
        /// outside the lock, so two threads may both register; the Contains check in
        /// AddTypeToGlobalScopeUsings keeps the list free of duplicates.
        /// </summary>
        static bool isInizializedGlobalScope = false;
        private static void AddTypeToGlobalScopeUsings(System.Reflection.Assembly assembly)
        {
            var usings = GlobalScope.Usings;
            if (!usings.Contains(assembly))
                usings.Add(assembly);
        }

        /// <summary>
        /// Adds the assemblies of these types to GlobalScope.Usings. GetText and PrintTextLabel
        /// call this before every template evaluation.
        /// </summary>
        private static void RegisterAssembliesForParser()
        {
            if (!isInizializedGlobalScope)
                lock (GlobalScope.Usings)
                {
                    AddTypeToGlobalScopeUsings(typeof(System.Uri).Assembly);
                    AddTypeToGlobalScopeUsings(typeof(Log).Assembly);
                    AddTypeToGlobalScopeUsings(typeof(EANUPC).Assembly);
                    AddTypeToGlobalScopeUsings(typeof(CPCL).Assembly);
                    AddTypeToGlobalScopeUsings(typeof(Alnotor.Warehouse.PathConfiguration).Assembly);
                    isInizializedGlobalScope = true;
                }
        }
        /// <summary>
        /// Keys and values are paired by index, so values needs at least as many items as keys, and
        /// a repeated key keeps its last value. The count is raised to at least 1 and stored as
        /// "bthlblqty", so 0 and -3 both become 1. Rendering that yields the localized template
        /// error text is thrown as an exception; otherwise the method returns true.
        /// </summary>
        private bool GetText(string template, string[] keys, object[] values, int count, out string text)
        {
            RegisterAssembliesForParser();
            ActionSession gs = new ActionSession();
            for (int i = 0; i < keys.Length; i++)
            {
                gs[keys[i]] = values[i];
            }
            count = Math.Max(count, 1);
            gs["bthlblqty"] = count;
            TextBlock txt = RawPrinter.GetLabelTextBlock(template, gs);
            text = (string)txt;
            if (text == LR.Get("ошибка обработки шаблона"))
                throw new Exception(text);
            return true;
        }
        /// <summary>
        /// Builds the session and text the same way GetText does, then sends the whole text to the
        /// named printer with RawPrinter.WriteLabel.
        /// </summary>
        private bool PrintTextLabel(string printerName, string template, string[] keys, object[] values, int count)
        {
            RegisterAssembliesForParser();
            ActionSession gs = new ActionSession();
            for (int i = 0; i < keys.Length; i++)
            {
                gs[keys[i]] = values[i];
            }
            count = Math.Max(count, 1);
            gs["bthlblqty"] = count;
            string text = (string)RawPrinter.GetLabelTextBlock(template, gs);
            if (text == LR.Get("ошибка обработки шаблона"))
                throw new Exception(text);
            RawPrinter.WriteLabel(printerName, text);
            return true;

        }
        /// <summary>
        /// All records go into one job opened as "Server print", each rendered by GetText and
        /// written as bytes in order. The using block disposes the printer even when a record
        /// throws, and a throw stops the remaining records.
        /// </summary>
        private bool PrintMultiTextLabel(string printerName, string template, string[] keys, List<object[]> values, int count)
        {
            bool result = true;
            using (RawPrinter printer = new RawPrinter(printerName))
            {
                printer.Open("Server print");
                foreach (var value in values)
                {
                    string text;
                    if (GetText(template, keys, value, count, out text))
                    {
                        printer.Write(RawPrinter.GetByteAray(text));
                    }
                    else
                        result = false;
                }
            }
            return result;
        }
        /// <summary>
        /// data[0] holds the key names and every later element is an InvokeArgs record; each record
        /// becomes one row of values in key order. For data = { ["Barcode","Qty"], r1, r2 } the
        /// result is two rows: [r1["Barcode"], r1["Qty"]] and the same for r2.
        /// </summary>
        private List<object[]> GetDataForMulti(object[] data, out string[] keys)
        {
            List<object[]> result = new List<object[]>(data.Length - 1);
            keys = data[0] as string[];
            for (int i = 1; i < data.Length; i++)
            {
                var ia = data[i] as InvokeArgs;
                object[] values = new object[keys.Length];
                for (int j = 0; j < keys.Length; j++)
                {
                    values[j] = ia[keys[j]];
                }
                result.Add(values);
            }
            return result;
        }
        /// <summary>
        /// Печать этикетки из шаблона
        /// </summary>
        /// <param name="printerName"></param>
        /// <param name="labelXml"></param>
        /// <param name="keys"></param>
        /// <param name="values"></param>
        /// <param name="count"></param>
        /// <param name="printerSetting"></param>
        /// <returns></returns>
        [WebMethod]
        [STAThread]
        public bool PrintLabelFromXml(string printerName, string labelXml,
            string[] keys, object[] values, int count, byte[] printerSetting)
        {
            // поток печати создаёт сама библиотека
            // отдельный поток с режимом STA обязательно нужен для тестов, т.к. UnitTest вызывают напрямую без нашей инициализации и соответственно WebMethods получают интерфейсы с ASYNC
            //  → PrintDocument и System.Threading.Thread.CurrentThread.ApartmentState ругаются что он не с флагом STA
            //  → выполняем в отдельном потоке с флагом STA
            Log.Write("PrintLabelFromXml " + printerName + " начало", Log.LogType.Full);
            // This runs before the lock is taken, so values are logged even while another print is
            // in progress.
            Log.Write("PrintLabel values=" + xml.Serialize(values), Log.LogType.Full);
            // Serializes all XML label printing across requests and guards prnCount. A waiting
            // request blocks until the current print finishes, including its ThreadPrint wait.
            lock (prnLockObj)
            {
                bool result = true;
                try
                {
                    if (string.IsNullOrEmpty(printerName))
                    {
                        Log.Write("Невозможно распечатать этикетку на принтер с пустым именем.", Log.LogType.Error);
                        return false;
                    }

                    if (keys == null || values == null)
                    {
                        throw new ArgumentNullException("keys or values");
                    }
                    // Counts labels toward the cleanup threshold: one for a single print, and a
                    // multi-print of N records adds N in total.
                    prnCount++;
                    object[] newValues = this.UnwrapValues(values);
                    List<object[]> multiData = null;
                    // Multi-print is chosen only when the sole key is "ДанныеДляМультипечати" and
                    // its unwrapped value is an object array. The keys are then replaced by the
                    // names that array carries.
                    if (keys.Length == 1 && keys[0] == "ДанныеДляМультипечати" && newValues[0] is object[])
                    {
                        multiData = this.GetDataForMulti((object[])newValues[0], out keys);
                        prnCount += multiData.Count - 1;
                    }
                    // Text labels return directly from here, and the finally block still logs and
                    // may run the cleanup.
                    LabelTypes ltype = labelXml.GetTypeLabel();
                    if (ltype == LabelTypes.Text)
                    {
                        Log.Write("PrintLabelFromXml печать текстовой этикетки", Log.LogType.Full);
                        if (multiData == null)
                            return this.PrintTextLabel(printerName, labelXml, keys, newValues, count);
                        else
                            return this.PrintMultiTextLabel(printerName, labelXml, keys, multiData, count);
                    }
                    Log.Write("After UnwrapValues= " + xml.Serialize(newValues), Log.LogType.Full);
                    Exception ex = null;
                    // The wait on ThreadReadyEvent blocks until the print thread signals, which
                    // makes this call synchronous. Exception and Result are read only after that
                    // signal, and the event is closed first.
                    DataForPrint df = ThreadPrint.PrintPage(printerName, labelXml, keys, newValues, count, printerSetting, ltype, multiData);
                    df.ThreadReadyEvent.WaitOne();
                    df.ThreadReadyEvent.Close();
                    ex = df.Exception;
                    result = df.Result;
                    // An exception captured on the print thread is rethrown on this thread so that
                    // the client sees the failure.
                    if (ex != null)
                    {
                        this.ProcessException(ex);
                        throw ex;
                    }
                }
                catch (Exception exp)
                {
                    ProcessException(exp);
                    throw exp;
                }
                finally
                {
                    Log.Write("PrintLabelFromXml конец", Log.LogType.Full);
                    // The counter is checked only here, so one large multi-print can push it well
                    // past 50. For example, 60 records trigger the collection at the end of that
                    // call and reset the count to 0.
                    if (prnCount >= 50)
                    {
                        prnCount = 0;
                        // необходимо, чтобы в конце концов освободить ресурсы графики
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                    }
                }

                return result;
            }
        }
        /// <summary>
        /// Static, so one lock is shared by all service instances and requests.
        /// </summary>
        static object prnLockObj = new object();
        /// <summary>
        /// Read and changed only while prnLockObj is held.
        /// </summary>
        static int prnCount = 0;
        #endregion
    }
}
