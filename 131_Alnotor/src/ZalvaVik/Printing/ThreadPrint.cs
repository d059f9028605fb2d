using System.Collections.Generic;
using System.Threading;

namespace Alnotor.ZalvaVik.Printing
{
    /// <summary>
    /// Prints a designer (graphic) label on a thread of its own in the single-threaded apartment that printing
    /// needs (written from its caller PrintingService.PrintLabelFromXml): PrintPage hands the job over in a
    /// DataForPrint and returns it; the caller waits for ThreadReadyEvent and reads Result and Exception.
    /// The page (the designer's template XML, 061's DesignPageInfo read by DesignPageSerializer) is rendered by PrintingRaw in the printer
    /// model's language and sent to the printer as one raw job a row, when the printer's name is a model of PrinterModels.xml (as
    /// PrintingRaw reads it); on any other printer the page is printed by the printer's driver through 061's PrintingService
    /// (a print document on the printer, with the printer's saved settings, a service and a job a row, as its
    /// PrintMultiPageFromSource prints; the service's application gets the designers of the label's elements, which the
    /// designer's start registers and no part shows for the print server); a XAML label (LabelTypes.Xaml) is printed through WPF.
    /// </summary>
    public static class ThreadPrint
    {
        public static DataForPrint PrintPage(string printerName, string pageXml, string[] dataFieldNames, object[] data,
            int copies, byte[] printerSetting, System.LabelTypes labelType, List<object[]> multiPrintData)
        {
            var df = new DataForPrint(printerName, pageXml, dataFieldNames, data, copies, printerSetting, labelType,
                multiPrintData, new ManualResetEvent(false));
            var thread = new Thread(Print);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start(df);
            return df;
        }

        private static void Print(object state)
        {
            var df = (DataForPrint)state;
            try
            {
                if (df.LabelType == System.LabelTypes.Xaml)
                    PrintXamlLabel(df);
                else
                    PrintGraphicLabel(df);
            }
            catch (System.Exception ex)
            {
                df.Exception = ex;
            }
            finally
            {
                df.ThreadReadyEvent.Set();
            }
        }

        /// <summary>
        /// Renders df's page on its printer and sets df.Result.
        /// </summary>
        static void PrintGraphicLabel(DataForPrint df)
        {
            if (Alnotor.Printing.PrintHelper.FindPrinterSetting(df.PrinterName) == null)
            {
                foreach (object[] row in df.multiPrintData ?? new List<object[]> { df.Data })
                    using (var service = new Alnotor.GlyphDesigner.PrintingService())
                    {
                        // the designers of the label's elements, through which the page read from its template places its glyphs
                        service.DesignerApp.AddDesignerProviders(typeof(Alnotor.GlyphDesigner.LabelDesign.DevXLabelGlyph), typeof(Alnotor.GlyphDesigner.LabelDesign.DevXGlyphModelDesigner), typeof(Alnotor.GlyphDesigner.GlyphVisualDesigner));
                        service.DesignerApp.AddDesignerProviders(typeof(Alnotor.GlyphDesigner.LabelDesign.ZintBarcodeGlyph), typeof(Alnotor.GlyphDesigner.GlyphModelDesigner), typeof(Alnotor.GlyphDesigner.GlyphVisualDesigner));
                        service.DesignerApp.AddDesignerProviders(typeof(Alnotor.GlyphDesigner.RectangleGlyph), typeof(Alnotor.GlyphDesigner.ShapeGlyphModelDesigner), typeof(Alnotor.GlyphDesigner.GlyphVisualDesigner));
                        service.DesignerApp.AddDesignerProviders(typeof(Alnotor.GlyphDesigner.EllipseGlyph), typeof(Alnotor.GlyphDesigner.ShapeGlyphModelDesigner), typeof(Alnotor.GlyphDesigner.GlyphVisualDesigner));
                        service.PrintPageFromSource(df.PrinterName, df.PageXml, df.DataFieldNames, row, df.Copies, df.PrinterSetting);
                    }
                df.Result = true;
                return;
            }
            var page = new Alnotor.GlyphDesigner.DesignPageSerializer().DeserializeInfo(df.PageXml);
            page.Name = "ZalvaVik - Label";
            if (df.multiPrintData == null)
                PrintingRaw.Current.Print(df.PrinterName, page, df.DataFieldNames, df.Data, df.Copies);
            else
                PrintingRaw.Current.Print(df.PrinterName, page, df.DataFieldNames, df.multiPrintData, df.Copies);
            df.Result = true;
        }

        /// <summary>
        /// Prints df's XAML label (120's FlowDocumentReportTemplate): its report built from the call's values, a record
        /// a row, printed on the spooler's printer of that name with df's copies (WPF, which Mono does not run) and sets
        /// df.Result.
        /// </summary>
        static void PrintXamlLabel(DataForPrint df)
        {
            var template = Alnotor.Reporting.FlowDocumentReportTemplate.LoadFromString(df.PageXml);
            var records = new List<Alnotor.Reporting.ValuesBag>();
            foreach (object[] row in df.multiPrintData ?? new List<object[]> { df.Data })
            {
                var record = new Alnotor.Reporting.ValuesBag(df.DataFieldNames.Length);
                for (int i = 0; i < df.DataFieldNames.Length; i++)
                    record[df.DataFieldNames[i]] = row[i];
                records.Add(record);
            }
            var queue = new System.Printing.LocalPrintServer().GetPrintQueue(df.PrinterName);
            var ticket = queue.UserPrintTicket;
            ticket.CopyCount = df.Copies;
            df.Result = template.BuildAndPrepareReports(ticket, records, null).Print(queue);
        }
    }
}
