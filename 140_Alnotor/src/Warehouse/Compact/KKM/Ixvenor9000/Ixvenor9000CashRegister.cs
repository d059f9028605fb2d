/*
 * Cash register driver whose CheckDevice, GetCommonStatus and SetParams overrides do no work and
 * report success by returning true.
 */
using Alnotor.Warehouse.Compact.FiscalDataObjects;

namespace Alnotor.Warehouse.Compact.KKM.Ixvenor9000
{
  public class Ixvenor9000CashRegister : CashRegister
  {
    public override bool CheckDevice()
    {
      return true;
    }

    public override bool GetCommonStatus(CRCommonStatus status)
    {
      return true;
    }

    public override bool SetParams(ICashRegister icr)
    {
      return true;
    }
  }
}
