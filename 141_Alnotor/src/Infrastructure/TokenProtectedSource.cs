namespace Alnotor.Infrastructure
{
  using System;
  using Alnotor.Security;

  /// <summary>
  /// Источник токенов, сохраняющий данные в файл с защитой от несанкционированного доступа.
  /// </summary>
  public class TokenProtectedSource : ITokenSource
  {
    private string _path;
    private TokenFile _tokenSource;
    private readonly bool _tokenFileExists;
    private string _token;
    private string _refreshToken;
    private string _fileNameFormat = "Alnotor.ClientToken{0}.smc";

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="TokenProtectedSource"/>.
    /// </summary>
    /// <param name="path">Путь для хранения токенов.</param>
    public TokenProtectedSource(string path)
    {
      // An empty argument yields the file name with no suffix; with a null path the file is
      // resolved against the process working directory.
      string fileName = string.Format(_fileNameFormat, string.Empty);
      _path = path == null ? fileName : System.IO.Path.Combine(path, fileName);
      _tokenSource = new TokenFile(_path);

      // Load runs before the existence check, so _tokenFileExists reflects the file as it is on
      // disk after loading, and later saves only write to a file that already existed unless
      // savePermanently is passed.
      this._tokenSource.Load();
      _tokenFileExists = System.IO.File.Exists(_path);
      SetLoginProperty();
    }

    /// <summary>
    /// Mirrors the login stored in the file into Login; Login becomes null when there is no loaded
    /// info.
    /// </summary>
    private void SetLoginProperty()
    {
      if (_tokenSource == null)
      {
        Login = null;
        return;
      }

      UserTokenInfo info = _tokenSource.Info;
      if (info == null)
      {
        Login = null;
        return;
      }

      // получаем логин, который сохранился в файле
      Login = info.Login;
    }

    #region Члены ITokenSource

    /// <summary>
    /// Устанавливает значение имени пользователя, сохраненное от последней успешной аутентификации.
    /// </summary>
    public string Login { get; set; }

    /// <summary>
    /// Устанавливает значение пароля, сохраненное от последней успешной аутентификации.
    /// </summary>
    public string Password { get; set; }

    /// <summary>
    /// Событие изменения токена.
    /// </summary>
    public event EventHandler TokenSourceUpdated;

    /// <summary>
    /// Сохранить имя пользователя и токен в файл с защитой от несанкционированного доступа.
    /// </summary>
    /// <param name="login">Имя пользователя.</param>
    /// <param name="token">Токен.</param>
    public void SetToken(string login, string token)
    {
      this.SetToken(login, token, null as string, false);
    }

    /// <summary>
    /// Сохранить имя пользователя и токен в файл с защитой от несанкционированного доступа.
    /// </summary>
    /// <param name="login">Имя пользователя.</param>
    /// <param name="token">Токен.</param>
    /// <param name="savePermanently">Сохранить в файл, даже если он еще не существует.</param>
    public void SetToken(string login, string token, bool savePermanently)
    {
      this.SetToken(login, token, null as string, savePermanently);
    }

    /// <summary>
    /// Получить сохраненный токен
    /// </summary>
    public string GetToken()
    {
      // The first call caches the file's token; after that the cached value wins until ResetToken
      // clears it, so a reload through UpdateState is not seen while the cache is set.
      if (_token == null)
      {
        _token = this._tokenSource.Info.Token;
      }
      return _token;
    }

    /// <summary>
    /// Сохранить имя пользователя, токен и токен обновления в файл с защитой от несанкционированного доступа.
    /// </summary>
    /// <param name="login">Имя пользователя.</param>
    /// <param name="token">Токен.</param>
    /// <param name="refreshToken">Токен обновления.</param>
    public void SetToken(string login, string token, string refreshToken)
    {
      SetToken(login, token, refreshToken, false);
    }

    /// <summary>
    /// Сохранить имя пользователя, токен и токен обновления в файл с защитой от несанкционированного доступа.
    /// </summary>
    /// <param name="login">Имя пользователя.</param>
    /// <param name="token">Токен.</param>
    /// <param name="refreshToken">Токен обновления.</param>
    /// <param name="savePermanently">Сохранить в файл, даже если он еще не существует.</param>
    public void SetToken(string login, string token, string refreshToken, bool savePermanently)
    {
      // When Info is null nothing is cached, saved or raised, so the call has no effect at all.
      if (this._tokenSource.Info != null)
      {
        this._tokenSource.Info.Login = login;
        this._tokenSource.Info.Token = token;
        this._tokenSource.Info.RefreshToken = refreshToken;
        // сохраняем последний токен в кеше, чтобы не обращаться к файлу
        this._token = token;
        this._refreshToken = refreshToken;

        // Without savePermanently, a client that never had a token file keeps the tokens in memory
        // only.
        if (_tokenFileExists || savePermanently)
        {
          try
          {
            // A failed save is only logged; the in-memory tokens stay updated and the event still
            // fires.
            this._tokenSource.Save();
          }
          catch (Exception ex)
          {
            Log.Write(MultiLang.TR.Translate("AXsNlg-144", "Failed to save file with the last connection token"), ex, Log.LogType.Warning);
          }
        }

        // Login is reset from the file info, which overwrites any value a caller assigned to Login
        // directly.
        SetLoginProperty();

        if (TokenSourceUpdated != null)
        {
          TokenSourceUpdated(this, new EventArgs());
        }
      }
    }

    /// <summary>
    /// Получить сохраненный токен обновления.
    /// </summary>
    public string GetRefreshToken()
    {
      // Same caching rule as GetToken: the file is read only while the cached refresh token is
      // null.
      if (_refreshToken == null)
      {
        _refreshToken = _tokenSource.Info.RefreshToken;
      }
      return _refreshToken;
    }

    /// <summary>
    /// Сбросить сохраненный токен.
    /// </summary>
    public void ResetToken()
    {
      // The refresh token is dropped only when the access token was already empty, so a second
      // reset in a row clears both and forces the next reads back to the file.
      if (string.IsNullOrEmpty(_token))
      {
        this._refreshToken = null;
      }
      // сбрасываем токен доступа
      _token = null;
    }

    /// <summary>
    /// Сохранить последнее значение токена и токена обновления в соответствующем источнике сохранения.
    /// </summary>
    public void SaveState()
    {
      // Unlike SetToken, this saves even when the file did not exist before.
      if (this._tokenSource.Info != null)
      {
        try
        {
          this._tokenSource.Save();
        }
        catch (Exception ex)
        {
          Log.Write(MultiLang.TR.Translate("AXsNlg-144", "Failed to save file with the last connection token"), ex, Log.LogType.Warning);
        }
      }
    }

    /// <summary>
    /// Обновить последнее значение токена и токена обновления, прочитав соответствующий источник сохранения.
    /// </summary>
    public void UpdateState()
    {
      if (this._tokenSource.Info != null)
      {
        // обновляем данные кеша из файла
        try
        {
          // Only refreshes Info; the cached _token and _refreshToken are left as they are, so
          // callers must ResetToken to see the reloaded values.
          this._tokenSource.Load();
        }
        catch (Exception ex)
        {
          Log.Write("Failed to load last connection token from file", ex, Log.LogType.Warning);
        }
      }
    }

    #endregion
  }
}
