using Alnotor.Marcyronia;
using Alnotor.Warehouse;
using System;

namespace Alnotor.Connectivity.Marcyronia
{
	/// <summary>
	/// Маркировочное. Работа с разными ресурсами Честного знака
	/// </summary>
	public interface IMarcyroniaConnectorCore
	{
		/// <summary>
		/// Сертификат в виде Thumbprint'a
		/// </summary>
		string ISMPCertificateThumb { get; set; }
		/// <summary>
		/// Адрес сервиса, выполняющего подпись
		/// </summary>
		string UriSignService { get; set; }
		/// <summary>
		/// Адрес ИС МП
		/// </summary>
		string ISMPConnectionUrl { get; set; }
		/// <summary>
		/// Токен участника для работы с СУЗ
		/// </summary>
		string SUZClientToken { get; set; }
		/// <summary>
		/// Таймаут запроса эмиссии в СУЗ 
		/// </summary>
		int SUZEmissionRequestTimeout { get; set; }
		/// <summary>
		/// URL адреса для работы с СУЗ
		/// </summary>
		string SUZConnectionURL { get; set; }
		/// <summary>
		/// Номер контракта
		/// </summary>
		string ContractNumber { get; set; }
		/// <summary>
		/// Дата контракта
		/// </summary>
		DateTime? ContractDate { get; set; }
		/// <summary>
		/// Контактное лицо
		/// </summary>
		string ContactPerson { get; set; }
		/// <summary>
		/// ИНН учатника
		/// </summary>
		string INN { get; set; }
		/// <summary>
		/// Идентификатор эмиссии
		/// </summary>
		string EmissionRegistrarId { get; set; }
		/// <summary>
		/// Номер шаблона этикетки
		/// </summary>
		string LabelTemplateId { get; set; }
		/// <summary>
		/// Адрес доставки
		/// </summary>
		string DeliveryAddress { get; set; }
		/// <summary>
		/// За какое время до прихода в приемку заказывать кодов
		/// </summary>
		int CISRequestOrderDocDayBeforeCount { get; set; }
		/// <summary>
		/// За какое количество документов заказывать коды
		/// </summary>
		int CISRequestOrderDocBeforeCount { get; set; }
		/// <summary>
		/// Эмитировать только запрашиваемые КИ
		/// </summary>
		bool EmitOnlyRequestedCIS { get; set; }		
		/// <summary>
		/// Продуктовая группа
		/// </summary>
		Alnotor.Marcyronia.ISMP.ISMPModel.ProductGroup ProductGroup { get; set; }

		/// <summary>
		/// Адрес для авторизации СУЗ
		/// </summary>
		string SUZAuthConnectionURL { get; set; }
		/// <summary>
		/// Идентификатор ОМС
		/// </summary>
		string SUZOmsId { get; set; }
		/// <summary>
		/// Идентификатор подключения в СУЗ
		/// </summary>
		string SUZConnectionId { get; set; }
		/// <summary>
		/// Признак работы через СБ
		/// </summary>
		bool IsSb { get; set; }
		/// <summary>
		/// Идентификатор подключения к СУЗ Продуктив
		/// </summary>
		string SUZConnectionIdProd { get; set; }
		/// <summary>
		/// Идентификатор подключения к СУЗ Демо
		/// </summary>
		string SUZConnectionIdDemo { get; set; }
		/// <summary>
		/// Идентификатор ОМС Демо
		/// </summary>
		string SUZOmsIdDemo { get; set; }
		/// <summary>
		/// Идентификатор ОМС Продуктив
		/// </summary>
		string SUZOmsIdProd { get; set; }

        /// <summary>
        /// Отправить отчет о нанесении ( агрегаты задаются в сервисной колекции)
        /// </summary>
        string ReportUtilisations(InvokeArgs list);
        /// <summary>
        /// Статус отчета о нанесении в СУЗ
        /// </summary>
        /// <param name="ReportId">ReportId</param>
        Tuple<string, string> UtilisationReportState(InvokeArgs ReportId);
        /// <summary>
        /// Получить список КИ
        /// </summary>
        /// <param name="filter">Фильтр результатов </param>
        RowCollection GetCISList(InvokeArgs filter);
		/// <summary>
		/// Запрашивает КИ по позиции документа
		/// </summary>
		/// <param name="req">Запись из Запрос КИ</param>
		string RequestCIS(InvokeArgs req);
		/// <summary>
		/// Вводит в оборот товар (КИТУ) на основе кодов из СУЗа
		/// </summary>
		/// <param name="doc">КИТУ с сервисной коллекцией кодов</param>
		string  CirculationIN(InvokeArgs doc);
		/// <summary>
		/// Отправляет остатки ГС в ИС МП (1.3)
		/// </summary>
		/// <param name="doc">Остатки ГС</param>
		string RemainsInfoSend(InvokeArgs doc);
		/// <summary>
		/// Вводит в оборот ГС из остатков (1.4)
		/// </summary>
		/// <param name="doc">Остатки ГС с сервисной коллекцией кодов</param>
		string RemainsCirculationIn(InvokeArgs doc);
		/// <summary>
		/// Возвращает список документов из остатков для скачивания кодов и ввода в оборот
		/// </summary>
		/// <param name="doc">Остатки ГС</param>
		RowCollection GetRemainsDocList(InvokeArgs doc);
		/// <summary>
		/// Оборот--->Вводит в оборот импортированный товар (КИТУ)
		/// </summary>
		/// <param name="doc">КИТУ Винемение в оборот импорта товара с коллекцией агрегатов</param>
		string  CirculationINImport(InvokeArgs doc);

		/// <summary>
		/// Оборот--->Вводит в оборот импортированный товар (КИТУ). ИМПОРТ ИЗ ФТС
		/// </summary>
		/// <param name="doc">КИТУ Винемение в оборот импорта товара с коллекцией агрегатов</param>
		string CirculationINImportFTS(InvokeArgs doc);
       /// <summary>
       /// Копировать настройки.
       /// </summary>
       /// <param name="copyTo">Колектор настроек.</param>
        void CopySettingsTo(IMarcyroniaConnectorCore copyTo);
		/// <summary>
		/// Проверяет управляющий документ \ налаживает соединение
		/// </summary>
		void CheckConnectionISMP(InvokeArgs invokeArgs);
		/// <summary>
		/// Отправляет запрос к СУЗ для проверки соединения \ налаживания соединения
		/// </summary>
		void CheckConnectionSUZ(InvokeArgs invokeArgs);
		/// <summary>
		/// Агрегирока на основании NDEF кодов из упакованных КИ
		/// </summary>
		string Aggregation(InvokeArgs invokeArgs);
		/// <summary>
		/// Дегрегация кодов (до коробок)
		/// </summary>
		string Disaggregation(InvokeArgs invokeArgs);
		/// <summary>
		/// Изменение коробок
		/// </summary>
		string Reaggregation(InvokeArgs invokeArgs);
		/// <summary>
		/// Проверка подписи документа(доступной) и сохранение ее в таблицу управляющих документов (только для 1.3 и 1.4)
		/// </summary>
		void CheckSign(InvokeArgs invokeArgs);
		/// <summary>
		/// Проверка состояния документа в ИС МП
		/// </summary>
		Row GetDocumentStatusISMP(InvokeArgs invokeArgs);

		/// <summary>
		/// Авторизация в СУЗ через 4.2 (чтобы получить регистрационный идентификатор)
		/// </summary>
		RegistrationResponce GetConnectionId(InvokeArgs invokeArgs);
        /// <summary>
        /// По позициям прихода освобождает задолженности
        /// </summary>
        InvokeResult ReleaseLines(InvokeArgs args);
        /// <summary>
        /// По позиции прихода освобождает задолженность
        /// </summary>
        InvokeResult ReleaseLine(InvokeArgs args);

        /// <summary>
        /// Ищет хвосты задвоения лицензии в Лицензиях, и обнуляет их
        /// </summary>
        /// <param name="filter">фильтр, по которому выбираются все хвосты</param>
        /// <returns>Количество найденных хвостов</returns>
        int CleanTails(InvokeArgs filter);
		/// <summary>
		/// Ищет хвосты задвоения лицензии по дате и обнуляет их
		/// </summary>
		int CleanTailsByDate(InvokeArgs invokeArgs);
		/// <summary>
		/// Отправка отчета о нанесении по приходам
		/// </summary>
		string UtilisationReportReceipts(InvokeArgs invokeArgs);
	}
}
