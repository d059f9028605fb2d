/*
 * Defines the editor's routed commands, each owned by DocumentEditor.
 * ToolboxButton.GetCommandImageSource matches the two plain RoutedUICommands by identity to find
 * their icons. The two RoutedUICommandEx instances carry their own icon pack URI, which that
 * method falls back to.
 */
using System.Windows.Input;

namespace Alnotor.Reporting
{
  public static class DocumentEditorCommands
  {
    /// <summary>
    /// This label is what a ToolboxButton shows as its text, since GetCommandText returns a
    /// RoutedUICommand's Text.
    /// </summary>
    public static readonly RoutedUICommand InsertBarcode = new RoutedUICommand("Вставить штрихкод", "InsertBarcode", typeof(DocumentEditor));
    public static readonly RoutedUICommand CreateReportRange = new RoutedUICommand("Задать размножаемую часть", "CreateReportRange", typeof(DocumentEditor));
    /// <summary>
    /// The pack URI resolves only while the Alnotor.Reporting assembly with that Icons resource is
    /// loadable.
    /// </summary>
    public static readonly RoutedUICommandEx IncreaseTopPadding = new RoutedUICommandEx("Увеличить отступ параграфа", "IncreaseTopPadding", typeof(DocumentEditor), "pack://application:,,,/Alnotor.Reporting;Component/Icons/padding-top-increase.png");
    public static readonly RoutedUICommandEx DecreaseTopPadding = new RoutedUICommandEx("Уменьшить отступ параграфа", "DecreaseTopPadding", typeof(DocumentEditor), "pack://application:,,,/Alnotor.Reporting;Component/Icons/padding-top-decrease.png");
  }
}
