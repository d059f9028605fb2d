namespace TheArtOfDev.HtmlRenderer.Compact.Adapters
{
  //
  // Сводка:
  //     Устанавливает начертания для шрифта.
  [global::System.Flags]
  public enum FontStyle
  {
    //
    // Сводка:
    //     Обычное начертание.
    Regular = 0,
    //
    // Сводка:
    //     Полужирное начертание.
    Bold = 1,
    //
    // Сводка:
    //     Курсивное начертание.
    Italic = 2,
    //
    // Сводка:
    //     Обычное начертание.
    Normal = 0,
    //
    // Сводка:
    //     Подчеркнутое начертание.
    Underline = 4,
  }
}
