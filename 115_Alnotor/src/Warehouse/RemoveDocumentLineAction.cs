/*
 * Carries the settings of a step that removes a line from a document: the session variable naming
 * the line, the quantity and packing values, and the action to go to on a quantity error. The
 * class only stores these values, and whatever performs the removal reads them from the
 * properties. Setters accept any string, null included, without checks.
 */
using MultiLang;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using ComponentModel = Alnotor.ComponentModel;
using Alnotor.Warehouse.Design;
namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    [ml_DisplayTypeName("BLL8JA-495", "Document delete line")]
    [Alnotor.Warehouse.Design.Icon("Action - Удаление строки")]
    [ml_DisplayGroup("BLL8JQ-496", "Working with a document")]
    [ComponentModel.ServerHosted(true)]
    public class RemoveDocumentLineAction: Action
    {
        /// <summary>
        /// Starts out as the shared selected-line session key, so the step targets that line unless
        /// a designer picks another variable.
        /// </summary>
        private string sessionVariable = SessionKeys.SelectedLine;
        private string quantity = "";
        private string packing = "";
        private string quantityErrorDirection = "";

        public RemoveDocumentLineAction()
        {
        }

        public string SessionVariable
        {
            get
            {
                return sessionVariable;
            }
            set
            {
                sessionVariable = value;
            }
        }

        /// <summary>
        /// The named editor does not let the text be typed in directly, but the value is still a
        /// plain string with no format check here.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string Quantity
        {
            get
            {
                return quantity;
            }
            set
            {
                quantity = value;
            }
        }

        [Editor("Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string Packing
        {
            get
            {
                return packing;
            }
            set
            {
                packing = value;
            }
        }

        [Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string QuantityErrorDirection
        {
            get
            {
                return this.quantityErrorDirection;
            }
            set
            {
                this.quantityErrorDirection = value;
            }
        }
    }
}
