/*
 * Sends a JSON POST to a URL and deserializes the JSON answer into the requested type. A bearer
 * token from the connector's token manager is added when a redirect URL and redirect user are both
 * configured. A new HttpClient is created and disposed for each call.
 */
using Alnotor.Marcyronia;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Alnotor.Connectivity.Marcyronia.Managers;

internal class WebRequestManager
{
    private MarcyroniaConnector _marcyroniaConnector;

    public WebRequestManager(MarcyroniaConnector marcyroniaConnector)
    {
        _marcyroniaConnector = marcyroniaConnector;
    }

    public async Task<U> Execute<T, U>(string url, string method, T body, int timeout)
    {
        if (string.IsNullOrEmpty(url))
        {
            throw new ArgumentNullException(nameof(url));
        }

        if (string.IsNullOrEmpty(method))
        {
            throw new ArgumentNullException(nameof(method));
        }

        HttpResponseMessage response = null;
        try
        {
            using var httpClient = new HttpClient();
            // Both settings must be non-empty for the Authorization header to be added; otherwise
            // the request goes without it.
            if (!string.IsNullOrEmpty(_marcyroniaConnector.ServerRederectUrl) &&
                !string.IsNullOrEmpty(_marcyroniaConnector.ServerRederectUser))
            {
                httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + _marcyroniaConnector.TokenManager.GetToken());
            }

            response = await httpClient.PostAsJsonAsync(url, body);
            // Only a success status is deserialized. Any other status becomes a WebException
            // carrying the status code.
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<U>(await response.Content.ReadAsStringAsync());
            }
            throw response == null
                    ? new WebException("Запрос не выполнен. Ответ от сервера не получен")
                    : new WebException($"Запрос не выполнен. {response.StatusCode}");
        }
        catch (WebException exc)
        {
            // A WebException with an attached response has its body read and deserialized as U.
            // The exception raised above for a failed status has none, so it is rethrown.
            if (exc.Response != null)
            {
                return JsonConvert.DeserializeObject<U>(ReadStreamFromResponse(exc.Response));
            }
            throw;
        }
        finally
        {
            response?.Dispose();
        }
    }

    /// <summary>
    /// Reads the whole response stream as text, using StreamReader's default encoding handling.
    /// </summary>
    private string ReadStreamFromResponse(WebResponse response)
    {
        using var responseStream = response.GetResponseStream();
        using var reader = new StreamReader(responseStream);
        return reader.ReadToEnd();
    }
}
