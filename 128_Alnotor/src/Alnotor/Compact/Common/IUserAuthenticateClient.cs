namespace Alnotor.Compact.Common
{
    /// <summary> 
    /// Аутентификация клиента
    /// </summary>
    public interface IUserAuthenticateClient
    {
        /// <summary> 
        /// Класс аутентификации клиента </summary>
        ClientAuthenticate ClientAuth { get; set; }

        string Authenticate(string login, string password);
    }
}
