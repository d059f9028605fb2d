/*
 * Holds the login and password for the Authorize call; it has no accessors, only the two values
 * given to the constructor.
 */
namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
    public class WebKassaApiAuthorizeRequest
    {
        string Login;
        string Password;

        public WebKassaApiAuthorizeRequest(string login, string password)
        {
            Login = login;
            Password = password;
        }
    }
}
