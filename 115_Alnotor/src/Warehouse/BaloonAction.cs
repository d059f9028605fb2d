/*
 * Holds the settings of a message action: the text to show, a number of seconds, and an error
 * flag. Each one is a plain get/set property over a private field with a default value. The class
 * derives from Action and adds no behaviour of its own, and the setters store values without any
 * checks.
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
    
    
    /// <summary>
    /// ComVisible(false) hides this type from COM callers. The editors and converters are named by
    /// assembly-qualified strings, so the design assembly is resolved only when that metadata is
    /// read.
    /// </summary>
    [ComVisible(false)]
    [ml_DisplayTypeName("BMG51Q-858", "Message")]
    [MultiLang.ml_DisplayGroup("BMG4Wg-830", "Visual")]
    [Icon("Action - Сообщение")]
    public class BaloonAction : Action {
        
        /// <summary>
        /// Starts as an empty string rather than null, so reading Text before anything is set
        /// returns "".
        /// </summary>
        string text = "";
        
        /// <summary>
        /// Defaults to 3, and the setter stores zero or negative values unchanged.
        /// </summary>
        int seconds = 3;
        
        bool isError = false;
        
        public BaloonAction() {
        }
        
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string Text {
            get {
                return this.text;
            }
            set {
                this.text = value;
            }
        }
        
        public int Seconds {
            get {
                return this.seconds;
            }
            set {
                this.seconds = value;
            }
        }
        
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool IsError {
            get {
                return this.isError;
            }
            set {
                this.isError = value;
            }
        }
    }
}
