/*
 * Logs into a web portal by posting a login form, then scrapes its HTML pages with HtmlAgilityPack
 * to read the company name, upload an import file and find and download import or export files.
 * Session cookies live in one shared CookieContainer, and every request runs through GetWebClient
 * on a fresh client built over that container. Each public operation first calls SetLoginFlag,
 * which logs in only while _logined is false. Any WebException in GetWebClient clears _logined, so
 * the next operation logs in again.
 */
using System;
using System.Text;
using System.Linq;
using System.Net;

using Alnotor.Core;
using HtmlAgilityPack;
using MelleVia.KIZ.IO.Web;
using MelleVia.KIZ.DB;

namespace MelleVia.KIZ.IO
{
  /// <summary>
  /// Реализация интерфейса низкоуровнего взаимодействия с ируклвой загрузки/выгрузки
  /// </summary>
  public class GS1LowLevelInteractionService : IGs1LowLevelInteractionService
  {
    /// <summary>
    /// Shared by every client, so cookies set by Login are sent with later requests.
    /// </summary>
    private CookieContainer _container;
    /// <summary>
    /// Set by SetLoginFlag, and cleared by Test and by any WebException caught in GetWebClient.
    /// </summary>
    private bool _logined;
    private readonly object _webClientLoginedLockObject;
    #region Constructor

    public GS1LowLevelInteractionService()
    {
      _container = new CookieContainer();
      _webClientLoginedLockObject = new object();
    }
    #endregion
    #region Login

    public bool Test(string gln, string pass)
    {
      lock (_webClientLoginedLockObject)
      {
        // Clearing the flag makes SetLoginFlag perform a real login instead of returning early.
        _logined = false;

        SetLoginFlag(gln, pass);
      }

      // A rejected login surfaces as the exception thrown by SetLoginFlag; a login that leaves
      // the flag false returns false.
      return _logined;
    }
    #endregion
    #region GetCompanyName
    public string GetCompanyName(string gln, string pass)
    {
      string result = null;

      SetLoginFlag(gln, pass);

      GetWebClient(client =>
      {
        try
        {
          var response = client.DownloadString("/Pages/");

          var documentHtml = new HtmlDocument();
          documentHtml.LoadHtml(response);

          // Finds the first row with one child node whose text contains the marker, then takes the
          // second row (index 1) under that row's parent. A missing node throws, which the empty
          // catch swallows, so the method returns null.
          var node = documentHtml.DocumentNode
            .Descendants("tr")
            .FirstOrDefault(x => x.ChildNodes.Count == 1 && x.InnerText.Contains("Организация")).ParentNode
            .Descendants("tr")
            .ElementAt(1);

          result = node.InnerText.Trim();
        }
        catch
        {
        }
      });

      return result;
    }

    private void SetLoginFlag(string gln, string pass)
    {
      if (_logined)
        return;

      // Only a rejected response produces a message and an exception. A login that passes the
      // check but leaves one cookie or fewer sets the flag to false without throwing.
      _logined = Login(gln, pass, out var errorMessage);

      if (!string.IsNullOrEmpty(errorMessage))
        throw new Exception(errorMessage);
    }
    #endregion

    #region UploudImport

    public bool UploadImport(string gln, string password, string pathToFile)
    {
      SetLoginFlag(gln, password);

      var result = false;

      GetWebClient(client =>
      {
        // UploadFile returns the response body, and an empty or null body counts as failure.
        var data = client.UploadFile("/Pages/UploadImport.aspx", "POST", pathToFile);

        if (data == null || data.Length == 0)
          return;

        result = true;
      });

      return result;
    }

    #endregion
    #region DownloadImport

    public bool DownloadImport(string gln, string password, string fileName, string pathToSave, ILog log)
    {
      SetLoginFlag(gln, password);

      bool result = false;

      GetWebClient((client) =>
      {
        string response = client.DownloadString("/Pages/Downloads");

        HtmlAgilityPack.HtmlDocument html = new HtmlAgilityPack.HtmlDocument();
        html.LoadHtml(response);

        // Takes the first link whose text contains fileName, ignoring case.
        HtmlNode fileNode = html.DocumentNode.Descendants("a").FirstOrDefault(x => x.InnerText.Contains(fileName, StringComparison.InvariantCultureIgnoreCase));
        if (fileNode == null)
        {
          log.Write("Not found main node");
          return;
        }

        // Takes the fourth row (index 3) under the link's grandparent. Fewer than four rows makes
        // ElementAt throw.
        HtmlNode rowWithFiles = fileNode.ParentNode.ParentNode.Descendants("tr").ElementAt(3);
        if (rowWithFiles == null)
        {
          log.Write("Not found node with files");
          return;
        }

        // The file is downloaded only if the row's HTML contains at least one of the three
        // markers; otherwise result stays false.
        if (!rowWithFiles.InnerHtml.ContainsIgnoreCase("заявка на получение кодов")
          && !rowWithFiles.InnerHtml.ContainsIgnoreCase("0000")
          && !rowWithFiles.InnerHtml.ContainsIgnoreCase("#"))
          return;

        string refUrl = fileNode.Attributes["href"].Value;
        // The href is treated as a path relative to /Pages/.
        client.DownloadFile("/Pages/" + refUrl, pathToSave);
        result = true;
      });

      return result;
    }

    #endregion
    #region Export
    public string RequestExportAndReturnFileName(string gln, string password)
    {
      string result = null;

      SetLoginFlag(gln, password);
      result = null;

      // With no cookies at all, Test forces a fresh login.
      if (_container.Count == 0)
        Test(gln, password);

      GetWebClient(client =>
      {
        // The response body itself is taken as a file name, so "abc.xlsx" yields "abc" below.
        result = client.DownloadString("/Pages/Export");
      });

      if (string.IsNullOrEmpty(result))
        throw new InvalidOperationException("Invalid response " + result + "Probably, our IP is BLOCKED!");

      return System.IO.Path.GetFileNameWithoutExtension(result);
    }

    public bool DownloadExport(string gln, string password, string fileName, string pathToSave)
    {
      SetLoginFlag(gln, password);
      bool result = false;
      GetWebClient(client =>
      {
        string response = client.DownloadString($"/Pages/Downloads");
        try
        {
          HtmlAgilityPack.HtmlDocument html = new HtmlAgilityPack.HtmlDocument();
          html.LoadHtml(response);

          HtmlNode fileNameNode = html.DocumentNode.Descendants("a").FirstOrDefault(x => x.InnerText.Contains(fileName, StringComparison.InvariantCultureIgnoreCase));

          // Requires the last direct row under the link's grandparent to contain the marker text.
          // If no link matches, the NullReferenceException is caught and false is returned.
          if (!fileNameNode.ParentNode.ParentNode.Elements("tr").Last().InnerText.Trim().Contains("заявка на получение кодов"))
            return;

          string urlOfFile = fileNameNode.Attributes
            .First(x => x.Name == "href").Value;

          client.DownloadFile("/Pages/" + urlOfFile, pathToSave);

          result = true;
        }
        catch (NullReferenceException)
        {
        }
      });

      return result;
    }

    #endregion


    #region Private methods implementation

    /// <summary>
    /// Попытка логиниться
    /// </summary>
    /// <returns>true - логин прошел и можно работать</returns>
    private bool Login(string gln, string password, out string warrningMessage)
    {
      var result = false;
      var checkMessage = string.Empty;

      GetWebClient((client) =>
      {
        client.Headers.Clear();
        client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";

        // Both values are URL-escaped, so a password "a&b" is sent as "a%26b" and cannot split the
        // form fields.
        var postData = string.Format("LoginDiv$txtLogin={0}&LoginDiv$txtPassword={1}&LoginDiv$btnLogin=Log+In",
          Uri.EscapeDataString(gln ?? string.Empty),
          Uri.EscapeDataString(password ?? string.Empty));

        var response = client.UploadString("/", postData);

        // A response containing "LOGIN" is read as a rejected login.
        if (!CheckCorrectLogIn(response, "LOGIN", out checkMessage))
          return;

        // Success requires more than one cookie in the container.
        result = _container != null && _container.Count > 1;
      });

      warrningMessage = checkMessage;
      return result;
    }

    /// <summary>
    /// Проверить корректность логина
    /// </summary>
    /// <param name="response">Ответ от сервера</param>
    /// <param name="checkMessage">Сообщение о результате проверки логина</param>
    /// <returns>True - проверку прошли</returns>
    private bool CheckCorrectLogIn(string response, string keyBadString, out string checkMessage)
    {
      checkMessage = string.Empty;

      if (string.IsNullOrEmpty(response))
        return false;

      // IndexOf is case-sensitive, so the key is checked as given and in upper case.
      if (!KeyHit(response, keyBadString) && !KeyHit(response, keyBadString.ToUpper()))
        return true;

      checkMessage = "Ошибка входа, неавторизованый доступ";
      return false;
    }

    /// <summary>
    /// Поиск ключевого значения в строке
    /// </summary>
    /// <param name="response"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    private bool KeyHit(string response, string key)
    {
      if (response.IndexOf(key) < 0)
        return false;

      return true;
    }


    /// <summary>
    /// Выолняет некоторое действие над WebClient'ом
    /// </summary>
    /// <param name="action">Действие, которое будет выполнено с WebClient'ом</param>
    private void GetWebClient(Action<WebClient> action)
    {
      try
      {
        WebClientEx client = null;
        lock (_webClientLoginedLockObject)
        {
          // Only client creation is locked; the action runs outside the lock, so requests from
          // different threads can overlap.
          client = new WebClientEx(_container);
          client.Encoding = Encoding.UTF8;
        }

        try
        {
          action(client);
        }
        finally
        {
          client.Dispose();
        }
      }
      catch (WebException ex)
      {
        // Clearing the flag forces a fresh login on the next operation. A 401 is rethrown with a
        // login-error message. Other protocol errors are swallowed and leave the caller's result
        // at its default. Non-protocol errors are rethrown unchanged.
        _logined = false;
        if (ex.Status == WebExceptionStatus.ProtocolError)
        {
          if (ex.Response is HttpWebResponse response && response.StatusCode == HttpStatusCode.Unauthorized)
            throw new WebException("Ошибка входа, неавторизованый доступ", ex);
        }
        else
        {
          throw;
        }
      }
    }

    #endregion
  }
}
