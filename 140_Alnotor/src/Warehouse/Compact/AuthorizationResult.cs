/*
 * Holds the fixed outcome of a login attempt: the error constructor always means failure and lets
 * the caller say whether the server was reachable, while the user constructor always means success
 * with a connection.
 */
using Alnotor.Security;

namespace Alnotor.Warehouse.Compact
{
    public class AuthorizationResult
    {
        #region Construtors
        public AuthorizationResult(string error, bool hasConnection)
        {
            Error = error;
            Success = false;
            HasConnection = hasConnection;
        }

        public AuthorizationResult(User user)
        {
            User = user;
            Success = true;
            HasConnection = true;
        }
        #endregion

        #region Properties

        public bool Success { get; private set; }

        public string Error { get; private set; }

        public bool HasConnection { get; private set; }

        public User User { get; private set; }

        #endregion
    }
}
