/*
 * Loads a flow-document label template and either opens it in an editor window or fills it with
 * records to print or preview. Template names that are rooted paths are used as they are; other
 * names are resolved under the base folder given to the constructor. Direct printing asks the user
 * for a queue and returns its full name, or an empty string when none is chosen. Preview shows a
 * modal window and returns the queue name reported by the report's Printed event, kept in a field
 * that only the preview path resets.
 */
using System;
using System.Printing;
using System.IO;
using System.Collections.Generic;
using Alnotor.Reporting;

namespace Alnotor.Printing
{
    public class PrintUtility
    {
        /// <summary>
        /// The stored folder is used only to resolve template names that are not rooted paths.
        /// </summary>
        public PrintUtility(string path)
        {
            this.path = path;
        }
        public const string InventoryLabelFileName = "InventoryLabel.xaml";
        private string path;

        public void OpenLabelEditor()
        {
            OpenLabelEditor(InventoryLabelFileName);
        }

        public void OpenLabelEditor(string templateName)
        {
            var ew = new DocumentEditorWindow { Title = "Редактор этикетки" };
            string templatePath = "";
            // With a relative name such as the default, the template path becomes the base folder
            // joined with that file name.
            if (Path.IsPathRooted(templateName))
              templatePath = templateName;
            else
              templatePath = Path.Combine(this.path, templateName);
            ew.DocumentEditor.ReportTemplate = FlowDocumentReportTemplate.Load(templatePath);
            // ShowDialog blocks until the editor window is closed.
            ew.ShowDialog();
        }

        private string lastPrintName = null;


        public string PrintLabels(IList<Dictionary<string, object>> data, bool preview)
        {
            return this.PrintLabels(InventoryLabelFileName, data, preview);
        }

        /// <summary>
        /// Builds a fresh ticket holding each listed setting copied from pt, so pt must not be
        /// null.
        /// </summary>
        PrintTicket GetNewPrintTicket(PrintTicket pt)
        {
            return new PrintTicket()
            {
                Collation = pt.Collation,
                CopyCount = pt.CopyCount,
                DeviceFontSubstitution = pt.DeviceFontSubstitution,
                Duplexing = pt.Duplexing,
                InputBin = pt.InputBin,
                OutputColor = pt.OutputColor,
                OutputQuality = pt.OutputQuality,
                PageBorderless = pt.PageBorderless,
                PageMediaSize = pt.PageMediaSize,
                PageMediaType = pt.PageMediaType,
                PageOrder = pt.PageOrder,
                PageOrientation = pt.PageOrientation,
                PageResolution = pt.PageResolution,
                PageScalingFactor = pt.PageScalingFactor,
                PagesPerSheet = pt.PagesPerSheet,
                PagesPerSheetDirection = pt.PagesPerSheetDirection,
                PhotoPrintingIntent = pt.PhotoPrintingIntent,
                Stapling = pt.Stapling,
                TrueTypeFontMode = pt.TrueTypeFontMode,
            };
        }

        public string PrintLabels(string templateName, IList<Dictionary<string, object>> data, bool preview)
        {
            string templatePath = "";
            if (Path.IsPathRooted(templateName))
                templatePath = templateName;
            else
                templatePath = Path.Combine(this.path, templateName);


            var printTemplate = FlowDocumentReportTemplate.Load(templatePath);

            // Each input dictionary becomes one ValuesBag record with the same key/value pairs,
            // keeping the input order.
            List<ValuesBag> reportData = new List<ValuesBag>(data.Count);
            foreach (var item in data)
            {
                var record = new ValuesBag(item.Count);
                foreach (var pair in item)
                {
                    record.Add(pair.Key, pair.Value);
                }
                reportData.Add(record);
            }

            if (!preview)
            {
                var queue = PrintSettings.SelectPrintQueue();
                // An empty string marks a cancelled queue choice, unlike the preview path, which
                // returns null when nothing was printed.
                if (queue == null) return "";

                var pt = queue.UserPrintTicket;
                // The template takes the printer's orientation only when the user ticket sets one.
                if (pt.PageOrientation.HasValue)
                    printTemplate.PageOrientation = pt.PageOrientation.Value;

                printTemplate.BuildAndPrepareReports(pt, reportData.ToArray(), null).Print(queue);
                return queue.FullName;
            }
            else
            {
                var allData = reportData.ToArray();
                var flowReport = printTemplate.BuildAndPrepareReports(allData, null);

                var pw = new ReportPreviewWindow()
                {
                    ReportPreview = { AutoSelectPrintTicket = true, Report = flowReport }
                };
                pw.ReportPreview.SetDataForReport(printTemplate, allData);

                // Reset before showing, so a preview closed without printing returns null rather
                // than a name left from an earlier call.
                lastPrintName = null;
                // The handler is attached only while the modal window is open and removed
                // afterwards, so later prints of this report no longer change the field.
                flowReport.Printed += this.report_Printed;
                pw.ShowDialog();
                flowReport.Printed -= this.report_Printed;

                return lastPrintName;
            }
        }

        void report_Printed(object sender, FlowDocumentPrintedReport.PrintEventArgs e)
        {
            // A Printed event with no queue leaves the recorded name unchanged.
            if (e.Queue != null)
                lastPrintName = e.Queue.FullName;
        }

        /// <summary>
        /// Passes its arguments unchanged to PrintLabels and returns that result.
        /// </summary>
        public string PrintLabels1(string templateName, IList<Dictionary<string, object>> data, bool preview)
        {
            return PrintLabels(templateName, data, preview);
        }
    }
}
