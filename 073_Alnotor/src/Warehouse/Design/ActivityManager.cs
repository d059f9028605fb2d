/*
 * Abstract base for the designer managers of IActivity objects. Each subclass must report through
 * IsNameChanged whether the activity's name was changed.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

using Alnotor.Warehouse;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design {
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class ActivityManager : DcmtObjectManager {
        public ActivityManager(IActivity obj, DocumentTypesHost host) : base(obj, host) {            
        }

        public abstract bool IsNameChanged { get; }
    }
}
