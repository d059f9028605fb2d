using MelleVia.Etc;

namespace MelleVia.JalsaRia
{
  /// <summary>
  /// Класс для управления выходными GPO портами.
  /// </summary>
  public class JalsaRiaRfidGPOInfo:RfidGPOInfo
  {
    /// <summary>
    /// Each read or write of Enable goes straight to the reader for this port number.
    /// </summary>
    IReaderWrapper _reader;

    /// <summary>
    /// Создает новый экземпляр класса GPO
    /// </summary>
    /// <param name="reader">Ридер</param>
    /// <param name="id">Идентификатор</param>
    public JalsaRiaRfidGPOInfo(IReaderWrapper reader, int id)
    {
      _reader = reader;
      this.Id = id;
    }

    /// <summary>
    /// Показывает, что порт управляется
    /// </summary>
    /// <value>Значение <c>true</c> если порт управляется; иначе, <c>false</c>.</value>
    public override bool Enable
    {
      // Reads the current output state from the device, and the setter drives the output
      // immediately.
      get { return _reader.GetGPO(this.Id); }
      set {  _reader.SetGPO(this.Id, value); }
    }   
  }
}
