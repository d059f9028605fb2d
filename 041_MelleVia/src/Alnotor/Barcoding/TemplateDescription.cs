namespace Alnotor.Barcoding
{
  using System.Text.RegularExpressions;
  using System.Collections.Specialized;

  /// <summary>
  /// Описывает шаблон штриходов и правила для парсинга
  /// </summary>
  public class TemplateDescription
  {
    public TemplateDescription() { }

    /// <summary>
    /// An empty pattern by default, but the Regex property stays null until RegularExpression is
    /// set.
    /// </summary>
    private string regularExpression = "";

    /// <summary>
    /// Регулярное выражение (для использования контрол групп)
    /// </summary>
    public string RegularExpression
    {
      get {
        return regularExpression; 
      }
      // The regex is rebuilt on every set; a null or invalid pattern throws here, not at match
      // time.
      set {
        regularExpression = value; 
        regEx = new System.Text.RegularExpressions.Regex(regularExpression);
      }
    }

    /// <summary>
    /// Регулярное выражение (для использования контрол групп)
    /// </summary>
    public Regex Regex
    {
      get { 
        return regEx; 
      }
    }
    private Regex regEx;

    /// <summary>
    /// Словарь, который ставит в соответстивие ID группы с её описанием.
    /// </summary>
    public NameValueCollection KeyToInfo;
  }
}
