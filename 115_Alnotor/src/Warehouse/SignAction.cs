/*
 * A visual action that stores two string settings for signature capture, each edited in the
 * designer through an editor class named by a string. Naming the editor by string means this
 * assembly needs no compile-time reference to the design assembly that holds it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.Xml.Schema;
using System.Xml.Serialization;
using Alnotor.ComponentModel;
using Alnotor.Warehouse.Design;
using Alnotor.Warehouse.Selection;
using Alnotor.Warehouse.Utils;
using MultiLang;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    [ml_DisplayTypeName("BLL8VQ-504", "Signature capture")]
    [Alnotor.Warehouse.Design.Icon("Action - Редактирование поля")]
    [ml_DisplayGroup("BLL75Q-486", "Visual, optional")]
    public class SignAction : VisualAction
    {
        public SignAction()
        {
        }

        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string WelcomeText { get; set; }

        [Editor("Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PictureResult { get; set; }
    }
}
