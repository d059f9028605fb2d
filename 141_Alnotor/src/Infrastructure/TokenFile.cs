namespace Alnotor.Infrastructure
{
  using Alnotor.Security;

  /// <summary>
  /// Файл сохранения токена с доступом пользователю системы с различными уровнями доступа.
  /// </summary>
  public class TokenFile : ProtectedFile<UserTokenInfo>
  {

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="TokenFile"/>.
    /// </summary>
    /// <param name="path">Путь, по которому хранится файл.</param>
    public TokenFile(string path) : base(path)
    {
      // Info starts non-null so the token source can be used before, or without, a successful
      // load.
      this.Info = new UserTokenInfo();
    }

    /// <summary>
    /// Получить или установить информацию о токенах
    /// </summary>
    public UserTokenInfo Info { get; set; }

    /// <summary>
    /// Получить данные для сохранения.
    /// </summary>
    protected override UserTokenInfo GetOriginalValue()
    {
      return this.Info;
    }

    /// <summary>
    /// Установить загруженные данные из файла.
    /// </summary>
    /// <param name="loaded">Загруженные данные из файла.</param>
    protected override void SetLoadedValue(UserTokenInfo loaded)
    {
      // A missing or empty file loads as an empty record, so Info is never left null by loading.
      Info = loaded == null ? new UserTokenInfo() : loaded;
    }
  }
}
