namespace Alnotor.Warehouse.DataService.Authorization
{
    /// <summary>
    /// Identifies a user together with a device. Both parts may be null: the shorter constructors
    /// leave Device null, and both properties stay settable after construction.
    /// </summary>
    public class UserKey : IUserKey
    {
        /// <summary>
        /// Создание объекта пользователя
        /// (это публичный ключ)
        /// </summary>
        public UserKey()
            : this(null, null)
        {
        }

        /// <summary>
        /// Создание объекта пользователя
        /// (это публичный ключ)
        /// </summary>
        /// <param name="login"> Пользователь "спец-имя": login:password в base64</param>
        public UserKey(string login)
            : this(login, null)
        {
        }

        /// <summary>
        /// Создание объекта пользователя
        /// (это публичный ключ)
        /// </summary>
        /// <param name="login"> Пользователь "спец-имя": login:password в base64</param>
        public UserKey(string login, string device)
        {
            // Values are stored as given, without checks.
            this.Login = login;
            this.Device = device;
        }

        /// <summary>
        /// Устройство пользователя
        /// </summary>
        public string Device { get; set; }

        /// <summary>
        /// Авторизованное имя
        /// </summary>
        public string Login { get; set; }
    }
}
