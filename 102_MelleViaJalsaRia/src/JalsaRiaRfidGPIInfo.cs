namespace MelleVia.JalsaRia
{
  /// <summary>
  /// Input ports are read-only. Each Enable read queries the reader for the current input state.
  /// </summary>
  public class JalsaRiaRfidGPIInfo : RfidGPIInfo
  {
    IReaderWrapper _reader;

    /// <summary>
    /// Создает новый экземпляр класса GPI
    /// </summary>
    /// <param name="reader">Ридер</param>
    /// <param name="id">Индекс порта</param>
    public JalsaRiaRfidGPIInfo(IReaderWrapper reader, int id)
    {
      _reader = reader;
      this.Id = id;
    }

    /// <summary>
    /// Показывает, что порт включён
    /// </summary>
    public override bool Enable
    {
      get
      {
        // Uses the reader passed at construction, which GetCapabilities takes from the connected
        // reader.
        return _reader.GetGPI(this.Id);
      }
    }


  }
}
