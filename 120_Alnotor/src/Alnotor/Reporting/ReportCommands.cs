using System.Windows.Input;

namespace Alnotor.Reporting
{
    /// <summary>
    /// The designer toolbar's commands (DocumentEditor.xaml); those that DocumentEditorCommands or
    /// ReportingCommands already hold are the same command objects.
    /// </summary>
    public static class ReportCommands
    {
        public static readonly RoutedUICommand PrintingPreferences = ReportingCommands.ReportTemplatePrintingPreferences;
        public static readonly RoutedUICommand PrintingToServer = ReportingCommands.ReportTemplatePrintingToServer;
        public static readonly RoutedUICommand InsertBarcode = DocumentEditorCommands.InsertBarcode;
        public static readonly RoutedUICommand CreateRepetitiveRange = DocumentEditorCommands.CreateReportRange;
        public static readonly RoutedUICommand InsertTable = new RoutedUICommand("Вставить таблицу", "InsertTable", typeof(DocumentEditor));
        public static readonly RoutedUICommand AddRowAbove = new RoutedUICommand("Добавить строку выше", "AddRowAbove", typeof(DocumentEditor));
        public static readonly RoutedUICommand InsertPageBreak = new RoutedUICommand("Разрыв страницы", "InsertPageBreak", typeof(DocumentEditor));
    }
}
