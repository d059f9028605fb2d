/*
 * Describes one input line of a form as a set of settings: prompt and footer text, a data path and
 * source, list formatting, a condition, the value type, the symbol size and the font size. Most
 * values are plain strings or flags, but FieldType and SizeType keep enum fields and are read and
 * written as enum names, so the designer can edit them as text. FieldEditLineCollection keeps
 * these lines in order and sends every element through OnValidate before CollectionBase stores or
 * removes it.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public class FieldEditLine
	{
		public FieldEditLine()
		{
		}

        [System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string WelcomeText
        {
            get { return welcomeText; }
            set { welcomeText = value; }
        }

        [System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        [System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

        [System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string ListItemFormat
        {
            get { return listItemFormat; }
            set { listItemFormat = value; }
        }

        [System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string SelectedItem
        {
            get { return selectedItem; }
            set { selectedItem = value; }
        }

        /// <summary>
        /// Stored as a TypeCode but exchanged as its name: the getter returns "String" for the
        /// default, and the setter parses case-insensitively, so "int32" sets TypeCode.Int32; an
        /// unknown name throws ArgumentException and null throws ArgumentNullException, leaving the
        /// old value in place.
        /// </summary>
        [System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.TypeCodeEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string FieldType
        {
            get { return fieldType.ToString(); }
            set { fieldType = (TypeCode)Enum.Parse(typeof(TypeCode), value, true); }
        }

        [System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string Condition
        {
            get { return condition; }
            set { condition = value; }
        }

        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool AllowEmpty
        {
            get { return allowEmpty; }
            set { allowEmpty = value; }
        }
        /// <summary>
        /// Password and the four auto-properties below have no initializers, so Password starts
        /// false and Hint, FooterText, Focused and Enabled start null rather than empty like most
        /// other strings here.
        /// </summary>
        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool Password { get; set; }
        [System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string Hint { get; set; }
        [System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string FooterText { get; set; }
        [System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string Focused { get; set; }
        [System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string Enabled { get; set; }

        /// <summary>
        /// Same name-based round trip as FieldType, over SymbolSizeType: the default reads
        /// "Normal", and the setter ignores case and throws on a name the enum lacks.
        /// </summary>
        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.SymbolSizeTypeConverter, Alnotor.ZalvaVik.Design")]
        public string SizeType
        {
            get { return sizeType.ToString(); }
            set { sizeType = (SymbolSizeType)Enum.Parse(typeof(SymbolSizeType), value, true); }
        }

        public string Format
        {
            get { return format; }
            set { format = value; }
        }

        public int FontSize
        {
            get { return fontSize; }
            set { fontSize = value; }
        }

        public override string ToString()
        {
            // A null or empty path gives only the translated "Editing"; otherwise the path is
            // appended, so path "Qty" reads "Editing: Qty" in the default language.
            if (string.IsNullOrEmpty(path)) return MultiLang.TR.Translate("AZA1RQ-17", "Editing");
            else return MultiLang.TR.Translate("AZA1Rg-18", "Editing: ") + path;
        }

        /// <summary>
        /// Unlike the other string fields this one has no initializer and starts null.
        /// </summary>
        private string listItemFormat;
        private string welcomeText = "";
        private string path = "";
        private string dataSource = "";
        private string selectedItem = "";
        private TypeCode fieldType = TypeCode.String;
        private string condition = "";
        private bool allowEmpty = false;

        private SymbolSizeType sizeType = SymbolSizeType.Normal;
        private string format = "";
        private int fontSize = 14;
	}

	/// <summary>
	/// Strongly typed collection of FieldEditLine objects
	/// </summary>
	[ComVisible(false)]
	public class FieldEditLineCollection : CollectionBase
	{
		public FieldEditLineCollection()
		{
		}

		/// <summary>
		/// Checks every element before adding any, so one element of the wrong type throws and
		/// leaves the new collection empty; a null argument throws ArgumentNullException.
		/// </summary>
		public FieldEditLineCollection(ICollection collection)
		{
			if(collection == null) 
				throw new ArgumentNullException("collection");
		
			foreach(object obj in collection)
				OnValidate(obj);

			InnerList.AddRange(collection);
		}

		/// <summary>
		/// CollectionBase calls this before Add, Insert, Remove and indexed set through List, so
		/// each of those passes through CheckCollectionItemType with FieldEditLine as the required
		/// type.
		/// </summary>
		protected override void OnValidate(object element)
		{
			CheckCollectionItemType(element, typeof(FieldEditLine));
			base.OnValidate(element);
		}

		/// <summary>
		/// Adds the block to the end of the collection
		/// </summary>
		public int Add(FieldEditLine block)
		{
			// Returns the index the line lands at, e.g. 2 when two lines are already held.
			return List.Add(block);
		}

		/// <summary>
		/// Returs block index in the collection. If the block is not found in the collection, returns -1.
		/// </summary>
		public int IndexOf(FieldEditLine block)
		{
			return List.IndexOf(block);
		}

		/// <summary>
		/// Determines whether the block is in the collection.
		/// </summary>
		public bool Contains(FieldEditLine block)
		{
			return List.Contains(block);
		}

		/// <summary>
		/// Removes the block from the collection
		/// </summary>
		public void Remove(FieldEditLine block)
		{
			List.Remove(block);
		}

		/// <summary>
		/// Gets the block at the specified index.
		/// </summary>
		public FieldEditLine this[int index]
		{
			get
			{
				// An index outside 0 to Count-1 throws ArgumentOutOfRangeException; this indexer
				// has no setter, so callers replace a line with Remove and Add.
				return List[index] as FieldEditLine;
			}
		}
	}
}
