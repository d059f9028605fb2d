/*
 * Binds a key, optional modifiers and a barcode to an action reference, with an enabling condition
 * and display settings such as visibility, alias, icon, view type and color. ToString turns the
 * trigger into a short label, and Clone copies every public setting into a new instance. The
 * obsolete Condition and the serialized Enabled property read and write the same field.
 */
namespace Alnotor.Warehouse
{
    using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;

using Alnotor;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse.Design;

    [ComVisible(false)]
    public class KeyToAction
    {
        /// <summary>
        /// No initializer, so Action is null until set. Key and Modifiers start as "None", the
        /// value ToString treats as unset.
        /// </summary>
        private string action;
        private string key = "None";
        private string modifiers = "None";
        private string barcode = "";
        private string condition = "";

        public KeyToAction()
        {
        }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.KeyEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string Key { get { return key; } set { key = value; } }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ModifiersKeyEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string Modifiers { get { return modifiers; } set { modifiers = value; } }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor)),
        System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string Action { get { return action; } set { action = value; } }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.KeyJumpBarcodeEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor)),
        System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.KeyJumpConverter, Alnotor.ZalvaVik.Design")]
        public string Barcode { get { return barcode; } set { barcode = value; } }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        [Obsolete, System.ComponentModel.Browsable(false)]
        public string Condition { get { return condition; } set { condition = value; } }

        /// <summary>
        /// Enabled is the serialized, browsable name for the same condition field that the hidden,
        /// obsolete Condition exposes; writing either one changes both.
        /// </summary>
        [XmlSerializable(XmlSerializationType.Attribute)]
        public string Enabled { get { return condition; } set { condition = value; } }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        [MultiLang.ml_DisplayName("BMG4gQ-832", "Visibility in the interface")]
        [MultiLang.ml_Description("BMG4gA-831", "Visibility in the interface, if not set, it will be visible or not depending on the Condition.\\\\n\\\\rIf set, then the Condition works as Enabled")]
        public string Visible{get;set;}
        
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string Alias { get; set; }
        
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        [System.ComponentModel.DisplayName("Иконка")]
        [MultiLang.ml_Description("BMG4kg-833", "Name of the icon from the resources for the menu")]
        public string Icon { get; set; }
        
        [MultiLang.ml_DisplayName("BMG4kg-834", "Displayed type")]
        [MultiLang.ml_Description("BMG4lQ-835", "The type of display of the action in the android client")]
        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.EnumTypeConverter, Alnotor.ZalvaVik.Design")]
        public KeyToActionViewType ViewType { get; set; }
        
        /// <summary>
        /// Starts as default(Color), which equals Color.Empty, until set; Visible, Alias and Icon
        /// start as null.
        /// </summary>
        [MultiLang.ml_DisplayName("BMG4mg-836", "Main color")]
        [MultiLang.ml_Description("BMG4mg-837", "Main color (text, or button)")]
        public Color ForeColor { get; set; }
        
        

        /// <summary>
        /// Builds the label from a barcode part, then a key part. A Barcode of "{any}" becomes a
        /// translated scan label, and any other non-empty barcode is shown as is.
        /// </summary>
        public override string ToString()
        {
            string result = "";

            if (!string.IsNullOrEmpty(Barcode))
            {
                if (Barcode == "{any}")
                    result = MultiLang.TR.Translate("AZA19g-23", "SC scan");
                else
                    result = Barcode;
            }

            // With no key set, the label is just the barcode part, or the Alias, or the literal
            // fallback when both are empty.
            if (string.IsNullOrEmpty(Key) || Key == "None")
                if (string.IsNullOrEmpty(result))
                    return string.IsNullOrEmpty(Alias) ? "не задано" : Alias;
                else
                    return result;

            // With both parts set, a translated separator joins them: Barcode "123", Modifiers
            // "Ctrl" and Key "F5" give "123", the separator, "Ctrl+" and then "F5". Modifiers of
            // "None" or empty add nothing, so Key "F2" alone gives "F2".
            if (!string.IsNullOrEmpty(result))
                result += MultiLang.TR.Translate("AZA1_A-26", " or ");

            if (!string.IsNullOrEmpty(Modifiers) && Modifiers != "None")
                result = result + Modifiers + "+";

            result += Key;
            return result;
        }

        /// <summary>
        /// Condition is not copied on its own because Enabled, which is copied, sets the same
        /// field.
        /// </summary>
        public KeyToAction Clone()
        {
            KeyToAction result = new KeyToAction();
            result.Action = this.Action;
            result.Alias = this.Alias;
            result.Barcode = this.Barcode;
            result.Enabled = this.Enabled;
            result.ForeColor = this.ForeColor;
            result.Icon = this.Icon;
            result.Key = this.Key;
            result.Modifiers = this.Modifiers;
            result.ViewType = this.ViewType;
            result.Visible = this.Visible;
            return result;
        }
    }
}
