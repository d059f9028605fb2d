namespace Alnotor.Warehouse.Compact.EDO
{
  /// <summary>
  /// Интерфейс объекта передачи сообщения о результате обработке события о выборе документа оператором ЭДО
  /// </summary>
  public interface IStateListener
  {
    /// <summary>
    /// Передача сообщения о результате обработке события о выборе документа оператором ЭДО
    /// </summary>
    /// <param name="EventCode">
    /// Код результата обработки события о выборе документа оператором ЭДО
    /// </param>
    /// <param name="data">
    /// Данные результата обработки события о выборе документа оператором ЭДО
    /// </param>
    void StateChanged(int EventCode, object data);
  }
}
