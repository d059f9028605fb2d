namespace Alnotor.Infrastructure
{
  /// <summary>
  /// Информация о токене аутентификации пользователя.
  /// </summary>
  public class UserTokenInfo
  {
    /// <summary>
    /// Логин последнего пользователя.
    /// </summary>
    public string Login;

    /// <summary>
    /// Последний токен.
    /// </summary>
    public string Token;

    /// <summary>
    /// Последний токен обновления.
    /// </summary>
    public string RefreshToken;
  }
}
