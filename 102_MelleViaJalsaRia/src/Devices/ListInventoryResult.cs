/*
 * A list of inventory results that also carries a HasError flag, which callers read and set
 * freely.
 */
using System.Collections.Generic;


namespace MelleVia.JalsaRia.Devices
{
    public class ListInventoryResult : List<InventoryResult>
    {
        private bool _hasError;
        public bool HasError
        {
            get { return _hasError; }
            set { _hasError = value; }
        }
    }
}
