/*
 * Binds a key with modifiers, and optionally a barcode, to a named action, along with display
 * settings such as alias, icon, view type, colour and visibility. Enabled is the XML-serialized
 * name for the obsolete Condition property and shares its field. Clone copies every property value
 * into a new instance.
 */
namespace Alnotor.Warehouse
{
    using System;
    using System.Windows.Forms;
    using Alnotor.DataCollection;
    using Alnotor.DataCollection.Xml;

    [Serializable]
    public class KeyToAction
    {
        /// <summary>
        /// Keys.None means no key is assigned; KeyToActionCollection.FindByKey matches on this
        /// field alone, without modifiers.
        /// </summary>
        private Keys key = Keys.None;

        private Keys modifiers = Keys.None;

        private string action;

        private string barcode = "";

        private string condition = "";

        public KeyToAction()
        {
        }
        public Keys Key
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
            }
        }

        public Keys Modifiers
        {
            get
            {
                return modifiers;
            }
            set
            {
                modifiers = value;
            }
        }

        public string Action
        {
            get
            {
                return action;
            }
            set
            {
                action = value;
            }
        }

        public string Barcode
        {
            get
            {
                return barcode;
            }
            set
            {
                barcode = value;
            }
        }

        [Obsolete]
        public string Condition
        {
            get
            {
                return condition;
            }
            set
            {
                condition = value;
            }
        }

        /// <summary>
        /// Reads and writes the same field as the obsolete Condition, and is the one serialized as
        /// an XML attribute.
        /// </summary>
        [XmlSerializable(XmlSerializationType.Attribute)]
        public string Enabled
        {
            get { return this.Condition; }
            set { this.Condition = value; }
        }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string Visible { get; set; }

        public string Alias { get; set; }

        public string Icon { get; set; }

        public KeyToActionViewType ViewType { get; set; }


        public System.Drawing.Color ForeColor { get; set; }

        /// <summary>
        /// Each copied value is a string, an enum or a Color, so the copy shares no mutable state
        /// with the source; Condition comes across through Enabled.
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
