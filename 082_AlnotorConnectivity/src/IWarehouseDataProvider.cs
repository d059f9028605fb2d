using System.Collections.Specialized;

using Alnotor.Warehouse;


namespace Alnotor.Connectivity
{
	/// <summary>
	/// Базовый интерфейс для provider-а, т.е. сущности, экспортирующей данные в перезабиваемый сторедж (представленный итерфейсом <see cref="IWarehouseDataStorage"/>)
	/// </summary>
	public interface IWarehouseDataProvider
	{
		/// <summary>
		/// Проинициализировать своё состояние из файла конфигурации приложения
		/// (обычно используются настройки, начинающиеся на "<c>Provider.</c>")
		/// </summary>
		void Initialize(NameValueCollection appSettings);


		/// <summary>Проверка необходимости обновления пользователей</summary>
		/// <param name="version">Версия пользователей на клиенте</param>
		/// <returns>true > пользователи требуют обновления</returns>
		bool NeedUpdateUsers(string version);

		/// <summary>Проверка необходимости обновления складов и зон</summary>
		/// <param name="version">Версия складов на клиенте</param>
		/// <returns>true > склады требуют обновления</returns>
		bool NeedUpdateWarehouses(string version);

		/// <summary>
		/// Проверяет необходимость обновления паллет
		/// </summary>
		/// <param name="palletsBookVersion">
		/// Версия паллет
		/// </param>
		bool NeedUpdatePallets(string palletsBookVersion);


		/// <summary>
		/// Проверяет необходимость обновления файла шаблонов
		/// </summary>
		/// <param name="classificatorsVersion">
		/// Версия файла шаблонов
		/// </param>
		bool NeedUpdateClassificators(string classificatorsVersion);

		/// <summary>
		/// Проверяет необходимость обновления продуктов
		/// </summary>
		/// <param name="productsBookVersion">
		/// Версия продуктов
		/// </param>
		bool NeedUpdateProducts(string productsBookVersion);

		/// <summary>Выгрузить список пользователей</summary>
		UserCollection GetUsers();

		/// <summary>Выгрузить список складов и зон для них</summary>
		WarehouseCollection GetWarehouses();


		/// <summary>
		/// Выгружает объект, описывающий шаблоны
		/// </summary>
		ClassificatorsBookObject GetClassificators();

		/// <summary>
		/// Returns the whole pallet book in one object, unlike products, which are sent only as the
		/// changes the client needs. Callers are expected to ask NeedUpdatePallets with the
		/// client's pallet book version first and download only when it returns true. That keeps
		/// the call rare, since every call sends the full book to the terminal.
		/// </summary>
		PalletsBookObject GetPallets();


		/// <summary>
		/// Выгружает список продуктов, которые нуждаются в обновении их на клиенте
		/// </summary>
		/// <param name="clientVersions">
		/// Коллекция версий продуктов, имеющихся на клиенте
		/// </param>
		ProductsUpdate GetProductsUpdate(EntityVersionCollection clientVersions);

		/// <summary>
		/// Takes a version string and returns nothing, so the caller gets no sign of whether the
		/// refresh happened. It sits beside NeedUpdateProducts and GetProductsUpdate, which also
		/// work with product versions. It is the only member here that a terminal does not need for
		/// its own exchange.
		/// </summary>
		void RefreshProductsFile(string version);


		/// <summary>Проверяет, есть ли для этого пользователя требующие обменяться документы (и какие)</summary>
		/// <param name="deviceInfo">идентификация устройства</param>
		/// <param name="onlyPersonalDocuments">true, если учитывать только документы, назначенные лично этому пользователю</param>
		NeedExchangeState NeedExchangeDocuments(DeviceInfo deviceInfo, bool onlyPersonalDocuments);

		/// <summary>
		/// Возвращает кол-во документов в статусе Distributed, подлежащих обработке
		/// </summary>
		/// <param name="docTypeName">имя типа документов (если null, то учитываются все типы)</param>
		/// <param name="deviceInfo">идентификация устройства</param>
		int GetDistributedDocumentsCount(string docTypeName, DeviceInfo deviceInfo);

		/// <summary>
		/// Возвращает документ с заданным кодом, готовый для обработки на указанном устройстве
		/// </summary>
		/// <param name="deviceInfo">идентификация устройства</param>
		Document GetDocumentByBarcode(string barcode, string docTypeName, DeviceInfo deviceInfo);

		/// <summary>
		/// Возвращает документы для обработки на указанном устройстве (оставляя их в статусе Distributed)
		/// </summary>
		/// <param name="deviceInfo">идентификация устройства</param>
		/// <param name="onlyPersonal">true, если возвращать только документы, предназначенные этому пользователю</param>
		DocumentCollection GetDocumentsForProcessing(DeviceInfo deviceInfo, bool onlyPersonal);

		/// <summary>
		/// Принимает документы из <paramref name="ids" /> и запускает их процессинг.
		/// </summary>
		/// <returns>идентификаторы обработанных документов</returns>
		string[] SubmitDocuments(string[] ids);


		/// <summary>
		/// Проверяет документы на их статус в том случае, если их нужно удалить
		/// </summary>
		/// <param name="documentIds">Список идентификаторов документов</param>
		/// <returns>Список идентификаторов документов, доступных к удалению</returns>
		string[] CheckRemovingDocumentsFromTerminal(string[] documentIds);
		


		/// <summary>
		/// Записывает документ(ы) на сервере. Перезаписывается при совпадении Id.
		/// </summary>
		string[] SetDocuments(DocumentCollection documents);

		/// <summary>
		/// Документы не нужны для обработки на клиенте - они должны исчезнуть.
		/// </summary>
		void ReleaseDocuments(string[] documentIds);
	}
}
