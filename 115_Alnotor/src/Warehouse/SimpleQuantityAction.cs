/*
 * Holds the settings of a visual step that asks for a quantity: a prompt text and a QuantityObject
 * string. It adds no behaviour beyond VisualAction. The prompt's default is translated through
 * TR.Translate when the object is created.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using MultiLang;
using Alnotor.DataCollection.Design;
using Alnotor.Forms;
using Alnotor.Warehouse.Design;
using Alnotor.DataCollection;
using System.Drawing.Design;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Интерактивно запрашивпает у пользователя количество
    /// </summary>
    [ComVisible(false)]
    [ml_DisplayTypeName("BLL8Wg-505", "Quantity selection")]
    [Icon("Action - Ввод количества")]
    [ml_DisplayGroup("BLL74A-485", "Visual")]
    public class SimpleQuantityAction : VisualAction
    {
        /// <summary>
        /// Default prompt, stored as a translated string. Assigning WelcomeText replaces it.
        /// </summary>
        private string welcomeText = TR.Translate("AZA3hA-39", "Enter the quantity:");
        private string _quantityObject = "";

        public SimpleQuantityAction()
        {
        }


        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string WelcomeText
        {
            get
            {
                return welcomeText;
            }
            set
            {
                welcomeText = value;
            }
        }

        /// <summary>
        /// The editor is named by assembly-qualified string, so it is loaded only when the property
        /// is edited, and this assembly needs no reference to the design assembly.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string QuantityObject
        {
            get
            {
                return _quantityObject;
            }
            set
            {
                _quantityObject = value;
            }
        }
    }
}
