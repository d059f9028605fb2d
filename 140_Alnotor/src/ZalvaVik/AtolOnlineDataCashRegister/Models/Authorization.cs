/*
 * Holds the login and password sent to the cash register service as "login" and "pass". Both are
 * fixed at construction and carry the length and content rules that the configured values must
 * meet.
 */
using Alnotor.Compact.Core;
using Newtonsoft.Json;

namespace ZalvaVik.AtolOnlineDataCashRegister.Models
{
    /// <summary>
    /// Данные авторизации
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public sealed class Authorization
    {
        /// <summary>
        /// Values are stored as given, and the attributes below state the rules. For example, a
        /// login must be 1 to 100 characters with no whitespace, so "cashier 1" breaks the pattern.
        /// </summary>
        public Authorization(string login, string password)
        {
            Login = login;
            Password = password;
        }

        /// <summary>
        /// Логин
        /// </summary>
        [JsonProperty("login", Required = Required.Always)]
        [LocalizedRequired("Login for connecting to the Atol cash register was not entered in the configuration settings.")]
        [LocalizedRegularExpression(@"^[^\s]+$", "The login cannot contain certain characters.")]
        [LocalizedStringLength(100, "The login cannot exceed 100 characters in length.")]
        public string Login { get; private set; }
        /// <summary>
        /// Пароль
        /// </summary>
        [JsonProperty("pass", Required = Required.Always)]
        [LocalizedRequired("Password for connecting to the Atol cash register was not entered in the configuration settings.")]
        [LocalizedStringLength(100, "The password cannot exceed 100 characters in length.")]
        public string Password { get; private set; }
    }
}
