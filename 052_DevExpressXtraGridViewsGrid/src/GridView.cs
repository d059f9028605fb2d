/*
 * Implements part of a grid view that shows rows of data. It turns a value typed into the
 * auto-filter row into a column filter with a criteria string and a caption-style display text. It
 * exposes typed option groups for designer and layout serialization, and layout properties whose
 * setters clamp the value, store it and call LayoutChanged only when it differs. It also tracks
 * focus and scroll state (focused column, LeftCoord, TopRowIndex), and copies data and summaries
 * from another view inside nested begin/end brackets so the end calls run even when copying stops
 * early.
 */
namespace DevExpress.XtraGrid.Views.Grid {
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Windows.Forms;

	using DevExpress.Data;
	using DevExpress.Data.Selection;
	using DevExpress.Data.Model;
	using DevExpress.Data.Filtering;
	using DevExpress.Utils;
	using DevExpress.Utils.About;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.ViewInfo;
	using DevExpress.XtraEditors.Drawing;
	using DevExpress.Utils.Drawing;
	using DevExpress.Utils.Menu;
	using DevExpress.XtraEditors.Repository;
    using DevExpress.Utils.Controls;

	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraGrid.Drawing;
	using DevExpress.XtraGrid.Views.Base;
	using DevExpress.XtraGrid.Views.Base.ViewInfo;
	using DevExpress.XtraGrid.Handler;
	using DevExpress.XtraGrid.FilterEditor;
	using DevExpress.XtraGrid.Views.Grid;
	using DevExpress.XtraGrid.Views.Grid.Handler;
	using DevExpress.XtraGrid.Views.Grid.ViewInfo;
	using DevExpress.XtraGrid.Views.Grid.Drawing;
	using DevExpress.Data.Summary;
	using DevExpress.Utils.Serializing;

	public partial class GridView : ColumnView, IGridDesignTime, IDataControllerRelationSupport, IDataControllerValidationSupport {
        #region Data Controller Support
        /// <summary>
        /// Builds the filter for one auto-filter row cell. Null, or a value whose ToString is
        /// empty, yields ColumnFilterInfo.Empty, so clearing the cell removes the filter. The
        /// condition is resolved in a fixed order, and each later step overrides the earlier ones:
        /// the column's AutoFilterCondition (Default becomes Like), then Equals for check, date,
        /// lookup and image-combo editors, then Like again whenever the column filters by display
        /// text.
        /// </summary>
        private ColumnFilterInfo CreateFilterRowInfo(GridColumn column, object _value) {
            string filterResult = _value == null ? null : _value.ToString();
            if(_value == null || filterResult == string.Empty) return ColumnFilterInfo.Empty;
            // Asks for the editor used by this column with a fixed row handle rather than a real
            // data row. Its type alone decides whether the value must match exactly.
            RepositoryItem repositoryItem = GetRowCellRepositoryItem(-999997, column);
            AutoFilterCondition condition = column.OptionsFilter.AutoFilterCondition;
            if(condition == AutoFilterCondition.Default) condition = AutoFilterCondition.Like;
            if(repositoryItem is DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit ||
                repositoryItem is DevExpress.XtraEditors.Repository.RepositoryItemDateEdit ||
                repositoryItem is DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit ||
                repositoryItem is DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox) {
                condition = AutoFilterCondition.Equals;
            }
            if(column.GetFilterMode() == ColumnFilterMode.DisplayText)
                condition = AutoFilterCondition.Like;
            // Only Equals compares the raw value. Every other condition builds a Like operator on
            // the text plus a trailing %, which is a starts-with match. For example, "Ab" on a
            // text column gives the pattern 'Ab%', while true on a check column gives an equality
            // test with the boolean itself.
            CriteriaOperator op;
            if(condition == AutoFilterCondition.Equals)
            {
                op = new BinaryOperator(column.FieldName, _value, BinaryOperatorType.Equal);
            }
            else
            {
                op = new BinaryOperator(column.FieldName, filterResult + "%", BinaryOperatorType.Like);
            }
            // The serialized criteria text is stored together with the display text, the original
            // value and the AutoFilter type, so the filter can be shown and matched back to the
            // row cell.
            string filterCriteriaResult = op.ToString();
            return new ColumnFilterInfo(filterCriteriaResult, GetAutoFilterDisplayText(column, _value, condition), _value, ColumnFilterType.AutoFilter);
        }

        /// <summary>
        /// Formats the user-facing filter text as "[Caption] op 'text'", where op is "=" for Equals
        /// and "~" for any Like match. For example, caption Name with display text Ab under Like
        /// gives "[Name] ~ 'Ab'".
        /// </summary>
        private string GetAutoFilterDisplayText(GridColumn column, object _value, AutoFilterCondition condition) {
            string val = GetFilterDisplayTextByColumn(column, _value);
            string predicate = string.Format("{0} '{1}'", condition == AutoFilterCondition.Equals ? "=" : "~", val);
            return string.Format("[{0}] {1}", column.Caption, predicate);
        }
        #endregion 
        /// <summary>
        /// Follows the designer's ShouldSerialize&lt;Property&gt; pattern. The options object
        /// itself decides, per owning view, whether it holds anything worth writing out. The same
        /// pattern repeats for each option group below.
        /// </summary>
        internal bool ShouldSerializeOptionsBehavior() {
            return OptionsBehavior.ShouldSerializeCore(this);
        }

        [
        Description("Provides access to the view's behavior options."),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)
        ]
        public new GridOptionsBehavior OptionsBehavior { 
            // Hides the base property with the grid-specific type. The base object is cast with
            // as, so a base options object of another type would make this return null rather than
            // throw.
            get { return base.OptionsBehavior as GridOptionsBehavior; }
        }

        bool ShouldSerializeOptionsHint() {
            return OptionsHint.ShouldSerializeCore(this);
        }

        [ 
        Description("Provides access to the view's hint options."),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)
        ]
        public GridOptionsHint OptionsHint { 
            // Returns a view-owned field. The property has no setter, so callers change individual
            // options rather than replacing the object; the Content serialization attributes
            // depend on this.
            get { return _optionsHint; }
        }

        private bool ShouldSerializeOptionsDetail() {
            return OptionsDetail.ShouldSerializeCore(this);
        }

        [
        Description("Provides access to the view's master-detail options."),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)
        ]
        public GridOptionsDetail OptionsDetail { 
            get { return _optionsDetail; }
        }

        private bool ShouldSerializeOptionsCustomization() {
            return OptionsCustomization.ShouldSerializeCore(this);
        }

        [
        Description("Provides access to the view's customization options."),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)
        ]
        public GridOptionsCustomization OptionsCustomization { 
            get { return _optionsCustomization; }
        }

        private bool ShouldSerializeOptionsNavigation() {
            return OptionsNavigation.ShouldSerializeCore(this);
        }

        [
        Description("Gets options regarding cell navigation."),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)
        ]
        public GridOptionsNavigation OptionsNavigation { 
            get { return _optionsNavigation; }
        }

        private bool ShouldSerializeOptionsSelection() {
            return OptionsSelection.ShouldSerializeCore(this);
        }

        [
        Description("Provides access to the view's selection options."),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)
        ]
        public new GridOptionsSelection OptionsSelection { 
            // Same typed re-exposure of the base selection options as OptionsBehavior and
            // OptionsView use, with the same null result on a type mismatch.
            get { return base.OptionsSelection as GridOptionsSelection; }
        }

        private bool ShouldSerializeOptionsView() {
            return OptionsView.ShouldSerializeCore(this);
        }

		[
        Description("Provides access to the view's display options."),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue),
        XtraSerializablePropertyId(4)
        ]
        public new GridOptionsView OptionsView { 
            // XtraSerializablePropertyId(4) gives this group a fixed identifier in layout
            // serialization, unlike the other option groups here.
            get { return base.OptionsView as GridOptionsView; }
        }

        private bool ShouldSerializeOptionsMenu() {
            return OptionsMenu.ShouldSerializeCore(this);
        }
		[
        Description("Provides access to the view's menu options."),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)
        ]
        public GridOptionsMenu OptionsMenu { 
            get { return _optionsMenu; }
        }
        
        private bool ShouldSerializeOptionsPrint() {
            return OptionsPrint.ShouldSerializeCore(this);
        }

        [
        Description("Provides access to the view's printing options."),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)
        ]
        public GridOptionsPrint OptionsPrint { 
            get { return _optionsPrint; }
        }
// Properties

        [
        Description("Gets or sets the width of frozen panel separators."),
        Category("Appearance"),
        DefaultValue(2),
        XtraSerializableProperty
        ]
		public virtual int FixedLineWidth {
			// Clamped to 1–12 pixels before comparing, so 0 becomes 1 and 20 becomes 12. Assigning
			// a value that clamps to the current width does not trigger a relayout.
			get { return fixedLineWidth; }
			set {
				if(value < 1) value = 1; if(value > 12) value = 12;
				if(FixedLineWidth == value) return ;
				fixedLineWidth = value;
				LayoutChanged();
			}
		}
        [
        Description("Gets or sets the width of the row indicator panel."),
        Category("Appearance"),
        DefaultValue(-1),
        XtraSerializableProperty
        ]
		public virtual int IndicatorWidth {
			get { return indicatorWidth; }
			set {
				// Any value below 4 collapses to -1, the declared default. For example, 3 is
				// stored as -1, while 4 and above are kept as given.
				if(value < 4) value = -1;
				if(IndicatorWidth == value) return ;
				indicatorWidth = value;
				LayoutChanged();
			}
		}

        [
        Description("Gets or sets the column header row height."),
        Category("Appearance"),
        DefaultValue(-1),
        XtraSerializableProperty
        ]
		public virtual int ColumnPanelRowHeight {
			get { return columnPanelRowHeight; }
			set {
				// Only -1 and non-negative heights survive; -5 becomes -1. There is no upper
				// limit.
				if(value < -1) value = -1;
				if(ColumnPanelRowHeight == value) return ;
				columnPanelRowHeight = value;
				LayoutChanged();
			}
		}

        [
        Description("Gets or sets the distance between rows."),
        Category("Appearance"),
        DefaultValue(0),
        XtraSerializableProperty
        ]
		public virtual int RowSeparatorHeight {
			get { return rowSeparatorHeight; }
			set {
				// Kept within 0–100; for example, -3 becomes 0 and 250 becomes 100.
				if(value < 0) value = 0;
				if(value > 100) value = 100;
				if(RowSeparatorHeight == value) return;
				rowSeparatorHeight = value;
				LayoutChanged();
			}
		}

        [ 
        Description("Gets or sets the height of the  view footer."),
        Category("Appearance"),
        DefaultValue(-1),
        XtraSerializableProperty
        ]
		public virtual int FooterPanelHeight {
			get { return footerPanelHeight; }
			set {
				// As with ColumnPanelRowHeight, anything below -1 is stored as -1, the declared
				// default.
				if(value < -1) value = -1;
				if(FooterPanelHeight == value) return ;
				footerPanelHeight = value;
				LayoutChanged();
			}
		}
        [
        Description("Gets or sets a value specifying when the horizontal scrollbar should be displayed. "),
        Category("Behavior"),
        DefaultValue(ScrollVisibility.Auto),
        XtraSerializableProperty
        ]
		public ScrollVisibility HorzScrollVisibility {
			get {return horzScrollVisibility;}
			set {
				// The early return on an equal value avoids a needless LayoutChanged when the same
				// setting is assigned again.
				if(HorzScrollVisibility == value) return;
				horzScrollVisibility = value;
				LayoutChanged();
			}
		}

        [
        Description("Gets or sets a value specifying when the view's vertical scrollbar is visible."),
        Category("Behavior"),
        DefaultValue(ScrollVisibility.Auto),
        XtraSerializableProperty
        ]
		public ScrollVisibility VertScrollVisibility {
			get {return vertScrollVisibility;}
			set {
				if(VertScrollVisibility == value) return;
				vertScrollVisibility = value;
				LayoutChanged();
			}
		}

        [
        Description("Gets or sets the height of cells within data rows."),
        Category("Appearance"),
        DefaultValue(-1),
        XtraSerializableProperty
        ]
        public int RowHeight {
            get { return rowHeight; }
            set {
                // Every negative value maps to -1, so -1 is the only negative height ever stored.
                // There is no upper clamp, unlike GroupRowHeight.
                if(value < 0) value = -1;
                if(RowHeight != value) {
                    rowHeight = value;
                    LayoutChanged();
                }
            }
        }
        [
        Description("Gets or sets the height of group rows."),
        Category("Appearance"),
        DefaultValue(-1),
        XtraSerializableProperty
        ]
        public int GroupRowHeight {
            get { return groupRowHeight; }
            set {
                // Negative values become -1 and values above 100 become 100, so the stored value
                // is -1 or within 0–100.
                if(value < 0) value = -1;
                if(value > 100) value = 100;
                if(GroupRowHeight != value) {
                    groupRowHeight = value;
                    LayoutChanged();
                }
            }
        }
		[
		Obsolete("The Customization form can be resized at runtime. Use the CustomizationFormBounds property to specify the size of the form, in pixels."),
		EditorBrowsable(EditorBrowsableState.Never), 
		Browsable(false), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public int CustomizationRowCount {
			get {return 7;}
			set {	}
		}

        [
        Description("Gets or sets the text pattern for group rows."),
        Category("Appearance"),
        DefaultValue("{0}: [#image]{1} {2}"),
        XtraSerializableProperty,
        Localizable(true)
        ]
        public string GroupFormat {
            get { return groupFormat; }
            set {
                // The pattern is compared as a string, so even a formatting-only change relayouts
                // group rows.
                if(GroupFormat != value) {
                    groupFormat = value;
                    LayoutChanged();
                }
            }
        }

        [
        Description("Gets or sets the name of the child level whose grouping state is displayed by the joined group panel."),
        Category("Appearance"),
        DefaultValue(""),
        XtraSerializableProperty,
        Localizable(true)
        ]
        public string ChildGridLevelName {
            get { return childGridLevelName; }
            set {
                // Changing the level name relayouts the view, since it affects what the joined
                // group panel shows.
                if(ChildGridLevelName == value) return;
                childGridLevelName = value;
                LayoutChanged();
            }
        }

        [
        Description("Gets or sets the field whose values are displayed within the vertical scrollbar's tooltip."),
        Category("Appearance"),
        DefaultValue(""),
        TypeConverter("DevExpress.XtraGrid.TypeConverters.FieldNameTypeConverter, DevExpress.XtraGrid3.Design"), 
        XtraSerializableProperty,
        Localizable(true)
        ]
        public string VertScrollTipFieldName {
            get { return vertScrollTipFieldName; }
            set {
                // Null is normalized to an empty string so the stored name is never null; the
                // DefaultValue("") check and the comparisons rely on this. This setter only stores
                // the name and does not call LayoutChanged.
                if(value == null) value = "";
                if(VertScrollTipFieldName == value) return;
                vertScrollTipFieldName = value;
            }
        }

        [
        Description("Gets or sets the name of the field whose values are displayed within preview sections."),
        Category("Appearance"),
        DefaultValue(""),
        TypeConverter("DevExpress.XtraGrid.TypeConverters.FieldNameTypeConverter, DevExpress.XtraGrid3.Design"), 
        XtraSerializableProperty,
        Localizable(true)
        ]
        public string PreviewFieldName {
            get { return previewFieldName; }
            set {
                // Null becomes "" for the same reason as VertScrollTipFieldName.
                // previewFieldHandle is reset to -1 alongside the name, so it no longer refers to
                // the previous field before the relayout.
                if(value == null) value = "";
                if(PreviewFieldName == value) return;
                previewFieldName = value;
                previewFieldHandle = -1;
                LayoutChanged();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GroupSummarySortInfoCollection GroupSummarySortInfo { 
            // Read-only accessor, hidden from the designer and from designer serialization.
            get { return groupSummarySortInfo; }
        }

        [
        Description("Gets or sets the text displayed within the group panel."),
        Category("Appearance"),
        DefaultValue(""),
        XtraSerializableProperty,
        Localizable(true)
        ]
        public string GroupPanelText { 
            get { return groupPanelText; } 
            set {		
                // Compared before storing, so reassigning the same text does not relayout the
                // view.
                if(GroupPanelText == value) return;
                groupPanelText = value;
                LayoutChanged();
            }
        }
        
        [
        Description("Gets or sets the text displayed within the new item row."),
        Category("Appearance"),
        DefaultValue(""),
        XtraSerializableProperty,
        Localizable(true)
        ]
        public string NewItemRowText {
            get { return newItemRowText; }
            set {
                // Same compare, store and relayout sequence as GroupPanelText.
                if(NewItemRowText == value) return;
                newItemRowText = value;
                LayoutChanged();
            }
        }

        [
        Description("Gets or sets which groups display footers."),
        Category("Appearance"),
        DefaultValue(GroupFooterShowMode.VisibleIfExpanded),
        XtraSerializableProperty
        ]    
        public GroupFooterShowMode GroupFooterShowMode {
            get { return groupFooterShowMode; }
            set {
                // Relayouts only on an actual change, because footer visibility alters row
                // heights.
                if(value == GroupFooterShowMode) return;
                groupFooterShowMode = value;
                LayoutChanged();
            }
        }

        [
        Description("Gets or sets the number of text lines within preview sections."),
        Category("Appearance"),
        DefaultValue(-1),
        XtraSerializableProperty
        ]
        public int PreviewLineCount {
            get { return previewLineCount; }
            set {
                // Any count below 1, including 0, is stored as -1; for example, 0 becomes -1 and 3
                // stays 3.
                if(value < 1) value = -1;
                if(previewLineCount != value) {
                    previewLineCount = value;
                    LayoutChanged();
                }
            }
        }

        [Obsolete("You must use the OptionsBehavior, OptionsNavigation, OptionsDetail, OptionsSelection, OptionsCustomization properties instead"), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public BehaviorOptionsFlags BehaviorOptions {
            // The getter always reports None. The setter acts only while IsLoading, unpacking the
            // flag set into OptionsBehavior, OptionsDetail, OptionsNavigation and
            // OptionsCustomization. It maps RowAutoHeight and MultiSelect directly onto
            // OptionsView and OptionsSelection. Outside loading, assignments have no effect.
            get { return BehaviorOptionsFlags.None; }
            set {
				if(IsLoading) {
					OptionsBehavior.ConvertFromFlags(value);
					OptionsView.RowAutoHeight = ((value & BehaviorOptionsFlags.RowAutoHeight) != 0);
					OptionsSelection.MultiSelect = ((value & BehaviorOptionsFlags.MultiSelect) != 0);
					OptionsDetail.ConvertFromFlags(value);
					OptionsNavigation.ConvertFromFlags(value);
					OptionsCustomization.ConvertFromFlags(value);
					return;
				}
            }
        }

        [Obsolete("You must use the OptionsPrint property instead"), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public PrintOptionsFlags PrintOptions {
            // Same load-time-only conversion as BehaviorOptions, targeting OptionsPrint. Reading
            // always yields None.
            get { return PrintOptionsFlags.None; }
            set { 
				if(IsLoading) {
					OptionsPrint.ConvertFromFlags(value);
					return;
				}
            }
        }

        [Obsolete("You must use the OptionsView property instead"), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public ViewOptionsFlags ViewOptions {
            // Converts flags into OptionsView only while IsLoading; other assignments are ignored
            // and reads return None.
            get { return ViewOptionsFlags.None; }
            set { 
				if(IsLoading) {
					OptionsView.ConvertFromFlags(value);
					return;
				}
            }
        }

        [Obsolete("You must use the OptionsMenu property instead"), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public MenuOptionsFlags MenuOptions {
            // Load-time-only conversion into OptionsMenu; reads return None.
            get { return MenuOptionsFlags.None; }
            set { 
				if(IsLoading) {
					OptionsMenu.ConvertFromFlags(value); 
					return;
				}
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), 
        Editor("DevExpress.XtraGrid.Utils.GridStylesEditor, DevExpress.XtraGrid3.Design", typeof(System.Drawing.Design.UITypeEditor)), 
        Category("Appearance")
        ]
        public override ViewStyles ViewStyles { 
            // Returns the view's own viewStyles field rather than the base implementation's.
            get {	return viewStyles;	} 
        }

		[
		Description("Gets or sets the number of data rows whose contents are processed to apply best fit to columns."),
        Category("Behavior"),
		DefaultValue(-1),
		XtraSerializableProperty
		]
		public int BestFitMaxRowCount {
			// Negative limits become -1, and 0 or more are kept. The setter stores the value
			// without comparing it first and without a relayout.
			get {	return bestFitMaxRowCount; }
			set {
				if(value < 0) value = -1;
				bestFitMaxRowCount = value;
			}
		}

		[Browsable(false)]
		public override bool IsDefaultState { 
			// The view is in its default state only while State is Normal; every other GridState
			// counts as busy.
			get {	return State == GridState.Normal;	}
		}
		[Browsable(false)]
		public override bool IsDraggingState { 
			get {
				// Only column dragging counts as dragging here.
				if(State == GridState.ColumnDragging) return true;
				return false; 
			} 
		}
		[Browsable(false)]
		public override bool IsSizingState { 
			// Resizing a column, a detail area or a row all count as sizing.
			get { return (State == GridState.ColumnSizing) || 
					(State == GridState.RowDetailSizing) ||
					(State == GridState.RowSizing); } 
		}
		[Browsable(false)]
		public override bool IsEditing {
			// Editing is tied to State alone; EditingValue below also checks that an editor
			// exists.
			get { return (State == GridState.Editing); }
		}

        private bool ShouldSerializeCustomizationFormBounds() {
            // Only non-empty bounds are written out, so an unset rectangle leaves the form at its
            // default placement.
            return !CustomizationFormBounds.IsEmpty;
        }
        
        [ Browsable(false), XtraSerializableProperty ]
		public Rectangle CustomizationFormBounds {
			get { return customizationFormBounds; }
			set {
				// A width below 200 or a height below 100 is stored as 0, not raised to the
				// minimum. For example, (10, 10, 150, 300) becomes (10, 10, 0, 300), while s is
				// (200, 300) and is used only to recalculate the location. A zero dimension means
				// the form's current size is kept when the bounds are applied below.
				if(value != Rectangle.Empty) {
					Size s = value.Size;
					if(value.Width < 200) value.Width = 0;
					if(value.Height < 100) value.Height = 0;
					s.Width = Math.Max(200, value.Width); 
					s.Height = Math.Max(100, value.Height);
					value.Location = ControlUtils.CalcLocation(value.Location, value.Location, s);
				}
				// The comparison uses the adjusted rectangle, so an input that normalizes to the
				// stored bounds does nothing.
				if(CustomizationFormBounds == value) return;
				customizationFormBounds = value;
				// The form is resized only if it currently exists. Zero width or height is
				// replaced by the form's present size, so (10, 10, 0, 300) on a 250-wide form sets
				// (10, 10, 250, 300).
				if(CustomizationForm != null && !value.IsEmpty) {
					if(value.Width == 0) value.Width = CustomizationForm.Bounds.Width;
					if(value.Height == 0) value.Height = CustomizationForm.Bounds.Height;
					CustomizationForm.Bounds = value;
				}
			}	
		}

        /// <summary>
        /// Provides access to this View's customization form.
        /// </summary>
        [Browsable(false)]
        public DevExpress.XtraGrid.Views.Grid.Customization.CustomizationForm CustomizationForm {
            // Exposes the customizationForm field, which CustomizationFormBounds reads when it is
            // not null.
            get { return customizationForm; }
        }


		[
		DefaultValue(0),
        Category("Behavior"),
        Description("Gets or sets the value indicating which detail level is processed by default.")
		]
		public virtual int DefaultRelationIndex {
			get {return defaultRelationIndex;}
			set {
				// Negative indexes are stored as 0; there is no upper check here.
				if(value < 0) value = 0;
				if(DefaultRelationIndex == value) return;
				defaultRelationIndex = value;
				LayoutChanged();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public override object EditingValue {
			get { 
				// Returns null unless the view is in the Editing state and an editor is active, so
				// callers never read the base value outside an edit session.
				if(!IsEditing || ActiveEditor == null) return null;
				return base.EditingValue; 
			}
			set { base.EditingValue = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public override GridColumn FocusedColumn {
			get { return fFocusedColumn; }
			set {
				// The order matters. CloseEditor runs while fFocusedColumn still holds the old
				// column, and the new column is then scrolled into view. Both the old and new
				// cells on the focused row are refreshed before the change event fires.
				if (FocusedColumn == value) return;
				GridColumn prevFocusedColumn = fFocusedColumn;
				CloseEditor();
				fFocusedColumn = value;
				if(value != null){
					MakeColumnVisible(value);
				}
				// The old cell is refreshed only if that column still belongs to a view; the
				// refresh is skipped for a column that has been detached.
				if(prevFocusedColumn != null && prevFocusedColumn.View != null)
					UpdateCellViewInfo(FocusedRowHandle, prevFocusedColumn, BaseViewInfo.EmptyPoint);
				UpdateCellViewInfo(FocusedRowHandle, fFocusedColumn, BaseViewInfo.EmptyPoint);
				DoFocusedColumnChanged(prevFocusedColumn, FocusedColumn);
			}
		}
		[Browsable(false)]
		public bool IsShowDetailButtons {
			// Detail buttons show only when master mode and the button option are both on, and a
			// detail exists for InvalidRowHandle. The detail check runs last, after the two cheap
			// option checks.
			get { return OptionsDetail.EnableMasterViewMode && OptionsView.ShowDetailButtons && GetDetailInfo(InvalidRowHandle, true) != null; }
		}
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
		Browsable(false)]
		public int LeftCoord {
			get { 
				// With ColumnAutoWidth, columns fit the panel, so the horizontal offset always
				// reads 0 whatever was stored.
				if(OptionsView.ColumnAutoWidth) return 0;
				return leftCoord; 
			}
			set {
				// The offset is limited to the scroll range minus the visible panel width. For
				// example, with a range of 1000 and a panel 600 wide, 500 becomes 400. If the
				// range is smaller than the panel, the bound goes negative and the next check
				// brings it back to 0.
				if(value > CalcHScrollRange() - ViewInfo.ViewRects.ColumnPanelWidth)
					value = CalcHScrollRange() - ViewInfo.ViewRects.ColumnPanelWidth;
				if(value < 0 || OptionsView.ColumnAutoWidth) value = 0; 
				if(LeftCoord != value) {
					// The editor is closed before the offset changes, and DoLeftCoordChanged is
					// raised only after the new value is stored.
					CloseEditor();
					leftCoord = value;
					DoLeftCoordChanged();
				}
			}
		}
		[Browsable(false)]
		public virtual int LevelIndent {
			get {
				// Falls back to 14 pixels before ViewInfo exists; otherwise the indent is the
				// plus/minus button width plus 8, so a 9-pixel button gives 17.
				if(ViewInfo == null) return 14;
				return ViewInfo.PlusMinusButtonSize.Width + 8;
			}
		}
		[Browsable(false)]
		public GridColumn PressedColumn {
			get {
				// Reads the column from the handler's mouse-down hit info, cast to GridHandler.
				// This happens only in the ColumnDown state, so every other state returns null.
				if(State == GridState.ColumnDown)
					return ((GridHandler)Handler).DownPointHitInfo.Column;
				return null;
			}
		}
		[Browsable(false)]
		public virtual int PreviewIndent { get { return 20; } }

		[
		Browsable(false), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public int TopRowIndex {
			get {
				return topRowIndex; 
			}
			set {
				// Clamped to 0 through RowCount - 1, with the upper bound applied first. When
				// RowCount is 0, the value becomes -1 and then 0.
				if(value >= RowCount) value = RowCount - 1;
				if(value < 0) value = 0;
				if(value == TopRowIndex) return;
				// The pending-check flag is cleared because the index is validated right here
				// through CheckTopRowIndex before it is stored.
				requireCheckTopRowIndex = false;
				InternalSetTopRowIndex(CheckTopRowIndex(value));
			} 
		}
        /// <summary>
        /// A null source returns before any Begin call, so no bracket is left open. Otherwise
        /// synchronization and sorting are bracketed, and summaries are locked by incrementing
        /// lockSummary and calling TotalSummary.BeginUpdate.
        /// </summary>
        public override void SynchronizeData(BaseView viewSource) {
            if(viewSource == null) return;
            BeginSynchronization();
            BeginSort();
            try {
                lockSummary++;
                TotalSummary.BeginUpdate();
                try {
                    base.SynchronizeData(viewSource);
                    GridView sourceView = viewSource as GridView;
                    // This return still runs both finally blocks, so a source that is not a
                    // GridView gets the base synchronization but no group summaries.
                    if(sourceView == null) return;
                    GroupSummary.Assign(sourceView.GroupSummary);
                } finally {
                    // The total-summary batch is closed with CancelUpdate rather than EndUpdate.
                    // Summaries are then brought up to date by SynchronizeSummary, which runs
                    // after lockSummary has been decremented.
                    TotalSummary.CancelUpdate();
                    lockSummary--;
                    SynchronizeSummary();
                }
            } finally {
                // Sorting and synchronization end in reverse order of their Begin calls, after the
                // summary work has finished.
                EndSort();
                EndSynchronization();
            }
        }
    }
}
