/*
 * Holds the settings of one spreadsheet column as WPF dependency properties and, once attached to
 * a Spreadsheet, pushes them into it. Until ApplySpreadsheet is called, the values are only
 * stored. After that, each change callback ends in UpdateSpreadsheet, which writes ten settings to
 * the column at VisibleIndex and invalidates the virtual view. While attached, most public getters
 * read back from the spreadsheet rather than the stored value. Index locates this definition in
 * ColumnDefinitions, and VisibleIndex maps that position to the spreadsheet's own column
 * numbering.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Media;

namespace Alnotor.Windows.Controls
{
	public class SpreadsheetColumnDefinition : DependencyObject 
	{
		#region Properties

		[TypeConverter(typeof(LengthConverter))]
		public static DependencyProperty WidthProperty = DependencyProperty.Register("Width", typeof(double), typeof(SpreadsheetColumnDefinition), new FrameworkPropertyMetadata((double)0, ValueChanged));
		public static DependencyProperty NameProperty = DependencyProperty.Register("Name", typeof(string), typeof(SpreadsheetColumnDefinition), new FrameworkPropertyMetadata(null, NameChanged));
		/// <summary>
		/// The template properties also trigger a full resend through ValueChanged, although
		/// UpdateSpreadsheet does not pass either template to the spreadsheet.
		/// </summary>
		public static DependencyProperty CellTemplateProperty = DependencyProperty.Register("CellTemplate", typeof(DataTemplate), typeof(SpreadsheetColumnDefinition), new FrameworkPropertyMetadata(null, ValueChanged));
		public static DependencyProperty CellEditorTemplateProperty = DependencyProperty.Register("CellEditorTemplate", typeof(DataTemplate), typeof(SpreadsheetColumnDefinition), new FrameworkPropertyMetadata(null, ValueChanged));
		public static DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(SpreadsheetColumnDefinition), new FrameworkPropertyMetadata(null, ValueChanged));
		public static DependencyProperty FormatProperty = DependencyProperty.Register("Format", typeof(string), typeof(SpreadsheetColumnDefinition), new FrameworkPropertyMetadata(null, ValueChanged));
		public static DependencyProperty ReadOnlyProperty = DependencyProperty.Register("ReadOnly", typeof(bool), typeof(SpreadsheetColumnDefinition), new FrameworkPropertyMetadata(false, ReadOnlyChanged));
		public static DependencyProperty VisibleProperty = DependencyProperty.Register("Visible", typeof(bool), typeof(SpreadsheetColumnDefinition), new FrameworkPropertyMetadata(true, VisibleChanged));
		public static DependencyProperty FreezedProperty = DependencyProperty.Register("Freezed", typeof(bool), typeof(SpreadsheetColumnDefinition), new FrameworkPropertyMetadata(false, FreezedChanged));
		/// <summary>
		/// Until they are set, Alignment defaults to Center, Foreground to Black and Background to
		/// Transparent.
		/// </summary>
		public static DependencyProperty AlignmentProperty = DependencyProperty.Register("Alignment", typeof(TextAlignment), typeof(SpreadsheetColumnDefinition), new FrameworkPropertyMetadata(TextAlignment.Center, ValueChanged));
		public static DependencyProperty ForegroundProperty = DependencyProperty.Register("Foreground", typeof(Brush), typeof(SpreadsheetColumnDefinition), new FrameworkPropertyMetadata(Brushes.Black, ValueChanged));
		public static DependencyProperty BackgroundProperty = DependencyProperty.Register("Background", typeof(Brush), typeof(SpreadsheetColumnDefinition), new FrameworkPropertyMetadata(Brushes.Transparent, ValueChanged));
		#endregion

		#region Constructors

		public SpreadsheetColumnDefinition()
		{
			// A new definition reports -1, not the field initializer's 0.
			OverridenIndex = -1;
		}

		#endregion

		#region Methods

		/// <summary>
		/// The attached spreadsheet. It stays null until ApplySpreadsheet; while it is null,
		/// getters return stored values and both index properties return -1.
		/// </summary>
		Spreadsheet spreadsheet = null;
		/// <summary>
		/// Attaches and immediately pushes all current values, so settings made before attachment
		/// reach the spreadsheet.
		/// </summary>
		internal void ApplySpreadsheet(Spreadsheet spreadsheet)
		{
			this.spreadsheet = spreadsheet;
			UpdateSpreadsheet();
		}

		/// <summary>
		/// Each call below recomputes VisibleIndex, because it is a property. The view is
		/// invalidated once, after all setters have run.
		/// </summary>
		public void UpdateSpreadsheet()
		{
			if (spreadsheet == null) return;
			// Values come from GetValue, not the public getters. While attached, those getters
			// would return what the spreadsheet already holds.
			spreadsheet.SetColumnWidth(VisibleIndex, (double)GetValue(WidthProperty));
			spreadsheet.SetColumnName(VisibleIndex, (string)GetValue(NameProperty));
			spreadsheet.SetColumnTitle(VisibleIndex, (string)GetValue(TitleProperty));
			spreadsheet.SetColumnFormat(VisibleIndex, (string)GetValue(FormatProperty));
			spreadsheet.SetColumnReadOnly(VisibleIndex, (bool)GetValue(ReadOnlyProperty));
			spreadsheet.SetColumnVisible(VisibleIndex, (bool)GetValue(VisibleProperty));
			spreadsheet.SetColumnFreezed(VisibleIndex, (bool)GetValue(FreezedProperty));
			spreadsheet.SetColumnAlignment(VisibleIndex, (TextAlignment)GetValue(AlignmentProperty));
			spreadsheet.SetColumnForeground(VisibleIndex, (Brush)GetValue(ForegroundProperty));
			spreadsheet.SetColumnBackground(VisibleIndex, (Brush)GetValue(BackgroundProperty));
			spreadsheet.virtualView.InvalidateSpreadsheet();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns -1 while detached. For example, with definitions named Qty, Price, Qty, the
		/// third reports 0 and the second reports 1.
		/// </summary>
		public int Index {
			get {
                if (spreadsheet != null)
                {
                    // Two definitions with the same Name both report the index of the earlier one
                    // in ColumnDefinitions; a definition without a Name reports its own. First
                    // throws if nothing matches, so this definition must be in that collection
                    // once it is attached.
                    SpreadsheetColumnDefinition first = ((string)GetValue(NameProperty)).IsEmptyOrNull() ? this : spreadsheet.ColumnDefinitions.First((i) => object.Equals(i.GetValue(NameProperty), GetValue(NameProperty)));
                    if (first != null && first != this)
                        return spreadsheet.ColumnDefinitions.IndexOf(first);
                    else
                        return spreadsheet.ColumnDefinitions.IndexOf(this);
                }
                else
                    return -1;			
		    }
		}

		/// <summary>
		/// Returns -1 while detached; otherwise the spreadsheet translates Index into its column
		/// position.
		/// </summary>
		public int VisibleIndex {
			get {
				if (spreadsheet == null) return -1;
				return spreadsheet.GetSpreadsheetColumnIndex(Index);
			}
		}

		int overriden_index = 0;
		public int OverridenIndex
		{
			get { return overriden_index; }
			set { overriden_index = value; }
		}
		
		bool configurable = true;
		/// <summary>
		/// Define if this column defines it's configuration or is is service column
		/// </summary>
		public bool Configurable
		{
			get { return configurable; }
			set { configurable = value; }
		}
		
		bool deletable = false;
		public bool Deletable
		{
			get { return deletable; }
			set { deletable = value; }
		}

		/// <summary>
		/// While attached, this returns the spreadsheet's current width, which can differ from
		/// WidthProperty if the spreadsheet changed it. Setting the width always goes through
		/// WidthProperty.
		/// </summary>
		[TypeConverter(typeof(LengthConverter))]
		public double Width
		{
			get
			{
				if (spreadsheet != null) return spreadsheet.GetColumnWidth(VisibleIndex);
				return (double)GetValue(WidthProperty);
			}
			set
			{
				SetValue(WidthProperty, value);
			}
		}

		/// <summary>
		/// As with Width, this reads the spreadsheet's column name while attached and the stored
		/// Name otherwise.
		/// </summary>
		public string Name
		{
			get
			{
				if (spreadsheet != null) return spreadsheet.GetColumnName(VisibleIndex);
				return GetValue(NameProperty) as string;
			}
			set
			{
				SetValue(NameProperty, value);
			}
		}

		/// <summary>
		/// Writes the name directly only when it differs from the spreadsheet's, then resends all
		/// settings. A non-empty new name also makes the DataSourceAdapter rebuild the
		/// spreadsheet's content; clearing the name does not.
		/// </summary>
		private static void NameChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			SpreadsheetColumnDefinition scd = obj as SpreadsheetColumnDefinition;
			// When VisibleIndex is negative, the direct write is skipped, but ValueChanged below
			// still runs.
			if (scd.spreadsheet != null && scd.VisibleIndex >= 0)
				if (scd.spreadsheet.GetColumnName(scd.VisibleIndex) != (string)e.NewValue) 
					scd.spreadsheet.SetColumnName(scd.VisibleIndex, (string)e.NewValue);
			ValueChanged(obj, e);

			if (!((string)e.NewValue).IsEmptyOrNull())
			{
				if (scd.spreadsheet != null && scd.spreadsheet.DataSourceAdapter != null)
					scd.spreadsheet.DataSourceAdapter.RebuildContent(scd.spreadsheet);
			}
		}

		[Alnotor.Xml.XmlSerializable(Alnotor.Xml.XmlSerializationType.StoreOnlyIfValue)]
		public DataTemplate CellTemplate
		{
			// Unlike the other getters, this reads only the stored value and never the
			// spreadsheet.
			get
			{
				return GetValue(CellTemplateProperty) as DataTemplate;
			}
			set
			{
				SetValue(CellTemplateProperty, value);
			}
		}

		[Alnotor.Xml.XmlSerializable(Alnotor.Xml.XmlSerializationType.StoreOnlyIfValue)]
		public DataTemplate CellEditorTemplate
		{
			get
			{
				// Like CellTemplate, this returns only the stored template.
				return GetValue(CellEditorTemplateProperty) as DataTemplate;
			}
			set
			{
				SetValue(CellEditorTemplateProperty, value);
			}
		}

		public string Title
		{
			get
			{
				if (spreadsheet != null) return spreadsheet.GetColumnTitle(VisibleIndex);
				return (string)GetValue(TitleProperty);
			}
			set
			{
				SetValue(TitleProperty, value);
			}
		}

		public string Format
		{
			get
			{
				if (spreadsheet != null) return spreadsheet.GetColumnFormat(VisibleIndex);
				return GetValue(FormatProperty) as string;
			}
			set
			{
				SetValue(FormatProperty, value);
			}
		}

		/// <summary>
		/// Follows the same compare-then-write pattern as NameChanged, followed by a full resend.
		/// </summary>
		private static void ReadOnlyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			SpreadsheetColumnDefinition scd = obj as SpreadsheetColumnDefinition;
			// When the spreadsheet already holds the new value, the direct write is skipped;
			// ValueChanged still resends everything.
			if (scd.spreadsheet != null && scd.VisibleIndex >= 0)
				if (scd.spreadsheet.GetColumnReadOnly(scd.VisibleIndex) != (bool)e.NewValue) 
					scd.spreadsheet.SetColumnReadOnly(scd.VisibleIndex, (bool)e.NewValue);
			ValueChanged(obj, e);		
		}

		public bool ReadOnly
		{
			get
			{
				// While attached, this returns the spreadsheet's read-only flag for the column
				// rather than ReadOnlyProperty.
				if (spreadsheet != null) return spreadsheet.GetColumnReadOnly(VisibleIndex);
				return (bool)GetValue(ReadOnlyProperty);
			}
			set
			{
				SetValue(ReadOnlyProperty, value);
			}
		}

		/// <summary>
		/// Same compare-then-write pattern as ReadOnlyChanged, applied to visibility.
		/// </summary>
		private static void VisibleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			SpreadsheetColumnDefinition scd = obj as SpreadsheetColumnDefinition;
			if (scd.spreadsheet != null && scd.VisibleIndex >= 0)
				if (scd.spreadsheet.GetColumnVisible(scd.VisibleIndex) != (bool)e.NewValue) 
					scd.spreadsheet.SetColumnVisible(scd.VisibleIndex, (bool)e.NewValue);
			ValueChanged(obj, e);			
		}

		public bool Visible
		{
			get
			{
				// When the getter is read while attached, the answer comes from the spreadsheet,
				// so a column hidden there reads false even if VisibleProperty is true.
				if (spreadsheet != null) return spreadsheet.GetColumnVisible(VisibleIndex);
				return (bool)GetValue(VisibleProperty);
			}
			set
			{
				SetValue(VisibleProperty, value);
			}
		}
		/// <summary>
		/// Same compare-then-write pattern, applied to the frozen state.
		/// </summary>
		private static void FreezedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			SpreadsheetColumnDefinition scd = obj as SpreadsheetColumnDefinition;
			if (scd.spreadsheet != null && scd.VisibleIndex >= 0)
				if (scd.spreadsheet.GetColumnFreezed(scd.VisibleIndex) != (bool)e.NewValue) 
					scd.spreadsheet.SetColumnFreezed(scd.VisibleIndex, (bool)e.NewValue);
			ValueChanged(obj, e);
		}

		public bool Freezed
		{
			get
			{
				if (spreadsheet != null) return spreadsheet.GetColumnFreezed(VisibleIndex);
				return (bool)GetValue(FreezedProperty);
			}
			set
			{
				SetValue(FreezedProperty, value);
			}
		}

		public TextAlignment Alignment
		{
			get
			{
				// While attached, returns the spreadsheet's alignment for the column instead of
				// AlignmentProperty.
				if (spreadsheet != null) return spreadsheet.GetColumnAlignment(VisibleIndex);
				return (TextAlignment)GetValue(AlignmentProperty);
			}
			set
			{
				SetValue(AlignmentProperty, value);
			}
		}

		public Brush Foreground
		{
			get
			{
				// While attached, returns the spreadsheet's foreground brush for the column;
				// otherwise returns the stored brush.
				if (spreadsheet != null) return spreadsheet.GetColumnForeground(VisibleIndex);
				return GetValue(ForegroundProperty) as Brush;
			}
			set
			{
				SetValue(ForegroundProperty, value);
			}
		}

		public Brush Background
		{
			get
			{
				// While attached, returns the spreadsheet's background brush for the column;
				// otherwise returns the stored brush.
				if( spreadsheet != null) return spreadsheet.GetColumnBackground(VisibleIndex);
				return GetValue(BackgroundProperty) as Brush;
			}
			set
			{
				SetValue(BackgroundProperty, value);
			}
		}

		/// <summary>
		/// Shared by the callbacks. While detached it does nothing, so changes wait for
		/// ApplySpreadsheet to push them all.
		/// </summary>
		private static void ValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			SpreadsheetColumnDefinition scd = obj as SpreadsheetColumnDefinition;
			if (scd.spreadsheet != null)
				scd.UpdateSpreadsheet();
		}
		#endregion
	}
}
