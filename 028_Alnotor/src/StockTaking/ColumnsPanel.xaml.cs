/*
 * Lays out children left to right in a fixed number of equal-width columns, wrapping to a new row
 * when the columns are used up. Each child can span several columns and rows and can carry a text
 * title. ArrangeOverride places the children and records a rectangle for each titled child.
 * OnRender later draws the titles into those rectangles using the font of the nearest parent
 * Control. Changes to the panel properties, or to the attached properties of a child, invalidate
 * layout so the grid is recomputed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Alnotor.StockTaking
{
  public class ColumnsPanel : Panel
  {
    public ColumnsPanel()
    {
    }

    /// <summary>
    /// Defaults: 2 columns with 6 units between them, and rows 26 high with 4 units between them.
    /// Each setter re-measures only when the value actually changes.
    /// </summary>
    private int columnsCount = 2;

    public int ColumnsCount
    {
      get
      {
        return columnsCount;
      }
      set
      {
        if (columnsCount == value)
          return;

        columnsCount = value;
        InvalidateMeasure();
      }
    }

    private double columnsSpan = 6;

    public double ColumnsSpan
    {
      get
      {
        return columnsSpan;
      }
      set
      {
        if (columnsSpan == value)
          return;

        columnsSpan = value;
        InvalidateMeasure();
      }
    }

    private double rowHeight = 26;

    public double RowHeight
    {
      get
      {
        return rowHeight;
      }
      set
      {
        if (rowHeight == value)
          return;

        rowHeight = value;
        InvalidateMeasure();
      }
    }

    private double rowsSpan = 4;

    public double RowsSpan
    {
      get
      {
        return rowsSpan;
      }
      set
      {
        if (rowsSpan == value)
          return;

        rowsSpan = value;
        InvalidateMeasure();
      }
    }

    private double titlesColumnWidth = 40;

    public double TitlesColumnWidth
    {
      get
      {
        return titlesColumnWidth;
      }
      set
      {
        if (titlesColumnWidth == value)
          return;

        titlesColumnWidth = value;
        InvalidateMeasure();
      }
    }

    /// <summary>
    /// Places children in Children order. The tallest child of a row sets the row height, and the
    /// returned height is the bottom of the last row.
    /// </summary>
    protected override Size ArrangeOverride(Size finalSize)
    {
      double x = 0;        
      double y = 0;
      double currentHeight = 0;
      int column = 0;
      // Example: width 300, no margin, 2 columns with a gap of 6 gives (300 - 6) / 2 = 147 per
      // column.
      double columnWidth = (finalSize.Width - Margin.Left - Margin.Right - columnsSpan * (columnsCount - 1)) / columnsCount;

      titleAlignments.Clear();

      foreach (UIElement child in Children)
      {
        // The wrap is checked before placing a child, so a child whose span exceeds the remaining
        // columns still goes in the current row.
        if (column >= columnsCount)
        {
          column = 0;
          y += currentHeight + rowsSpan;
          currentHeight = 0;
          x = 0;
        }

        // An unset (NaN) Width counts as 0, so the spanned column width wins; an explicit larger
        // Width overrides it.
        double desiredWidth = double.NaN;
        object width = child.GetValue(FrameworkElement.WidthProperty);
        if (width is double)
        {
          desiredWidth = (double)width;
          if (double.IsNaN(desiredWidth))
            desiredWidth = 0;
        }
        int columnSpan = (int)child.GetValue(ColumnSpanProperty);
        // Spanning also includes the gaps between the spanned columns: with 147 and a gap of 6, a
        // span of 2 gives (147 + 6) * 2 - 6 = 300.
        double spannedColumnWidth = (columnWidth + columnsSpan) * columnSpan - columnsSpan;
        double childWidth = Math.Max(desiredWidth, spannedColumnWidth);

        double desiredHeight = 0;
        object height = child.GetValue(FrameworkElement.HeightProperty);
        if (height is double)
        {
          desiredHeight = (double)height;
          if (double.IsNaN(desiredHeight))
            desiredHeight = 0;
        }
        int rowSpan = (int)child.GetValue(RowSpanProperty);
        // Same rule for rows: a height of 26, a gap of 4 and a span of 2 give 30 * 2 - 4 = 56.
        double spannedRowHeight = (rowHeight + rowsSpan) * rowSpan - rowsSpan;          
        double childHeight = Math.Max(desiredHeight, spannedRowHeight);        

        // A titled child gives the first TitlesColumnWidth units of its cell to the title. The
        // title's rectangle is saved for OnRender, and the control itself is shifted right and
        // narrowed by that amount.
        if (child.GetValue(TitleProperty) is string)
        {
          titleAlignments[child] = new Rect(x, y, titlesColumnWidth, childHeight);

          x += titlesColumnWidth;
          childWidth -= titlesColumnWidth;
        }

        child.Arrange(new Rect(x, y, childWidth, childHeight));
        x += childWidth + columnsSpan;

        column += columnSpan;
        if (childHeight > currentHeight)
          currentHeight = childHeight;
      }

      return new Size(finalSize.Width, y + currentHeight);
    }

    /// <summary>
    /// Rebuilt on every arrange and read by OnRender, which therefore draws the titles from the
    /// most recent layout.
    /// </summary>
    private Dictionary<UIElement, Rect> titleAlignments = new Dictionary<UIElement, Rect>();

    /// <summary>
    /// With no parent Control the titles use the system message font and control text brush. Each
    /// title is clipped to its saved rectangle.
    /// </summary>
    protected override void OnRender(DrawingContext dc)
    {
      base.OnRender(dc);

      Control parentControl = FindParentControl();

      Typeface typeface;
      double fontSize;
      Brush foreground;
      if (parentControl == null)
      {
        typeface = new Typeface(SystemFonts.MessageFontFamily, SystemFonts.MessageFontStyle, SystemFonts.MessageFontWeight, FontStretches.Normal);
        fontSize = SystemFonts.MessageFontSize;
        foreground = SystemColors.ControlTextBrush;
      }
      else
      {
        typeface = new Typeface(parentControl.FontFamily, parentControl.FontStyle, parentControl.FontWeight, parentControl.FontStretch); ;
        fontSize = parentControl.FontSize;
        foreground = parentControl.Foreground;
      }

      foreach (var pair in titleAlignments)
      {
        FormattedText formattedText = new FormattedText((string)pair.Key.GetValue(TitleProperty), System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight, typeface, fontSize, foreground);
        formattedText.MaxTextWidth = pair.Value.Width;
        formattedText.MaxTextHeight = pair.Value.Height;

        Point location = pair.Value.Location;
        location.Y += GetTitleOffset(pair.Key, fontSize);

        dc.DrawText(formattedText, location);
      }
    }

    /// <summary>
    /// Shifts the title down to line up with the control's text. For a Button 24 high with font
    /// size 12 and top padding 1, the offset is (24 - 12) / 2 + 1 - 1 = 6.
    /// </summary>
    private static double GetTitleOffset(UIElement element, double fontSize)
    {
      Control control = element as Control;
      if (element is TextBox)
        return 1 + control.Padding.Top;
      else if (element is Button)
        return (control.RenderSize.Height - fontSize) / 2 + control.Padding.Top - 1;
      else if (element is ComboBox)
        return (control.RenderSize.Height - fontSize + control.Padding.Top)/2 - 3;
      else
        return 0;
    }

    /// <summary>
    /// Climbs logical parents until it reaches a Control or leaves the FrameworkElement chain; it
    /// returns null when no Control is found.
    /// </summary>
    private Control FindParentControl()
    {
      DependencyObject parent = Parent;
      while (parent != null)
      {
        FrameworkElement element = parent as FrameworkElement;
        if (parent is Control || element == null)
          break;

        parent = element.Parent;
      }

      return parent as Control;
    }

    /// <summary>
    /// RowSpan and ColumnSpan default to 1 cell; Title defaults to null, which means the child has
    /// no title area.
    /// </summary>
    public static DependencyProperty RowSpanProperty = DependencyProperty.RegisterAttached("RowSpan", typeof(int), typeof(ColumnsPanel), new FrameworkPropertyMetadata(1, OnAttachedPropertyChanged));

    public static DependencyProperty ColumnSpanProperty = DependencyProperty.RegisterAttached("ColumnSpan", typeof(int), typeof(ColumnsPanel), new FrameworkPropertyMetadata(1, OnAttachedPropertyChanged));

    public static DependencyProperty TitleProperty = DependencyProperty.RegisterAttached("Title", typeof(string), typeof(ColumnsPanel), new FrameworkPropertyMetadata(null, OnTitlePropertyChanged));

    /// <summary>
    /// Only elements whose logical parent is a ColumnsPanel trigger a re-layout.
    /// </summary>
    static void OnAttachedPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
    {
      FrameworkElement element = obj as FrameworkElement;
      if (element != null)
      {
        ColumnsPanel panel = element.Parent as ColumnsPanel;
        if (panel != null)
          panel.InvalidateMeasure();
      }
    }

    /// <summary>
    /// A title change also needs a redraw, because the titles are painted in OnRender rather than
    /// by the children.
    /// </summary>
    static void OnTitlePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
    {
      FrameworkElement element = obj as FrameworkElement;
      if (element != null)
      {
        ColumnsPanel panel = element.Parent as ColumnsPanel;
        if (panel != null)
        {
          panel.InvalidateMeasure();
          panel.InvalidateVisual();
        }
      }
    }

    [AttachedPropertyBrowsableForChildren]
    public static int GetRowSpan(UIElement element)
    {
      if (element == null)
        throw new ArgumentNullException("element");

      return (int)element.GetValue(RowSpanProperty);
    }

    public static void SetRowSpan(UIElement element, int value)
    {
      if (element == null)
        throw new ArgumentNullException("element");

      element.SetValue(RowSpanProperty, value);
    }

    [AttachedPropertyBrowsableForChildren]
    public static int GetColumnSpan(UIElement element)
    {
      if (element == null)
        throw new ArgumentNullException("element");

      return (int)element.GetValue(ColumnSpanProperty);
    }

    public static void SetColumnSpan(UIElement element, int value)
    {
      if (element == null)
        throw new ArgumentNullException("element");

      element.SetValue(ColumnSpanProperty, value);
    }

    [AttachedPropertyBrowsableForChildren]
    public static string GetTitle(UIElement element)
    {
      if (element == null)
        throw new ArgumentNullException("element");

      return (string)element.GetValue(TitleProperty);
    }

    public static void SetTitle(UIElement element, string value)
    {
      if (element == null)
        throw new ArgumentNullException("element");

      element.SetValue(TitleProperty, value);
    }
  }
}
