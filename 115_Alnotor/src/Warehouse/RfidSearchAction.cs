/*
 * Defines a visual RFID search action that holds a prompt template, the name for the scanned tag,
 * the reader command, a power value, a trigger mode and a tag-read signal flag. It only stores
 * settings. Unlike the read and write actions beside it, it has no target directions of its own,
 * and its power defaults to "100" rather than empty.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using MultiLang;
using Alnotor.Warehouse.Design;
using Alnotor.ComponentModel;
using System.Drawing.Design;
using Alnotor.Forms;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    [ml_DisplayTypeName("BLcmug-809", "RFID-search")]
    [Icon("Action - RFID-поиск")]
    [ml_DisplayGroup("BLMyCg-805", "RFID")]
    public class RfidSearchAction : VisualAction
    {
        /// <summary>
        /// PlayReadTagSignal is an auto-property, so its true default is set here. TriggerMode is
        /// not assigned and starts at the enum's zero value.
        /// </summary>
        public RfidSearchAction()
        {
            this.PlayReadTagSignal = true;
        }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string WelcomeText
        {
            get { return welcomeText; }
            set { welcomeText = value; }
        }
        /// <summary>
        /// Computed by TR.Translate from a key and a template each time an instance is created,
        /// because it is an instance field initializer.
        /// </summary>
        private string welcomeText = TR.Translate("AZA3RA-36", "{ScannedTag.TagId==\"\":no tag; TagId:{ScannedTag.TagId}}");

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string ScannedTag
        {
            get { return scannedTag; }
            set { scannedTag = value; }
        }
        private string scannedTag = "{ScannedTag}";

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string RfidCommand
        {
            get { return rfidCommand; }
            set { rfidCommand = value; }
        }
        private string rfidCommand = "read tagid";

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PowerValue
        {
            get { return powerValue; }
            set { powerValue = value; }
        }
        private string powerValue = "100";

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.EnumTypeEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.StringEnumConverter, Alnotor.ZalvaVik.Design")]
        public RfidTriggerMode TriggerMode { get; set; }

        public bool PlayReadTagSignal { get; set; }
    }
}
