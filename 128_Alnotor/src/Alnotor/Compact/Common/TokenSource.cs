/*
 * Keeps the access token, refresh token and login in memory. Every read and write happens under
 * one lock, so callers on different threads see the three values change together.
 */
namespace Alnotor.Compact.Common
{
    public class TokenSource : ITokenSource
    {
        private string _token;
        private string _refreshToken;
        private object _lock = new object();

        public string Login { get; private set; }
        #region ITokenSource Members


        public string GetToken()
        {
            lock (_lock)
            {
                return _token;
            }
        }
        public string GetRefreshToken()
        {
            lock (_lock)
            {
                return _refreshToken;
            }
        }
        /// <summary>
        /// Leaves the refresh token as it is, which lets ClientAuthenticate drop only the access
        /// token after a 401.
        /// </summary>
        public void SetToken(string login, string token)
        {
            lock (_lock)
            {
                Login = login;
                _token = token;
            }
        }

        public void SetToken(string login, string token, string refreshToken)
        {
            lock (_lock)
            {
                Login = login;
                _refreshToken = refreshToken;
                _token = token;
            }
        }

        #endregion
    }
}
