namespace Alnotor.Marcyronia
{
    using Newtonsoft.Json;

    /// <summary>
    /// Holds the key sent with registration requests. It is a mutable static field, so it must be
    /// assigned before use.
    /// </summary>
    public static class RegistrationKeyHolder
    {
        /// <summary>
        /// входной ключ
        /// </summary>
        /// <remarks>
        /// секретный код, передаваемый в запросе по адресу
        /// </remarks>
        public static string RegId = "YOUR-REGISTRATION-KEY";
    }

    /// <summary>
    /// Request body for client registration. It is serialised using the JsonProperty names below.
    /// </summary>
    public class RegistrationRequest
    {
        /// <summary>
        /// адрес клиентского программного интерфейса
        /// </summary>
        [JsonProperty(PropertyName = "address")]
        public string Address;

        /// <summary>
        /// информация по доступу к ГИС МТ
        /// </summary>
        [JsonProperty(PropertyName = "accessFrom")]
        public InstallationDescription AccessFrom;
    }

    public class InstallationDescription
    {
        /// <summary>
        /// адрес электронной почты представителя участника оборота;
        /// </summary>
        [JsonProperty(PropertyName = "email")]
        public string Email;

        /// <summary>
        /// номер телефона представителя участника оборота
        /// </summary>
        [JsonProperty(PropertyName = "phone")]
        public string Phone;

        /// <summary>
        /// фамилия представителя участника оборота
        /// </summary>
        [JsonProperty(PropertyName = "lastName")]
        public string LastName;

        /// <summary>
        /// имя представителя участника оборота
        /// </summary>
        [JsonProperty(PropertyName = "firstName")]
        public string Firstname;

        /// <summary>
        /// отчество представителя участника оборота
        /// </summary>
        [JsonProperty(PropertyName = "middleName")]
        public string MiddleName;

        /// <summary>
        /// должность представителя участника оборота
        /// </summary>
        [JsonProperty(PropertyName = "position")]
        public string Position;

        /// <summary>
        /// номер телефона доверенного лица (необязательный параметр)
        /// </summary>
        [JsonProperty(PropertyName = "applicantPhone")]
        public string ApplicantPhone;

        /// <summary>
        /// адрес электронной почты доверенного лица (необязательный параметр)
        /// </summary>
        [JsonProperty(PropertyName = "applicantEmail")]
        public string ApplicantEmail;

        /// <summary>
        /// перечень IP-адресов (при регистрации клиента на основании сертификата серверного типа)
        /// </summary>
        [JsonProperty(PropertyName = "ipDetails")]
        public IPDetails IpDetails;
    }

    public class IPDetails
    {
        /// <summary>
        /// IP-адрес клиента
        /// </summary>
        [JsonProperty(PropertyName = "ip")]
        public string Ip;

        /// <summary>
        /// комментарий к IP-адресу (необязательный параметр)
        /// </summary>
        [JsonProperty(PropertyName = "comment")]
        public string Comment;
    }

    /// <summary>
    /// Registration result. All three fields arrive as plain strings.
    /// </summary>
    public class RegistrationResponce
    {
        /// <summary>
        /// итоговый статус регистрации УТ в ГИС МТ
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public string Status;

        /// <summary>
        /// информация о подключении к ОМС
        /// </summary>
        [JsonProperty(PropertyName = "omsConnection")]
        public string OmsConnection;

        /// <summary>
        /// причина отказа регистрации
        /// </summary>
        [JsonProperty(PropertyName = "rejectionReason")]
        public string RejectionReason;
    }
}
