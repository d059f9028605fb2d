using System.Collections.Generic;

namespace Alnotor.Warehouse.EDO
{
	/// <summary>
	/// Интерфейс криптографического поставщика услуг
	/// 
	/// Методы: Подписать, расшифровать, проверить сертификат
	/// </summary>
	public interface ISecurityProvider
	{
        /// <summary>
        /// В текущем проекте расшифровываем ответ на запрос сертификата по ключу
        /// </summary>
        /// <param name="cmsEnvelopedData">Собственно данные</param>
        /// <param name="certificate">сертификат</param>
        /// <param name="pin">PIN-код для проверки сертификата</param>
        byte[] DecryptCmsEnvelopedData(byte[] cmsEnvelopedData, CertificateInfo certificate, byte[] pin);
		/// <summary>
		/// Returns a PKCS#7 signature over data made with the given certificate's key, unlocked by
		/// pin.
		/// </summary>
		byte[] CreatePKCS7Sign(byte[] data, CertificateInfo certificate, byte[] pin);
		/// <summary>
		/// Lists certificates available from this provider, used with IsPrefferedFor to choose a
		/// provider.
		/// </summary>
		IList<CertificateInfo> GetCertificates();

		/// <summary>
		/// Название провайдера
		/// </summary>
		string Name { get; }

        /// <summary>
        /// Этот поставщик услуг предпочтительнее для указанного сертификата
        /// </summary>
        bool IsPrefferedFor(CertificateInfo certificate);

        /// <summary>
        /// Прекращает все текущие действия поставщика (если есть).
        /// </summary>
        void StopAll();

        /// <summary>
        /// Было ли обновление профиля
        /// В Такском было обновление, чтобы подрубить не включенный профиль ЭДО
        /// </summary>
        bool GetUpdated();

        /// <summary>
        /// Подготавливает к отключению
        /// В Такском - отливает соединение
        /// </summary>
        void PreStopAll();
	}
}
