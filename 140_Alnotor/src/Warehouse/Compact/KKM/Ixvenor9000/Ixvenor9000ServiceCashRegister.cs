using Alnotor.Warehouse.Compact.KKM.Service;
using Alnotor.Warehouse.Compact.Plugins;

namespace Alnotor.Warehouse.Compact.KKM.Ixvenor9000
{
  /// <summary>
  /// Драйвер кассового аппарата Ixvenor9000 над сервисом.
  /// </summary>
  public class Ixvenor9000ServiceCashRegister : ServiceCashRegisterBase
  {
    /// <summary>
    /// Passes stopExisting on to the factory that creates the Ixvenor9000 plugin connection.
    /// </summary>
    protected override PluginInteropConnection CreatePluginConnection(bool stopExisting)
    {
      return new PluginInteropFactory().CreateIxvenor9000(stopExisting);
    }
  }
}
