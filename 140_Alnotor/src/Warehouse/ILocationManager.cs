/*
 * Lookup contract over locations: find by barcode (first match or all, with a selectability flag),
 * by id, parent chains, in-depth id lists, and any root warehouse.
 */
using System.Collections.Generic;



namespace Alnotor.Warehouse
{
  public interface ILocationManager
  {
    LocationCollection Locations { get; }
    Location FindByBarcode(string barcode, bool ignoreNotSelectable);
    LocationCollection FindAllByBarcode(string barcode, bool ignoreNotSelectable);
    Location FindById(string id);
    int Count { get;  }
    string LocalVersion { get;  }
    LocationCollection GetParentLocations(string firstParentLocationId);
    List<string> GetInDepthIdListByIdInDB(string id);
    Location FindAnyRootWarehouse();
  }
}
