using System;
using Alnotor.DataCollection.DataAccess;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using System.ComponentModel;

namespace Alnotor.Warehouse
{
  /// <summary>
  /// Предметная область. ККМ.
  /// Уникальна в пределах организации.
  /// Корневой класс обобщённой модели.
  /// </summary>
  [ComVisible(false)]
  [EntityBind("Alnotor.Warehouse.CashRegistersBook")]
  public class CashRegistersBook : BusinessObject
  {
    /// <summary>
    /// Конструктор.
    /// </summary>
    public CashRegistersBook()
    {
      // Registers this assembly once before the reader is requested, so the serializer can resolve
      // the types the book contains.
      if (!SerializationContext.RegisteredAssemblies.Contains(typeof(CashRegistersBook).Assembly))
        SerializationContext.RegisteredAssemblies.Add(typeof(CashRegistersBook).Assembly);

      dataReader = SerializationContext.GetReader("Alnotor.Warehouse.CashRegistersBook");
    }

    /// <summary>
    /// Сохраняет данные справочника.
    /// </summary>
    public void Persist()
    {
      // Saves the whole book as a singleton record under the same key that the constructor reads
      // from.
      dataReader.WriteSingletonData("Alnotor.Warehouse.CashRegistersBook", typeof(CashRegistersBook));
    }

    /// <summary>
    /// The reader is per-instance state and is kept out of serialization.
    /// </summary>
    [NonSerialized]
    private ISerializationReader dataReader;

    /// <summary>
    /// Действия со справочником ККМ.
    /// </summary>
		private CashRegisterCollection cashRegisters = new CashRegisterCollection();
    [DefaultValue(@"code: new Alnotor.Warehouse.CashRegisterCollection()")]
		public CashRegisterCollection CashRegisters
		{
			get { return cashRegisters; }
		}

    /// <summary>
    /// Defaults to an empty string until UpdateVersion or the setter assigns it.
    /// </summary>
    private string version = "";
    public string Version
    {
      get { return version; }
      set { version = value; }
    }

    /// <summary>
    /// Создаёт новый идентификатор версии.
    /// </summary>
    public void UpdateVersion()
    {
      // Each call stamps a fresh GUID, so any change of the string signals a new revision; nothing
      // else is derived from it.
      version = Guid.NewGuid().ToString();
    }
	}
}
