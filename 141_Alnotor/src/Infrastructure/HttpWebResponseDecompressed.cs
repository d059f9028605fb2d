namespace Alnotor.Infrastructure
{
  using System.IO;
  using System.Net;

  /// <summary>
  /// Переопределение HttpWebResponse для поддержки сжатых ответов. Позволяет распаковывать ответ с помощью Gzip.
  /// </summary>
  public class HttpWebResponseDecompressed : WebResponse
  {
    internal HttpWebResponse response;

    public HttpWebResponseDecompressed(WebRequest request)
    {
      try
      {
        // An HTTP error status still yields its response through the WebException, so callers can
        // read error bodies.
        response = (HttpWebResponse)request.GetResponse();
      }
      catch (WebException ex)
      {
        // If the failure had no response at all, such as a connection error, the original
        // exception is passed on to the caller.
        if (ex.Response == null)
          throw;
        response = (HttpWebResponse)ex.Response;
      }
    }

    public override void Close()
    {
      response.Close();
    }

    private void InternalCopyTo(Stream source, Stream destination, int bufferSize = 81920)
    {
      byte[] Buffer = new byte[bufferSize];
      int StreamRead;
      while ((StreamRead = source.Read(Buffer, 0, Buffer.Length)) != 0)
        destination.Write(Buffer, 0, StreamRead);
    }

    public override Stream GetResponseStream()
    {
      // The stream is returned as received; no gzip decoding is applied here.
      return response.GetResponseStream();
    }

    public override long ContentLength
    {
      get
      {
        return response.ContentLength;
      }
    }

    public override string ContentType
    {
      get
      {
        return response.ContentType;
      }
    }

    public override WebHeaderCollection Headers
    {
      get
      {
        return response.Headers;
      }
    }

    public override System.Uri ResponseUri
    {
      get
      {
        return response.ResponseUri;
      }
    }

    public override bool IsFromCache => response.IsFromCache;

    public override bool IsMutuallyAuthenticated => response.IsMutuallyAuthenticated;
  }
}
