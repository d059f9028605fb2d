/*
 * Describes an authentication module for Android HttpURLConnection requests. It reports its scheme
 * and type, and builds an Authorization either from a server challenge or beforehand, using the
 * given credentials.
 */
namespace Alnotor.Http
{
    using System.Net;

    public interface AlnotorIAndroidAuthenticationModule
    {
        AlnotorAuthenticationScheme Scheme { get; }

        string AuthenticationType { get; }

        bool CanPreAuthenticate { get; }

        Authorization Authenticate(string challenge, Java.Net.HttpURLConnection request, ICredentials credentials);

        Authorization PreAuthenticate(Java.Net.HttpURLConnection request, ICredentials credentials);
    }
}
