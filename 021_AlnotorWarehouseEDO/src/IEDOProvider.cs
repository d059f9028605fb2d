using System;

using Com.Alnotor.Plugin; 
namespace Alnotor.Warehouse.EDO
{
    #region IEDOProvider
    /// <summary>
    /// Общие методы взаимодействия с операторами ЭДО
    /// </summary>
    public interface IEDOProvider
    {
        /// <summary>
        /// Отправляет документ документов в оператору ЭДО
        /// </summary>
        /// <param name="documentFolder">Каталог с документом</param>
        /// <param name="certificate">Сертификат для аутентификации на операторе ЭДО</param>
        /// <param name="authParams">Строковые параметры для авторизации у разных операторов свои</param>
        string SendDocument(string documentFolder, CertificateInfo certificate, byte[] pin, string[] authParams);

        /// <summary>
        /// Unlike SendDocument, this returns nothing and takes no auth parameters.
        /// </summary>
        void SendDocumentZip(string documentInZip, CertificateInfo certificate, byte[] pin);

        void SetSecurityProvider(ISecurityProvider provider);

        /// <summary>
        /// authParams are operator-specific, as for SendDocument.
        /// </summary>
        string GetTicketXml(string documentID, CertificateInfo certificate, byte[] pin, string[] authParams);

        IFileContainer CreateContainer(Object sourceDocument);

        /// <summary>
        /// This overload signs an already built container; the next one signs a folder of
        /// documents.
        /// </summary>
        string[] ApplySignature(IFileContainer container, CertificateInfo cert, byte[] pin);

        string[] ApplySignature(string documentsFolder, CertificateInfo cert, byte[] pin);

        string SendContainer (IFileContainer container,CertificateInfo cert, byte[] pin);

        /// <summary>
        /// Название провайдера
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Получает данные пользователей по их ключу (в строковом представлении).
        /// </summary>
        /// <param name="authParams">Параметры авторизации</param>
        /// <param name="pin">Пин-код для подписывания SOAP-запроса для работы с шифрованием CMS</param>
        /// <returns>XML с информацией о пользователях</returns>
        string GetUsersXml(CertificateInfo cert, string[] authParams, string pin);

        #region Методы для тестирования
        /// <summary>
        /// Test-stand switch, read and written through a separate method pair instead of a
        /// property.
        /// </summary>
        bool GetIsTestStand();
        void SetIsTestStand(bool value);
        /// <summary>
        /// Запрос сертификата после аутентификации по ключу
        /// </summary>
        /// <param name="certAsString">Ключ</param>
        /// <param name="clientId">Идентификатор клиента</param>
        /// <param name="userId">Логин</param>
        /// <param name="userSecret">Пароль</param>
        /// <returns>сообщение о результате проверки</returns>
        string TestConnection(string certAsString, byte[] pincode, string clientId, string userId, string userSecret, bool doUseSandBox);

        /// <summary>
        /// doUseSandbox selects the sandbox endpoint, matching TestConnection's flag.
        /// </summary>
        bool TestNetwork(bool doUseSandbox);
        #endregion
    }
    #endregion

    #region IFileContainer
    public interface IFileContainer
    {
        String DocumentsFolder { get; set; }
        void AddDocumentFile(object doc);

        void CreateCardFile();
        void CreateMetaFile();

        CertificateInfo ReadCertificate();

        /// <summary>
        /// The signed and sent markers record the document's progress through the container.
        /// </summary>
        void MarkDocAsSigned();
        void MarkDocAsSent();

        void SetInvoiceSignature(string signatureFileNames);

        void CreateCustomerInformationFile(string byerFileDirectory);

        string InvoiceFileSignature { get; set; }
        /// <summary>
        /// Set once the first signature is applied so the customer signature can follow.
        /// </summary>
        bool FirstSignatureDone { get; set; }

        /// <summary>
        /// Arguments are the buyer file directory and the signature file name.
        /// </summary>
        void UpdateMetaFile(string byerFileDirectory, string signaturename);

        void CreateSecondCard(string byerFileDirectory);

        void SetCustomerSignature(string v);

        string[] ApplySignature(CertificateInfo cert, byte[] pin);

        void SetRemoteConnection(IPluginInterop remote);
    }
    #endregion    
}
