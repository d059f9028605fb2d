/*
 * Holds the settings of a data-clearing action: an All flag and a list of key names. The class
 * derives from Action, adds no behaviour, and is marked ServerHosted(true). Only All can be
 * replaced; KeyNames is edited in place.
 */
namespace Alnotor.Warehouse {
    using Alnotor.ComponentModel;
    using Alnotor.ExtendedForms;
    using MultiLang;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Alnotor.Warehouse.Design;
    using Alnotor.Warehouse.Scripting;
    
    
    [ComVisible(false)]
    [ml_DisplayTypeName("BMG55Q-861", "Clear data")]
    [MultiLang.ml_DisplayGroup("BMG4JA-819", "Programming")]
    [Icon("Action - Очистка данных")]
    [Alnotor.ComponentModel.ServerHosted(true)]
    public class ClearSessionAction : Action {
        
        /// <summary>
        /// Defaults to false. Nothing here ties All to KeyNames, so both values are kept exactly as
        /// set.
        /// </summary>
        bool all = false;
        
        /// <summary>
        /// Created once per instance and never reassigned, because KeyNames has no setter. It is
        /// therefore never null, and the design-time editor and callers change its contents rather
        /// than swapping the collection.
        /// </summary>
        StringCollection keyNames = new StringCollection();
        
        public ClearSessionAction() {
        }
        
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool All {
            get {
                return this.all;
            }
            set {
                this.all = value;
            }
        }
        
        [Editor("Alnotor.Warehouse.Design.RemoveFieldsListEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.CollectionTypeConverter, Alnotor.ZalvaVik.Design")]
        public StringCollection KeyNames {
            get {
                return this.keyNames;
            }
        }
    }
}
