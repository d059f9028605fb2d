/*
 * Sends label print jobs to a remote printing web service. A caller either passes a printer id to
 * PrintLabel or lets PrintLabelWithMapping pick one through FindPrinterId, which narrows the
 * printer mappings by warehouse, document type, user and template name. PrintLabel loads the
 * template for that printer's model, builds the printer description sent to the service, and picks
 * direct or XML-based printing according to the flag fixed at construction. The service proxy is
 * created on first use and reused afterwards.
 */
using System;
using PrintingService = Alnotor.Infrastructure.PrintingService;
using System.Web.Services.Protocols;
using Alnotor.DataCollection.Xml;
using Alnotor.Printing;
using Alnotor.Collections;

namespace Alnotor.Warehouse.Managers
{
    public class PrintingManager : IPrintingManager
    {
        private ILabelsStorage LabelsStorage;
        private Alnotor.DataCollection.Xml.XmlSerializer Serializer;
        /// <summary>
        /// Fixed at construction: true sends jobs through PrintLabelDirectFromTemplate, false
        /// through PrintLabelFromXml together with the printer's DevModeData.
        /// </summary>
        private Boolean DirectPrint;

        /// <summary>
        /// Stays null until GetPrintingService first runs; that call creates it, and every later
        /// call on this instance reuses it.
        /// </summary>
        private PrintingService.PrintingService printingService;

        public PrintingManager(ILabelsStorage labelsStorage, Alnotor.DataCollection.Xml.XmlSerializer serializer, Boolean directPrint)
        {
            this.LabelsStorage = labelsStorage;
            this.Serializer = serializer;
            this.DirectPrint = directPrint;
        }
        
        /// <summary>
        /// A count of zero returns true without resolving a printer or calling the service. Lookup
        /// failures are logged and reported as false, but exceptions thrown inside PrintLabel reach
        /// the caller.
        /// </summary>
        public bool PrintLabelWithMapping(string warehouseId, string documentTypeName, string userName, string templateName, string[] keys, object[] values, int labelsCount)
        {
            if (labelsCount == 0)
            {
                return true;
            }

            string printerId;
            try
            {
                printerId = FindPrinterId(warehouseId, documentTypeName, userName, templateName);
            }
            catch (Exception exc)
            {
                Log.Write(exc.Message);
                return false;
            }
            
            return PrintLabel(printerId, templateName, keys, values, labelsCount);
        }

        public Boolean PrintLabel(string printerId, string templateName, string[] keys, object[] values, int count)
        {
            Printer printer = PrintersBook.Printers.FindById(printerId);
            // An unknown printer id is reported as false rather than as an exception.
            if (printer == null)
                return false;

            PrintingService.PrintingService printService = GetPrintingService();
            // The template directory depends on the printer model, so one template name can load
            // different template data for printers of different models.
            string printerLabelDir = PrintHelper.GetPrinterLabelDir(printer.PrinterModel, templateName);
            string templateData = LabelsStorage.LoadLabelTemplate(templateName, printerLabelDir);

            string serializedPrinter = printer.ConnectionString;
            // A printer with an image directory is sent as a serialized PrinterInfo instead of its
            // plain connection string. A printer with no image directory whose connection string
            // is the image-printing name cannot print, and this throws.
            if (!(string.IsNullOrEmpty(printer.DirPrintLabelImage)))
            {
                // для печати в файл используем широкий обмен данными
                var wideInfo = new Alnotor.Warehouse.PrinterInfo(printer, templateName);
                serializedPrinter = Serializer.Serialize(wideInfo);
            }
            else if (serializedPrinter == "Печать в изображение")
            {
                throw new Exception(string.Format(LR.GetLog("Printer {0} has no directory for saving images!"), LR.GetLog("Печать в изображение")));
            }

            Log.Write(LR.GetLog("Call PrintingService"), Log.LogType.Debug);
            // Both branches return the service's own success flag unchanged.
            if (DirectPrint)
            {
                return printService.PrintLabelDirectFromTemplate( 
                    serializedPrinter,
                    templateData,
                    keys,
                    values,
                    count);
            }
            else
            {
                return printService.PrintLabelFromXml( 
                    serializedPrinter,
                    templateData,
                    keys,
                    values,
                    count,
                    printer.DevModeData);
            }
        }

        /// <summary>
        /// Each filter step keeps the narrower set only when it is non-empty and otherwise falls
        /// back to the previous set, so a criterion with no match is ignored rather than excluding
        /// everything. For example, if warehouse W1 has mappings but none for document type
        /// "Invoice", all W1 mappings carry on to the user and label steps. The first mapping left
        /// wins, so collection order settles ties.
        /// </summary>
        public string FindPrinterId(string warehouseId, string documentTypeName, string userName, string templateName)
        {
            string printerId;
            if (PrintersBook.PrinterMappings.Count > 0)
            {

                PrinterMappingCollection filterByWH = PrintersBook.PrinterMappings.FindByWarehouseId(warehouseId);
                if (filterByWH.Count == 0)
                {
                    filterByWH =  PrintersBook.PrinterMappings;
                }

                PrinterMappingCollection filterByDocType = filterByWH.FindByDocumentTypeName(documentTypeName);
                if (filterByDocType.Count == 0)
                {
                    filterByDocType = filterByWH;
                }

                PrinterMappingCollection filterByUser = filterByDocType.FindByUserName(userName);
                if (filterByUser.Count == 0)
                {
                    filterByUser = filterByDocType;
                }
                PrinterMappingCollection filterByLabelName = filterByUser.FindByLabelName(templateName);
                if (filterByLabelName.Count == 0)
                {
                    filterByLabelName = filterByUser;
                }
                printerId = filterByLabelName[0].PrinterId;
                
            }
            else
            {
                // With no mappings at all, the first registered printer is used. With no printers
                // either, the method throws, and PrintLabelWithMapping turns that into false.
                if (PrintersBook.Printers.Count == 0)
                {
                    throw new Exception(LR.GetLog("No printer is registered."));
                }
                printerId = PrintersBook.Printers[0].Id;
            }
            return printerId;
        }

        public PrintingService.PrintingService GetPrintingService()
        {
            PrintingService.PrintingService printService;
            // The print server address is read only when the proxy is created, so later changes to
            // that setting do not reach this instance.
            if (printingService == null)
            {
                string url = BaseRuntimeContext.Current.AppInstance.GetSettings().GetPrintServerAddress();
                printingService = new PrintingService.PrintingService();
                printingService.Url = url;
            }
            
            printService = printingService;

            return printService;
        }
    }
}
