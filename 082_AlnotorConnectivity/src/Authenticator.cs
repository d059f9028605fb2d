/*
 * Declares the result record of a user credential check and the asynchronous contract that
 * produces it for a named instance.
 */
using System;
using System.Threading.Tasks;
namespace Alnotor.Connectivity
{
    public class LoginInfo
    {
        public string Login { get; set; }
        public string Role { get; set; }
        public string GroupId { get; set; }
        public bool Success { get; set; }
        public bool NoConnection { get; set; }
        public Exception Exception { get; set; }
    }
    public interface IConnectorAuthenticator
    {
        /// <summary>
        /// Callers await the returned task to obtain the LoginInfo.
        /// </summary>
        Task<LoginInfo> CheckUser(string login, string password, string instance);
    }
}
