/*
 * Holds the access and refresh tokens that ClientAuthenticate reads to choose its Authorization
 * scheme and updates from responses.
 */
namespace Alnotor.Compact.Common
{
    public interface ITokenSource
    {
        string Login { get; }
        void SetToken(string login, string token);

        void SetToken(string login, string token, string refreshToken);

        string GetToken();
        string GetRefreshToken();
    }
}
