/*
 * Factory for the zhttp prefixes; each call builds a fresh ZHttpWebRequest.
 */
using System;
using System.Net;

namespace Alnotor.Web
{
    class ZHttpWebRequestCreate : IWebRequestCreate
    {
        public WebRequest Create(Uri uri)
        {
            return new ZHttpWebRequest(uri);
        }
    }
}
