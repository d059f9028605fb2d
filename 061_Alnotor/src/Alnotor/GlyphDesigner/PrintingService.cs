/*
 * Prints label pages built with the glyph designer to printers, a print preview, a print dialog or
 * a caller's Graphics. A page comes from a template file (cached by path), from XML, or from a
 * page object the caller already has. Before rendering, each page goes through the same setup:
 * dock its design surface, attach it to the hidden host control if the host has no child yet, add
 * it to the designer app's page list, make it the active page, bind the field names to values,
 * then print and remove it. Instance methods share the host control, the designer app and the path
 * cache, while most static helpers create a short-lived PrintingService for each job and dispose
 * it afterwards.
 */
using System;
using System.IO;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;

using Special.Gui;
using Alnotor.Reporting;

using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;

using Alnotor.BasicLib;
using Alnotor.Evaluate;

namespace Alnotor.GlyphDesigner
{
    /// <summary>
    /// Owns one off-screen host control and one designer app, which every page printed through this
    /// instance is attached to in turn; it is disposable and is used with a using block wherever
    /// this file creates one.
    /// </summary>
    public class PrintingService : MarshalByRefObject, IDisposable
    {
        private GlyphHostControl glyphHostControl;
        private GlyphDesignerApp designerApp;
        /// <summary>
        /// Maps a template file path to the page loaded from it, so later prints of the same path
        /// skip deserialization; it is filled only while cachePages is true.
        /// </summary>
        private Hashtable filePathToDesignPage = new Hashtable();
        private bool cachePages = true;
        public PrintingService()
        {
            InitializeApp();
        }

        /// <summary>
        /// Turning caching off empties the cache at once; turning it back on keeps nothing from
        /// before, and pages are cached again only as new paths are loaded.
        /// </summary>
        public bool CachePages
        {
            get
            {
                return cachePages;
            }

            set
            {
                if (cachePages != value)
                {
                    cachePages = value;
                    if (!cachePages)
                    {
                        ClearCache();
                    }
                }
            }
        }

        public void ClearCache()
        {
            filePathToDesignPage.Clear();
        }

        /// <summary>
        /// The host control gets a fixed size because it is never shown, so there is no layout to
        /// size it; the page's surface is docked into it before printing.
        /// </summary>
        private void InitializeApp()
        {
            glyphHostControl = new GlyphHostControl();
            glyphHostControl.Size = new Size(1000, 1000);

            designerApp = new GlyphDesignerApp();
        }

        public GlyphDesignerApp DesignerApp
        {
            get
            {
                return designerApp;
            }
        }

        /// <summary>
        /// Builds a one-band DevExpress report whose only control draws the page over the page's
        /// bounds, copies paper size, orientation and margins from the page settings, and opens the
        /// report preview.
        /// </summary>
        public static void ShowPrintPreview(GlyphDesignerPage designPage)
        {
            if (designPage == null)
            {
                throw new ArgumentNullException("designPage");
            }
            XtraReport xtraReport = new XtraReport();
            DetailBand detailBand = new DetailBand();

            var printEntry = new PrintingEntry();
            // An empty or null page name falls back to the translated default label name.
            if (designPage.DocumentName != null && designPage.DocumentName != String.Empty)
                printEntry.DocumentName = designPage.DocumentName;
            else
                printEntry.DocumentName = MultiLang.TR.Translate("BLNGng-122", "ZalvaVik - Label");
            printEntry.Copies = 1;
            // The site carries the print entry so PrintingSystem_StartPrint can find it through
            // GetService and copy the document name onto the print document.
            xtraReport.PrintingSystem.Site = new PrintingSite(printEntry);
            xtraReport.PrintingSystem.StartPrint += new PrintDocumentEventHandler(PrintingSystem_StartPrint);

            PrintXrControl xrLabel = new PrintXrControl(designPage);
            xrLabel.Bounds = designPage.PrintingPage.PageSettings.Bounds;
            detailBand.Controls.Add(xrLabel);
            xtraReport.Bands.Add(detailBand);
            xtraReport.PaperKind = designPage.PrintingPage.PageSettings.PaperSize.Kind;
            xtraReport.PaperName = designPage.PrintingPage.PageSettings.PaperSize.PaperName;
            xtraReport.PageWidth = designPage.PrintingPage.PageSettings.PaperSize.Width;
            xtraReport.PageHeight = designPage.PrintingPage.PageSettings.PaperSize.Height;
            xtraReport.ShowPreviewMarginLines = true;
            // Margin lines stay visible in the preview, but the warning about content outside the
            // margins is turned off.
            xtraReport.PrintingSystem.ShowMarginsWarning = false;
            xtraReport.Landscape = designPage.PrintingPage.PageSettings.Landscape;
            xtraReport.Margins = designPage.PrintingPage.PageSettings.Margins;

            xtraReport.ShowPreview();
        }

        /// <summary>
        /// Prints an already prepared page straight to its configured printer; a null
        /// printerSetting is passed through unchanged, as the one-argument overload does for a
        /// single copy.
        /// </summary>
        static public void PrintPage(GlyphDesignerPage designPage, int copies, byte[] printerSetting)
        {
            if (designPage == null)
            {
                throw new ArgumentNullException("designPage");
            }

            PrintDocument printDoc = new PrintDocument(designPage, copies, printerSetting, true);
            // StandardPrintController sends the pages to the printer without showing a status
            // dialog.
            printDoc.PrintController = new StandardPrintController();
            printDoc.Print();
        }

        static public void PrintPage(GlyphDesignerPage designPage)
        {
            PrintPage(designPage, 1, null);
        }

        /// <summary>
        /// Runs the shared setup sequence for one page, then prints it. Only the first surface ever
        /// added becomes the host's child; later pages leave that child in place. The page is added
        /// to DesignPages and made active before BindData, and removed again once PrintPage has
        /// returned.
        /// </summary>
        private void PrintPage(string printerName, GlyphDesignerPage designPage, string[] dataFieldNames, object[] data, int copies, byte[] printerSetting)
        {
            designPage.DesignSurface.Dock = DockingStyle.All;
            if (glyphHostControl.Glyph.Children.Count == 0)
            {
                glyphHostControl.Glyph.Children.Add(designPage.DesignSurface);
            }

            designerApp.DesignPages.Add(designPage);
            designerApp.ActivePage = designPage;
            designPage.BindData(dataFieldNames, data);

            // The printer name is written to the page's printing settings because the static
            // PrintPage reads the printer from the page, not from an argument.
            designPage.PrintingPage.SelectedPrinter = printerName;
            PrintPage(designPage, copies, printerSetting);

            designerApp.DesignPages.Remove(designPage);
        }


        /// <summary>
        /// Uses the same setup as the printing path, but draws the page into the given Graphics,
        /// clipped to PageBounds, instead of sending it to a printer.
        /// </summary>
        public void PrintPageToGraphics(Graphics graphics, Rectangle PageBounds, GlyphDesignerPage designPage,
            string[] dataFieldNames, object[] data)
        {
            designPage.DesignSurface.Dock = DockingStyle.All;
            if (glyphHostControl.Glyph.Children.Count == 0)
            {
                glyphHostControl.Glyph.Children.Add(designPage.DesignSurface);
            }

            designerApp.DesignPages.Add(designPage);
            designerApp.ActivePage = designPage;
            designPage.BindData(dataFieldNames, data);

            // DesignTime is false only while rendering, so the page draws in print mode; the
            // finally block puts it back to true even if RenderPage throws.
            try
            {
                designPage.DesignTime = false;
                graphics.SetClip(PageBounds);
                designPage.RenderPage(graphics, PageBounds);
            }
            finally
            {
                designPage.DesignTime = true;
            }

            designerApp.DesignPages.Remove(designPage);
        }

        /// <summary>
        /// Prints a page loaded from a template file. Example: with caching on, two calls with the
        /// same path deserialize the file once and bind new data to the same page object the second
        /// time; with caching off, each call loads a new page and disposes it after printing.
        /// </summary>
        public void PrintPage(string printerName, string templateFilePath, string[] dataFieldNames, object[] data, int copies, byte[] printerSetting)
        {
            // An empty path is rejected with the same exception as a null path.
            if (templateFilePath == null || templateFilePath == String.Empty) { throw new ArgumentNullException("templateFilePath"); }
            if (dataFieldNames == null) { throw new ArgumentNullException("dataFieldNames"); }
            if (data == null) { throw new ArgumentNullException("data"); }

            // Zero or negative copies return before anything is loaded, so nothing is added to the
            // cache either.
            if (copies <= 0) { return; }

            GlyphDesignerPage designPage;
            if (filePathToDesignPage.ContainsKey(templateFilePath))
            {
                // The cached page keeps the data bound by its previous print until BindData
                // replaces it.
                designPage = filePathToDesignPage[templateFilePath] as GlyphDesignerPage;
            }
            else
            {
                DesignPageSerializer serializer = new DesignPageSerializer();
                designPage = serializer.LoadFromFile(templateFilePath, designerApp);
                designPage.DocumentName = "ZalvaVik - " + Path.GetFileName(templateFilePath);

                if (cachePages)
                {
                    filePathToDesignPage[templateFilePath] = designPage;
                }
            }

            PrintPage(printerName, designPage, dataFieldNames, data, copies, printerSetting);

            // A page that was not cached is owned by this call alone and is disposed here; cached
            // pages stay alive in filePathToDesignPage.
            if (!cachePages)
            {
                designPage.Dispose();
            }
        }

        public void PrintPage(string printerName, string templateFilePath, string[] dataFieldNames, object[] data)
        {
            PrintPage(printerName, templateFilePath, dataFieldNames, data, 1, null);
        }

        /// <summary>
        /// Prints a copy of the page after the user confirms a print dialog. The page is serialized
        /// and deserialized into a temporary service, so DesignTime, DocumentName and the host
        /// attachment change only on the copy, never on designPageOrig.
        /// </summary>
        [STAThread]
        public static void PrintPageUseDialod(GlyphDesignerPage designPageOrig)
        {
            DesignPageSerializer serializer = new DesignPageSerializer();
            string xml = serializer.Serialize(designPageOrig);
            using (PrintingService prnService = new PrintingService())
            using (GlyphDesignerPage designPage = serializer.Deserialize(xml, prnService.designerApp))
            {
                designPage.DesignTime = false;
                SetDesignPageToPrnService(prnService, designPage);
                designPage.DocumentName = MultiLang.TR.Translate("BLNGng-122", "ZalvaVik - Label");
                PrintDocument document = new PrintDocument(designPage, 1, null, false);
                document.PrintController = new StandardPrintController();

                var dialog = new PrintDialog();
                // The dialog's default page settings are filled from the page's paper size,
                // orientation, margins and printer, so the dialog opens with the values the page
                // was designed for.
                PageSettings fromPageSettings = designPage.PrintingPage.PageSettings;
                PageSettings toPageSettings = dialog.PrinterSettings.DefaultPageSettings;

                toPageSettings.PaperSize = fromPageSettings.PaperSize;
                toPageSettings.Landscape = fromPageSettings.Landscape;
                toPageSettings.Margins = designPage.PrintingPage.PageSettings.Margins;
                toPageSettings.PrinterSettings.PrinterName = designPage.PrintingPage.PrinterSettings.PrinterName;

                dialog.UseEXDialog = true;
                // On cancel nothing is printed; in both cases the using blocks dispose the copy
                // first and then the temporary service.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    document.PrinterSettings = dialog.PrinterSettings;
                    document.Print();
                }
            }
        }

        /// <summary>
        /// Does the attach part of the shared setup for a service that is not this instance,
        /// without binding data; used when the page copy prints with no field values.
        /// </summary>
        static private void SetDesignPageToPrnService(PrintingService prnService, GlyphDesignerPage designPage)
        {
            designPage.DesignSurface.Dock = DockingStyle.All;
            if (prnService.glyphHostControl.Glyph.Children.Count == 0)
            {
                prnService.glyphHostControl.Glyph.Children.Add(designPage.DesignSurface);
            }

            prnService.designerApp.DesignPages.Add(designPage);
            prnService.designerApp.ActivePage = designPage;
        }

        /// <summary>
        /// Prints a page deserialized from XML with string values; the string array is passed where
        /// object values are expected, and the page is disposed once printing returns.
        /// </summary>
        [STAThread]
        public void PrintPageFromSource(string printerName, string pageXml, string[] dataFieldNames, string[] data, int copies, byte[] printerSetting)
        {
            if (pageXml == null || pageXml == String.Empty) { throw new ArgumentNullException("pageXml"); }
            if (dataFieldNames == null) { throw new ArgumentNullException("dataFieldNames"); }
            if (data == null) { throw new ArgumentNullException("data"); }

            DesignPageSerializer serializer = new DesignPageSerializer();
            using (GlyphDesignerPage designPage = serializer.Deserialize(pageXml, designerApp))
            {
                designPage.DesignTime = false;
                designPage.DocumentName = MultiLang.TR.Translate("BLNGng-122", "ZalvaVik - Label");
                designPage.PrintingPage.SelectedPrinter = printerName;
                PrintPage(printerName, designPage, dataFieldNames, data, copies, printerSetting);
            }
        }

        /// <summary>
        /// Returns a page attached to this service's designer app, but not added to its page list
        /// or host; the caller owns the page and its disposal.
        /// </summary>
        [STAThread]
        public GlyphDesignerPage DeserializePage(string pageXml)
        {
            if (pageXml == null || pageXml == String.Empty) { throw new ArgumentNullException("pageXml"); }

            DesignPageSerializer serializer = new DesignPageSerializer();
            var result = serializer.Deserialize(pageXml, designerApp);
            result.DocumentName = MultiLang.TR.Translate("BLNGng-122", "ZalvaVik - Label");

            return result;
        }


        /// <summary>
        /// Works on a page the caller supplies and keeps, so the page is neither disposed nor
        /// switched out of design mode here, unlike the XML overloads.
        /// </summary>
        [STAThread]
        public void PrintPageFromSource(string printerName, GlyphDesignerPage designPage, string[] dataFieldNames, object[] data, int copies, byte[] printerSetting)
        {
            if (dataFieldNames == null) { throw new ArgumentNullException("dataFieldNames"); }
            if (data == null) { throw new ArgumentNullException("data"); }

            designPage.DocumentName = MultiLang.TR.Translate("BLNGng-122", "ZalvaVik - Label");
            designPage.PrintingPage.SelectedPrinter = printerName;
            PrintPage(printerName, designPage, dataFieldNames, data, copies, printerSetting);
        }


        /// <summary>
        /// Same flow as the string overload, with debug log entries written before and after
        /// printing.
        /// </summary>
        [STAThread]
        public void PrintPageFromSource(string printerName, string pageXml, string[] dataFieldNames, object[] data, int copies, byte[] printerSetting)
        {
            if (pageXml == null || pageXml == String.Empty) { throw new ArgumentNullException("pageXml"); }
            if (dataFieldNames == null) { throw new ArgumentNullException("dataFieldNames"); }
            if (data == null) { throw new ArgumentNullException("data"); }

            DesignPageSerializer serializer = new DesignPageSerializer();
            using (GlyphDesignerPage designPage = serializer.Deserialize(pageXml, designerApp))
            {
                designPage.DesignTime = false;
                designPage.DocumentName = MultiLang.TR.Translate("BLNGng-122", "ZalvaVik - Label");
                Log.Write(MultiLang.TR.Translate("BLLtmA-30", "PrintPageFromSource start"), Log.LogType.Debug);
                PrintPage(printerName, designPage, dataFieldNames, data, copies, printerSetting);
                Log.Write(MultiLang.TR.Translate("BLLtmw-31", "PrintPageFromSource end"), Log.LogType.Debug);
            }
        }

        /// <summary>
        /// Runs each data row as a separate print job with its own new service and its own
        /// deserialized page. Example: three rows and copies = 2 make three PrintPageFromSource
        /// calls, each printing two copies of one label.
        /// </summary>
        [STAThread]
        static public void PrintMultiPageFromSource(string printerName, string pageXml, string[] dataFieldNames, List<object[]> mutiPrintData, int copies, byte[] printerSetting)
        {
            if (pageXml == null || pageXml == String.Empty) { throw new ArgumentNullException("pageXml"); }
            if (dataFieldNames == null) { throw new ArgumentNullException("dataFieldNames"); }
            if (mutiPrintData == null) { throw new ArgumentNullException("data"); }

            foreach (object[] data in mutiPrintData)
            {
                using (PrintingService prnService = new PrintingService())
                {
                    prnService.PrintPageFromSource(printerName, pageXml, dataFieldNames, data, copies, printerSetting);
                }
            }
        }

        /// <summary>
        /// Prints every row through a single MultiPrintDocument, using one service and one page for
        /// the whole list, with the printer, settings and copy count passed in.
        /// </summary>
        [STAThread]
        static public void PrintLabelsInPageOld(string printerName, string pageXml, string[] dataFieldNames,
            List<object[]> mutiPrintData, int copies, byte[] printerSetting)
        {
            if (pageXml == null || pageXml == String.Empty) { throw new ArgumentNullException("pageXml"); }
            if (dataFieldNames == null) { throw new ArgumentNullException("dataFieldNames"); }
            if (mutiPrintData == null) { throw new ArgumentNullException("data"); }
            using (PrintingService prnService = new PrintingService())
            {
                DesignPageSerializer serializer = new DesignPageSerializer();
                using (GlyphDesignerPage designPage = serializer.Deserialize(pageXml, prnService.designerApp))
                {
                    designPage.DesignTime = false;
                    designPage.DocumentName = MultiLang.TR.Translate("BLNGng-122", "ZalvaVik - Label");

                    MultiPrintDocument document = new MultiPrintDocument(prnService, designPage,
                        printerName, dataFieldNames, mutiPrintData,
                        printerSetting, copies);
                    document.PrintController = new StandardPrintController();
                    document.Print();
                }
            }
        }

        /// <summary>
        /// Asks for a printer first; if the dialog is cancelled it returns before any page is
        /// deserialized. The chosen PrinterSettings then go to a single MultiPrintDocument that
        /// handles all rows.
        /// </summary>
        [STAThread]
        static public void PrintLabelsInPage(string pageXml, string[] dataFieldNames, List<object[]> mutiPrintData)
        {
            if (pageXml == null || pageXml == String.Empty) { throw new ArgumentNullException("pageXml"); }
            if (dataFieldNames == null) { throw new ArgumentNullException("dataFieldNames"); }
            if (mutiPrintData == null) { throw new ArgumentNullException("data"); }


            var dialog = new PrintDialog();
            dialog.UseEXDialog = true;
            var res = dialog.ShowDialog();
            if (res != DialogResult.OK) return;

            using (PrintingService prnService = new PrintingService())
            {
                DesignPageSerializer serializer = new DesignPageSerializer();
                using (GlyphDesignerPage designPage = serializer.Deserialize(pageXml, prnService.designerApp))
                {
                    designPage.DesignTime = false;
                    designPage.DocumentName = MultiLang.TR.Translate("BLNGng-121", "Light Warehouse - Label");

                    MultiPrintDocument document = new MultiPrintDocument(prnService, designPage,
                         dataFieldNames, mutiPrintData,
                        dialog.PrinterSettings);
                    document.PrintController = new StandardPrintController();
                    document.Print();
                }
            }
        }

        /// <summary>
        /// Turns each source object into one value array in the order of keys, reading every value
        /// through evaluate.GetPathValue. Example: keys ["Name", "Qty"] and two objects give two
        /// arrays of length 2, each holding the Name value at index 0 and the Qty value at index 1.
        /// An empty source gives an empty list.
        /// </summary>
        public static List<object[]> GetDataForKeys(string[] keys, IEnumerable<object> mutiPrintData, IPathEvaluate evaluate)
        {
            var result = new List<object[]>();
            foreach (var data in mutiPrintData)
            {
                var dataArr = new object[keys.Length];
                for (int i = 0; i < keys.Length; i++)
                {
                    dataArr[i] = evaluate.GetPathValue(keys[i], data);
                }
                result.Add(dataArr);
            }
            return result;
        }

        /// <summary>
        /// Prints with a service and a page the caller already set up and still owns; nothing is
        /// created or disposed here, and DesignTime is left as the caller set it.
        /// </summary>
        [STAThread]
        static public void PrintLabelsInPage(
            string printerName, string pageXml, string[] dataFieldNames, List<object[]> mutiPrintData,
            int copies, byte[] printerSetting, PrintingService prnService, GlyphDesignerPage designPage
            )
        {
            if (pageXml == null || pageXml == String.Empty) { throw new ArgumentNullException("pageXml"); }
            if (dataFieldNames == null) { throw new ArgumentNullException("dataFieldNames"); }
            if (mutiPrintData == null) { throw new ArgumentNullException("data"); }
            designPage.DocumentName = MultiLang.TR.Translate("BLNGng-122", "ZalvaVik - Label");
            MultiPrintDocument document = new MultiPrintDocument(prnService, designPage,
                printerName, dataFieldNames, mutiPrintData,
                printerSetting, copies);
            document.PrintController = new StandardPrintController();
            document.Print();
        }

        /// <summary>
        /// Builds a preview dialog for many objects without printing. The field names come from the
        /// page's binding table, and the values are read from each object by path, so the caller
        /// passes objects rather than arrays.
        /// </summary>
        [STAThread]
        static public PrintPreviewDialog PrintLabelsInPagePreview(string printerName, string pageXml,
            IEnumerable<object> mutiPrintData, IPathEvaluate evaluate, int copies, byte[] printerSetting)
        {
            if (pageXml == null || pageXml == String.Empty) { throw new ArgumentNullException("pageXml"); }

            if (mutiPrintData == null) { throw new ArgumentNullException("data"); }

            PrintPreviewDialog result = null;

            PrintingService prnService = new PrintingService();
            DesignPageSerializer serializer = new DesignPageSerializer();
            GlyphDesignerPage designPage = serializer.Deserialize(pageXml, prnService.designerApp);
            {
                designPage.DesignTime = false;
                designPage.DocumentName = MultiLang.TR.Translate("BLNGng-121", "Light Warehouse - Label");
                // Using the binding table's own keys makes the data arrays line up with the fields
                // the page actually binds.
                var dataFieldNames = designPage.BindingTable.GetKeys();
                var data = GetDataForKeys(dataFieldNames, mutiPrintData, evaluate);

                MultiPrintDocument document = new MultiPrintDocument(prnService, designPage,
                    printerName, dataFieldNames, data,
                    printerSetting, copies);
                document.PrintController = new StandardPrintController();
                result = new PrintPreviewDialog();
                result.Document = document;
                // The page has to outlive this method because the preview renders it on demand; it
                // is disposed when the returned dialog is disposed, and the caller owns the
                // dialog.
                result.Disposed += delegate { designPage.Dispose(); };
                result.WindowState = FormWindowState.Maximized;
            }
            return result;
        }

        [STAThread]
        public void PrintPageFromSource(string printerName, string pageXml, string[] dataFieldNames, string[] data)
        {
            PrintPageFromSource(printerName, pageXml, dataFieldNames, data, 1, null);
        }

        /// <summary>
        /// Handles StartPrint for ShowPrintPreview by renaming the print document to the name
        /// stored in the site's print entry. Any failure while reading the entry is swallowed, and
        /// a missing entry leaves the document name unchanged.
        /// </summary>
        static private void PrintingSystem_StartPrint(object sender, PrintDocumentEventArgs e)
        {
            PrintingEntry printEntry = null;
            try
            {
                printEntry = ((sender as PrintingSystem).Site.GetService(typeof(PrintingEntry)) as PrintingEntry);
            }
            catch { }
            if (printEntry != null)
            {
                e.PrintDocument.DocumentName = printEntry.DocumentName;
            }
        }

        /// <summary>
        /// Empties the path cache and disposes the host control; pages printed through the XML
        /// overloads have already been disposed by their own using blocks.
        /// </summary>
        public void Dispose()
        {
            ClearCache();
            if (glyphHostControl != null)
            {
                glyphHostControl.Dispose();
            }
        }
    }

}
