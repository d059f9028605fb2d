/*
 * Defines a visual RFID write action: a prompt template, the write command, a power value, success
 * and failure targets, sound flags and a start flag. The success target has no field of its own.
 * OnWriteSuccessed reads and writes the inherited NextDirection, which is hidden from the property
 * browser, so the target shows only under the new name. The failure target is a separate
 * auto-property.
 */
using System;
using System.Runtime.InteropServices;
using MultiLang;
using Alnotor.Warehouse.Design;
using Alnotor.DataCollection.Xml;
using System.Drawing.Design;
using System.ComponentModel;
using Alnotor.Forms;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    [ml_DisplayTypeName("BLL8Lw-498", "RFID-write")]
    [Icon("Action - RFID-запись")]
    [DisplayGroup("RFID")]
    public class RfidWriteAction : VisualAction
    {
        public RfidWriteAction()
        {
        }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string WelcomeText
        {
            get { return welcomeText; }
            set { welcomeText = value; }
        }
        private string welcomeText = "RFID: {RFID.StateString}{RFID.ErrorText: <red size=\"10\">\n\rError: (0)</red>}";

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string RfidCommand
        {
            get { return rfidCommand; }
            set { rfidCommand = value; }
        }
        /// <summary>
        /// The default command is stored verbatim, escaped quotes included, and this class does not
        /// parse it.
        /// </summary>
        private string rfidCommand = "write epc(32,32) = \"3008\"";

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PowerValue
        {
            get { return powerValue; }
            set { powerValue = value; }
        }
        private string powerValue = "";

        /// <summary>
        /// Hidden in the property browser, but it still holds the value behind OnWriteSuccessed.
        /// </summary>
        [Browsable(false)]
        public override string NextDirection
        {
            get
            {
                return base.NextDirection;
            }
            set
            {
                base.NextDirection = value;
            }
        }

        /// <summary>
        /// Alias for base.NextDirection. Assigning either name changes the same value, and reading
        /// one returns what was set through the other.
        /// </summary>
        [XmlSerializable(XmlSerializationType.Value)]
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string OnWriteSuccessed
        {
            get { return base.NextDirection; }
            set { base.NextDirection = value; }
        }

        /// <summary>
        /// Virtual auto-property with no initializer, so it starts null, while both sound flags
        /// default to true.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public virtual string OnWriteFailed { get; set; }

        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool PlaySuccessSound
        {
            get { return playSuccessSound; }
            set { playSuccessSound = value; }
        }
        private bool playSuccessSound = true;
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool PlayErrorSound
        {
            get { return playErrorSound; }
            set { playErrorSound = value; }
        }
        private bool playErrorSound = true;

        /// <summary>
        /// Reads and writes the public startImmediately field, which starts false. Assigning the
        /// field directly has the same effect as the setter.
        /// </summary>
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool StartImmediately
        {
            get { return startImmediately; }
            set { startImmediately = value; }
        }
        public bool startImmediately = false;

    }
}
