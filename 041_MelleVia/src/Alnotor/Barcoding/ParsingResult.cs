namespace Alnotor.Barcoding
{
  using System.Collections.Specialized;

  /// <summary>
  /// Результат разделения штриходов в строке по заранее заданным правилам.
  /// </summary>
  public class ParsingResult
  {
    public ParsingResult() { }

    /// <summary>
    /// Значения параметров разбора по описанным правилам. 
    /// Ключ - идентификатор правила, значение - строка со значением.
    /// </summary>
    public NameValueCollection Values = new NameValueCollection();

    /// <summary>
    /// Правила разбора, с которыми сработала текущая строка по описанным правилам. 
    /// Ключ - идентификатор правила, значение - само правило.
    /// </summary>
    public NameValueCollection PatternInfos = new NameValueCollection();

    /// <summary>
    /// Значения параметров разбора по описанным правилам. 
    /// Ключ - идентификатор правила, значение - строка со значением.
    /// </summary>
    public string this[string key]
    {
      get {
        // Reads through Values only; PatternInfos is not consulted.
        return this.Values[key]; 
      }
    }
  }

}
