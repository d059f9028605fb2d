/*
 * Wraps an HTTP request so that the body written through GetRequestStream is gzip-compressed,
 * while every other member passes straight through to the inner HttpWebRequest. The caller sets
 * method, headers and content type through this wrapper exactly as on the inner request, writes
 * the body and then calls GetResponse on it.
 */
namespace Alnotor.Infrastructure
{
  using System;
  using System.IO;
  using System.IO.Compression;
  using System.Net;
  using System.Runtime.Remoting;

  /// <summary>
  /// Переопределение HttpWebRequest для сжатия на лету с помощью Gzip.
  /// </summary>
  public class HttpWebRequestCompressed : WebRequest
  {
    private HttpWebRequest request;

    /// <summary>
    /// The cast throws InvalidCastException when the given request is not an HttpWebRequest.
    /// </summary>
    public HttpWebRequestCompressed(WebRequest request)
    {
      this.request = (HttpWebRequest)request;
    }

    public override WebResponse GetResponse()
    {
      return request.GetResponse();
    }

    public override Stream GetRequestStream()
    {
      // The gzip footer is written only when the returned stream is closed or disposed, so close
      // it before calling GetResponse. This wrapper adds no headers of its own.
      return new GZipStream(request.GetRequestStream(), CompressionMode.Compress);
    }

    public override string Method
    {
      get
      {
        return request.Method;
      }
      set
      {
        request.Method = value;
      }
    }

    public override WebHeaderCollection Headers
    {
      get
      {
        return request.Headers;
      }
      set
      {
        request.Headers = value;
      }
    }

    public override string ContentType
    {
      get
      {
        return request.ContentType;
      }
      set
      {
        request.ContentType = value;
      }
    }

    public override Uri RequestUri
    {
      get
      {
        return request.RequestUri;
      }
    }


    public override System.Net.Cache.RequestCachePolicy CachePolicy { get => request.CachePolicy; set => request.CachePolicy = value; }
    public override string ConnectionGroupName { get => request.ConnectionGroupName; set => request.ConnectionGroupName = value; }
    public override long ContentLength { get => request.ContentLength; set => request.ContentLength = value; }
    public override ICredentials Credentials { get => request.Credentials; set => request.Credentials = value; }
    public override bool UseDefaultCredentials { get => request.UseDefaultCredentials; set => request.UseDefaultCredentials = value; }
    public override IWebProxy Proxy { get => request.Proxy; set => request.Proxy = value; }
    public override bool PreAuthenticate { get => request.PreAuthenticate; set => request.PreAuthenticate = value; }
    public override int Timeout { get => request.Timeout; set => request.Timeout = value; }

    /// <summary>
    /// Hash code and equality come from the inner request, so the wrapper compares equal to the
    /// wrapped HttpWebRequest itself.
    /// </summary>
    public override int GetHashCode()
    {
      return request.GetHashCode();
    }

    public override bool Equals(object obj)
    {
      return request.Equals(obj);
    }



    public override string ToString()
    {
      return request.ToString();
    }

    public override object InitializeLifetimeService()
    {
      return request.InitializeLifetimeService();
    }

    public override ObjRef CreateObjRef(Type requestedType)
    {
      return request.CreateObjRef(requestedType);
    }

    public override IAsyncResult BeginGetResponse(AsyncCallback callback, object state)
    {
      return request.BeginGetResponse(callback, state);
    }

    public override WebResponse EndGetResponse(IAsyncResult asyncResult)
    {
      return request.EndGetResponse(asyncResult);
    }

    /// <summary>
    /// The asynchronous path hands out the inner stream without the GZipStream wrapper, so its body
    /// is sent uncompressed.
    /// </summary>
    public override IAsyncResult BeginGetRequestStream(AsyncCallback callback, object state)
    {
      return request.BeginGetRequestStream(callback, state);
    }

    public override Stream EndGetRequestStream(IAsyncResult asyncResult)
    {
      return request.EndGetRequestStream(asyncResult);
    }

    public override void Abort()
    {
      request.Abort();
    }
  }
}
