/*
 * Defines a visual RFID read action as a set of designer-editable settings. These cover the reader
 * command and power, template strings for the prompt, the scanned tag and the tag list, list box
 * items, display columns, sound flags, trigger and read modes, a per-reading tag limit and several
 * target directions. The class only holds data: nothing here talks to a reader, and each property
 * is a plain getter and setter over a field or an auto-property. Defaults come from field
 * initializers and the constructor, so a new instance carries them before any property is
 * assigned.
 */
using System;
using System.Runtime.InteropServices;
using MultiLang;
using Alnotor.Warehouse.Design;
using Alnotor.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.ComponentModel;
using Alnotor.Forms;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    [ml_DisplayTypeName("BLL8Kw-497", "RFID-scan")]
    [Alnotor.Warehouse.Design.Icon("Action - RFID-чтение")]
    [DisplayGroup("RFID")]
	[ServerHosted(true)]
    public class RfidReadAction : VisualAction
    {
        /// <summary>
        /// MaxTagsPerReading has no initializer, so its default of 100 is assigned here. Without
        /// this line it would start at 0.
        /// </summary>
        public RfidReadAction()
        {
            MaxTagsPerReading = 100; 
        }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string WelcomeText
        {
            get { return welcomeText; }
            set { welcomeText = value; }
        }
        /// <summary>
        /// The default prompt is a brace-delimited template. It is stored as is, and nothing in
        /// this class expands it.
        /// </summary>
        private string welcomeText = "RFID: {RFID.StateString}{RFID.ErrorText: <red size=\"10\">\n\rОшибка: (0)</red>}";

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
		private string powerValue = "";

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string ScannedTag
        {
            get { return scannedTag; }
            set { scannedTag = value; }
        }
        private string scannedTag = "{ScannedTag}";

        /// <summary>
        /// Auto-property with no initializer, so it starts false.
        /// </summary>
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool CleanTagsBeforeNewReading { get; set; }

        /// <summary>
        /// Backed by scannedTagsVariableName. Its default "{ScannedTags}" is also the default of
        /// ListBoxItems, so both settings start with the same string.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string ScannedTags
        {
            get { return scannedTagsVariableName; }
            set { scannedTagsVariableName = value; }
        }
        private string scannedTagsVariableName = "{ScannedTags}";

        /// <summary>
        /// OnTagScanned, ErrorDirection and BeforeUpdateDirection all carry DefaultEmptyDirection,
        /// but only the first two start as an empty string. BeforeUpdateDirection is an
        /// auto-property and starts as null.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        [DefaultEmptyDirection]
        public string OnTagScanned
        {
            get { return this.onTagScanned; }
            set { this.onTagScanned = value; }
        }
        private string onTagScanned = "";

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        [DefaultEmptyDirection]
        public string ErrorDirection
        {
            get { return this.errorDirection; }
            set { this.errorDirection = value; }
        }
        private string errorDirection = "";

        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool UseRepetitiveTagReads
        {
            get { return this.useRepetitiveTagReads; }
            set { this.useRepetitiveTagReads = value; }
        }
        private bool useRepetitiveTagReads = false;

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string ListBoxItems
        {
            get { return this.listBoxItems; }
            set { this.listBoxItems = value; }
        }
        private string listBoxItems = "{ScannedTags}";

        /// <summary>
        /// Get-only, so the column collection is created once per instance. Callers change its
        /// contents rather than replace it.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ItemsViewColumnsEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public ItemsColumnCollection Columns
        {
            get { return columns; }
        }
        private ItemsColumnCollection columns = new ItemsColumnCollection();

        /// <summary>
        /// Defaults to the same "{ScannedTag}" string as ScannedTag.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string SelectedItem
        {
            get { return this.selectedItem; }
            set { this.selectedItem = value; }
        }
        private string selectedItem = "{ScannedTag}";

        /// <summary>
        /// Success and fail sounds are separate flags, and both are on by default.
        /// </summary>
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool PlaySuccessSounds
        {
            get { return this.playSuccessSounds; }
            set { this.playSuccessSounds = value; }
        }
        private bool playSuccessSounds = true;
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool PlayFailSounds
        {
            get { return this.playFailSounds; }
            set { this.playFailSounds = value; }
        }
        private bool playFailSounds = true;

        /// <summary>
        /// TriggerMode and Mode are auto-properties that the constructor does not set, so each
        /// starts at its enum's zero value.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.EnumTypeEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.StringEnumConverter, Alnotor.ZalvaVik.Design")]
        public RfidTriggerMode TriggerMode { get; set; }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.EnumTypeEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.StringEnumConverter, Alnotor.ZalvaVik.Design")]
        public RfidReadMode Mode { get; set; }
        public int MaxTagsPerReading { get; set; }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        [DefaultEmptyDirection]
        public string BeforeUpdateDirection { get; set; }
    }
}
