/*
 * Base for actions that show a screen. It keeps texts (cancel, header, footer, title), a
 * transaction flag, a fullscreen choice that may be inherited and a cancel type. It also keeps
 * key-to-action jumps, a background image, and an auto-close time and direction. The serialization
 * constructor reads these from XML attributes and the KeyJumps node after the base Action has read
 * its part, and WriteXmlAttributes and WriteXmlNodes write them back. Setters of CancelText and
 * HeaderText call virtual hooks that subclasses can override. FullscreenValue turns the
 * inheritable setting into a concrete bool through the parent group and document type.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using ICSharpCode.SharpZipLib.Zip;
using MultiLang;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection.Design;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    [Alnotor.Warehouse.Design.Designer("Alnotor.Warehouse.Design.VisualActionDesigner, Alnotor.ZalvaVik.Design")]
    public abstract class VisualAction : Action
    {
        private string cancelText;
        private string headerText;
        private bool transactionNotch;
        private string autoCloseDirection;
        private string footerText;
        // Если значение не указано, заголовок будет текущего действия будет выставлен по умолчанию.
        private string title = null;
        /// <summary>
        /// Inherit means the effective value comes from the fallback chain in FullscreenValue. It
        /// is also the value left out of the XML.
        /// </summary>
        private InheritableBool fullscreen = InheritableBool.Inherit;
        private CancelType cancelType = CancelType.None;
        /// <summary>
        /// Protected so subclasses can reach it. The XML constructor assigns a new instance to it.
        /// </summary>
        protected KeyToActionCollection keyJumps = new KeyToActionCollection();
        private string backgroundImage = "";
        /// <summary>
        /// Stays 0 when the XML attribute is absent, empty or not a valid integer.
        /// </summary>
        private int autoCloseTime = 0;

        public VisualAction()
        {
            // New actions default to true, while one read from XML without the attribute gets
            // false.
            TransactionNotch = true;
        }

        protected VisualAction(XmlSerializationSchema schema, XmlSerializationFormatter formater)
            : base(schema, formater)
        {
            cancelText = formater.ReadAttribute(schema, "cancelText", false);
            headerText = formater.ReadAttribute(schema, "headerText", false);
            footerText = formater.ReadAttribute(schema, "footerText", false);
            title = formater.ReadAttribute(schema, "title", false);
            // A missing attribute leaves the string null. Convert.ToBoolean throws FormatException
            // for text other than true or false, in any case.
            string transactionNotchStr = formater.ReadAttribute(schema, "transactionNotch", false);
            // Anketa 3.0
            if (transactionNotchStr != null) transactionNotch = Convert.ToBoolean(transactionNotchStr);
            // Anketa 2.0
            else transactionNotch = false;

            // Enum.Parse ignores case here, so "none" and "None" both match. An unknown name
            // throws ArgumentException and stops loading.
            string cancelTypeStr = formater.ReadAttribute(schema, "cancelType", false);
            if (cancelTypeStr == null)
                cancelType = CancelType.None;
            else
                cancelType = (CancelType)Enum.Parse(typeof(CancelType), cancelTypeStr, true);

            // When the attribute is absent, the field initializer's Inherit remains.
            string fullscreenStr = formater.ReadAttribute(schema, "fullscreen", false);
            if (fullscreenStr != null) fullscreen = (InheritableBool)Enum.Parse(typeof(InheritableBool), fullscreenStr, true);
            backgroundImage = formater.ReadAttribute(schema, "backgroundImage", false);
            string autoCloseTimeStr = formater.ReadAttribute(schema, "autoCloseTime", false);
            // int.TryParse writes 0 to autoCloseTime on failure, so "abc" gives 0 rather than an
            // exception. An empty attribute skips parsing and keeps the initial 0.
            if (!string.IsNullOrEmpty(autoCloseTimeStr))
                int.TryParse(autoCloseTimeStr, out autoCloseTime);
            
            autoCloseDirection = formater.ReadAttribute(schema, "autoCloseDirection", false);
            
            // The as-cast gives null both when the node is missing and when it holds another type.
            // The next line replaces null with an empty collection, so KeyJumps is never null
            // after loading.
            keyJumps = formater.ReadNode(this, schema, "KeyJumps", false) as KeyToActionCollection;
            if (keyJumps == null) keyJumps = new KeyToActionCollection();
        }

        protected override void WriteXmlAttributes(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            base.WriteXmlAttributes(schema, formater);
            formater.WriteAttribute(schema, "cancelText", cancelText, false);
            formater.WriteAttribute(schema, "headerText", headerText, false);
            formater.WriteAttribute(schema, "footerText", footerText, false);
            formater.WriteAttribute(schema, "title", title, false);
            formater.WriteAttribute(schema, "transactionNotch", transactionNotch, true);
            // Leaving Inherit unwritten means a reader finds no attribute and keeps the Inherit
            // default, so the value survives a round trip.
            if (fullscreen != InheritableBool.Inherit)
                formater.WriteAttribute(schema, "fullscreen", fullscreen, false);
            formater.WriteAttribute(schema, "backgroundImage", backgroundImage, false);
            // A time of 0 is written as well. Reading it back gives 0 through the same TryParse
            // path.
            formater.WriteAttribute(schema, "autoCloseTime", autoCloseTime, false);
            formater.WriteAttribute(schema, "autoCloseDirection", autoCloseDirection, false);
        }

        protected override void WriteXmlNodes(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // KeyJumps is written as a child node under the same name the constructor reads.
            formater.WriteNode(schema, "KeyJumps", keyJumps, false);
        }

        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(false)]
        public string CancelText
        {
            get
            {
                return cancelText;
            }
            set
            {
                // The hook runs only on a real change, so assigning the same text twice calls
                // OnCancelTextChanged once.
                if (cancelText != value)
                {
                    cancelText = value;
                    OnCancelTextChanged();
                }
            }
        }

        protected virtual void OnCancelTextChanged()
        {
        }

        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string HeaderText
        {
            get
            {
                return headerText;
            }
            set
            {
                if (headerText != value)
                {
                    headerText = value;
                    OnHeaderTextChanged();
                }
            }
        }

        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                if (title != value)
                {
                    // Empty strings are stored as null, the value the field uses for no title.
                    // Unlike HeaderText, no change hook is raised.
                    if (string.IsNullOrEmpty(value))
                        title = null;
                    else
                        title = value;
                }
            }
        }

        protected virtual void OnHeaderTextChanged()
        {
        }

        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool TransactionNotch
        {
            get
            {
                return transactionNotch;
            }
            set
            {
                transactionNotch = value;
            }
        }

        [TypeConverter("Alnotor.Warehouse.Design.InheritableBoolConverter, Alnotor.ZalvaVik.Design")]
        [Editor("Alnotor.Warehouse.Design.InheritableBoolEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public InheritableBool Fullscreen
        {
            get { return fullscreen; }
            set { fullscreen = value; }
        }

        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool FullscreenValue
        {
            get
            {
                // An explicit True or False wins. Otherwise the parent group's effective value is
                // used, then the document type's Fullscreen, then false. Example: Inherit under a
                // parent group whose own value resolves to true returns true without consulting
                // DocumentType.
                if (fullscreen != InheritableBool.Inherit)
                    if (fullscreen == InheritableBool.True)
                        return true;
                    else
                        return false;
                else if (ParentGroup != null)
                    return ParentGroup.FullscreenValue;
                else if (DocumentType != null)
                    return DocumentType.Fullscreen;
                else
                    return false;
            }
        }

        [Editor("Alnotor.Warehouse.Design.CancelTypeEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.CancelTypeConverter, Alnotor.ZalvaVik.Design")]
        [XmlSerializableAttribute(XmlSerializationType.AsAttribute)]
        public virtual CancelType CancelType
        {
            get
            {
                return cancelType;
            }
            set
            {
                cancelType = value;
            }
        }

        [Browsable(false)]
        public KeyToActionCollection KeyJumps
        {
            get
            {
                return keyJumps;
            }
        }

        public string BackgroundImage
        {
            get { return backgroundImage; }
            set { backgroundImage = value; }
        }

        public int AutoCloseTime
        {
            get { return autoCloseTime; }
            set { autoCloseTime = value; }
        }

        [Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string AutoCloseDirection
        {
            get { return autoCloseDirection; }
            set { autoCloseDirection = value; }
        }

        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string FooterText
        {
            get
            {
                return footerText;
            }
            set
            {
                // Unlike CancelText and HeaderText, a change here raises no hook.
                if (footerText != value)
                {
                    footerText = value;
                }
            }
        }
    }
}
