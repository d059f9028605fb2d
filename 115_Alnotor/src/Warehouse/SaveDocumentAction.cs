/*
 * Represents the save-to-server step as an Action with a single setting, an action reference used
 * as the error branch, and no saving logic of its own. Unlike the other two steps, it carries no
 * ServerHosted attribute.
 */
using MultiLang;
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.Design;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Класс, реализующий действие сохранения документа на сервере.
    /// </summary>
    [ComVisible(false)]
    [ml_DisplayTypeName("BLL8NA-499", "Saving a document to the server")]
    [Alnotor.Warehouse.Design.Icon("Action - Сохранить на сервер")]
    [ml_DisplayGroup("BLL8Nw-500", "Other")]
    public class SaveDocumentAction : Action
    {
        /// <summary>
        /// Empty by default; the setter stores whatever string it receives, null included.
        /// </summary>
        private string errorDirection = "";

        public SaveDocumentAction()
        {
        }

        [Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorDirection
        {
            get
            {
                return this.errorDirection;
            }
            set
            {
                this.errorDirection = value;
            }
        }
    }
}
