#region

using System.Collections.Generic;
using System.Windows.Controls;
using Alnotor.Reporting;
using System.IO;

#endregion

namespace Alnotor.InventoryChecking
{
    /// <summary>
    /// Обертка над Alnotor.Reporting для печати этикеток и ценников
    /// </summary>
    public class PrintUtility
    {
        private const string InventoryLabelFileName = "InventoryLabel.xaml";

        /// <summary>
        /// Joined with the template name by Path.Combine, so a rooted template name ignores this
        /// directory.
        /// </summary>
        private string path;

        /// <summary>
        /// Создает PrintUtility. path - полный путь к директории с шаблонами этикеток
        /// </summary>
        public PrintUtility(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Открывает InventoryLabel.xaml для редактирования
        /// </summary>
        public void OpenLabelEditor()
        {
            OpenLabelEditor(InventoryLabelFileName);
        }

        /// <summary>
        /// Открывает шаблон для редактирования
        /// </summary>
        /// <param name="templateName"></param>
        public void OpenLabelEditor(string templateName)
        {
            var documentEditorWindow = new DocumentEditorWindow();
            documentEditorWindow.Title = "Редактор этикетки " + Path.Combine(path, templateName);
            documentEditorWindow.DocumentEditor.ReportTemplate =
                FlowDocumentReportTemplate.Load(Path.Combine(path, templateName));
            documentEditorWindow.ShowDialog();
        }

        /// <summary>
        /// Печать этикеток. Данные - список отчетов(этикеток), каждый отчет - пары поле+значение
        /// preview==true - предпросмотр, preview==false - печать на принтер
        /// </summary>
        public void PrintLabels(IList<Dictionary<string, object>> data, bool preview)
        {
            PrintLabels(InventoryLabelFileName, data, preview);
        }

        /// <summary>
        /// Печать этикеток. Данные - список отчетов(этикеток), каждый отчет - пары поле+значение
        /// preview==true - предпросмотр, preview==false - печать на принтер
        /// </summary>
        public void PrintLabels(string templateName, IList<Dictionary<string, object>> data, bool preview)
        {
            // The template is read from disk on every call, before any dialog opens, so edits
            // saved in the editor apply to the next print.
            var template = FlowDocumentReportTemplate.Load(Path.Combine(path, templateName));
            var values = new List<ValuesBag>(data.Count);
            foreach (Dictionary<string, object> listitem in data)
            {
                // Each dictionary becomes one ValuesBag, so it prints as one label, in list order.
                var dict = new ValuesBag(listitem.Count);
                foreach (KeyValuePair<string, object> pair in listitem)
                    dict.Add(pair.Key, pair.Value);

                values.Add(dict);
            }

            if (preview == false)
            {
                var printDialog = new PrintDialog();
                bool? print = printDialog.ShowDialog();
                // A cancelled or closed dialog returns false or null; both end here with nothing
                // built or printed.
                if (!print.GetValueOrDefault() || !print.HasValue)
                    return;

                // The labels are built only after the user picks a printer, using that printer's
                // ticket so that the page layout matches it.
                FlowDocumentPrintedReport report = template.BuildAndPrepareReports(printDialog.PrintTicket, values.ToArray());
                report.Print(printDialog.PrintQueue);
            }
            else
            {
                // Preview builds without a ticket; the preview window chooses one itself.
                FlowDocumentPrintedReport report = template.BuildAndPrepareReports(values.ToArray());
                var previewWindow = new ReportPreviewWindow();
                previewWindow.ReportPreview.AutoSelectPrintTicket = true;
                previewWindow.ReportPreview.Report = report;
                previewWindow.ShowDialog();
            }
        }

        /// <summary>
        /// Печать этикеток по указанному шаблону, см. PrintLabels
        /// </summary>
        public void PrintLabels1(string templateName, IList<Dictionary<string, object>> data, bool preview)
        {
            PrintLabels(templateName, data, preview);
        }
    }
}
