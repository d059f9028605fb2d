/*
 * Extends IAuthProvider with a CloudLite flag, a request that takes a tempuid, and events carrying
 * a mode flag or an access and refresh token pair.
 */
namespace Alnotor.Security
{
    public interface IAuthCloudLiteProvider :  IAuthProvider
    {
        event TempuidHandler TempuidUpdate;

        event TokensUpdated TokensUpdated;

        bool IsCloudLiteAuth { get; }

        void RequestTokensByTempuid(string tempuid);
    }

    public delegate void TempuidHandler(bool isCloudToServerAuthMode);

    public delegate void TokensUpdated(string accessToken, string refreshToken);
}
