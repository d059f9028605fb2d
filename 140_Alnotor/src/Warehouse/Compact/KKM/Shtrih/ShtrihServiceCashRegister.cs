/*
 * Service-backed cash register driver whose only behavior is giving ServiceCashRegisterBase a
 * plugin connection from PluginInteropFactory.CreateShtrih, passing stopExisting through
 * unchanged.
 */
using Android.Content;
using Alnotor.Warehouse.Compact.KKM.Service;
using Alnotor.Warehouse.Compact.Plugins;
using ru.evotor.dexchange.services.idm1._0;
using Android.OS;
using Alnotor.Warehouse.Compact.FiscalDataObjects;

namespace Alnotor.Warehouse.Compact.KKM.Shtrih
{
  public class ShtrihServiceCashRegister : ServiceCashRegisterBase
  {
    private const int INVOKER_TIMEOUT = 20000; // 20 сек !!!

    protected override PluginInteropConnection CreatePluginConnection(bool stopExisting)
    {
      return new PluginInteropFactory().CreateShtrih(stopExisting);
    }
  }
}
