/*
 * Holds a list of EntityVersionInfo entries; IsEmpty is true when that list is null or has no
 * items.
 */
using System.Collections.Generic;
using Alnotor.Platform.Exchange.ViewModels;

namespace Alnotor.Warehouse.Compact
{
    public class EntityVersionsModel
    {
        private List<EntityVersionInfo> _versions = new List<EntityVersionInfo>();

        public List<EntityVersionInfo> Versions
        {
            get { return _versions;}
        }

        public bool IsEmpty
        {
            get { return _versions == null || _versions.Count == 0; }
        }
    }
}
