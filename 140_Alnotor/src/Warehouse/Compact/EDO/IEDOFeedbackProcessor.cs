using Alnotor.Platform.Exchange.ViewModels;


namespace Alnotor.Warehouse.Compact.EDO
{
  /// <summary>
  /// Обработчик квитанции клиента.
  /// </summary>
  internal interface IEDOFeedbackProcessor
  {
    /// <summary>
    /// Обработка новой квитанции
    /// </summary>
    /// <param name="documentID">ID документа, по которому получена квитанция (DocumentRecordHeader.EmpowerExternId)</param>
    /// <param name="feedbackDocument">Данные квитанции в формате xml</param>
    string ProcessDocumentFeedback(string documentID, string feedbackDocument);

    /// <summary>
    /// Метод, автоматически вызываемый во время реализации логики 
    /// проверки внешних папок
    /// </summary>
    void selfConfigure();


    /// <summary>
    /// Добавление документа в коллекцию неотвеченных документов
    /// </summary>
    /// <param name="documentId">
    /// Идентификатор документа
    /// </param>
    void AddUnAnsweredDocument(string documentId);

    /// <summary>
    /// Непосредственная установка данных отсутствия квитанции по документу
    /// </summary>
    /// <param name="outDocId">
    /// Идентификатор исходящего документа,
    /// по которому отсутствует входящая квитанция
    /// </param>
    /// <param name="ticketXml">
    /// Данные тикета в формате xml
    /// </param>
    void SetNoDocumentFeedback(string outDocId, string ticketXml);
  }
}
