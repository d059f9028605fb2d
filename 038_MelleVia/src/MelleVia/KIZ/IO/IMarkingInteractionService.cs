namespace MelleVia.KIZ.IO
{
    /// <summary>
    /// Интерфейс взаимодействия с сервисом маркировки
    /// </summary>
    public interface IMarkingInteractionService
    {
        /// <summary>
        /// The thumbprint is passed by ref, so the method may replace it with the certificate
        /// actually used.
        /// </summary>
        string CommunicateMessageTX(string xmlMessage, ref string certificateThumbprint);
        string CommunicateMessageRX(string xmlMessage, ref string certificateThumbprint);  
    }
}
