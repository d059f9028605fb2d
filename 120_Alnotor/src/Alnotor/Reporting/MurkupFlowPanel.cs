/*
 * Lays out children left to right and wraps them onto new lines, aligning the children of each
 * line at its bottom. It also re-exposes the TextElement font properties as inherited properties,
 * so fonts set on the panel flow down to text inside its children. MeasureOverride and
 * ArrangeOverride both wrap by each child's DesiredSize against the width, so arranging with the
 * measured width reproduces the measured lines.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Alnotor.Reporting
{
  public class MurkupFlowPanel : Panel
  {
    public MurkupFlowPanel()
    {
    }

    [Bindable(true)]
    [Category("Appearance")]
    [Localizability(LocalizationCategory.Font)]
    public FontFamily FontFamily
    {
      get { return (FontFamily)GetValue(FontFamilyProperty); }
      set { SetValue(FontFamilyProperty, value); }
    }

    [Bindable(true)]
    [Category("Appearance")]
    [Localizability(LocalizationCategory.None)]
    [TypeConverter(typeof(FontSizeConverter))]
    public double FontSize
    {
      get { return (double)GetValue(FontSizeProperty); }
      set { SetValue(FontSizeProperty, value); }
    }

    [Bindable(true)]
    [Category("Appearance")]
    public FontStretch FontStretch
    {
      get { return (FontStretch)GetValue(FontStretchProperty); }
      set { SetValue(FontStretchProperty, value); }
    }

    [Bindable(true)]
    [Category("Appearance")]
    public FontStyle FontStyle
    {
      get { return (FontStyle)GetValue(FontStyleProperty); }
      set { SetValue(FontStyleProperty, value); }
    }

    [Bindable(true)]
    [Category("Appearance")]
    public FontWeight FontWeight
    {
      get { return (FontWeight)GetValue(FontWeightProperty); }
      set { SetValue(FontWeightProperty, value); }
    }

    /// <summary>
    /// Defaults follow the system message font, except FontStretch, which keeps the TextElement
    /// default.
    /// </summary>
    public static readonly DependencyProperty FontFamilyProperty = TextElement.FontFamilyProperty.AddOwner(typeof(MurkupFlowPanel), new FrameworkPropertyMetadata(SystemFonts.MessageFontFamily, FrameworkPropertyMetadataOptions.Inherits));
    public static readonly DependencyProperty FontSizeProperty = TextElement.FontSizeProperty.AddOwner(typeof(MurkupFlowPanel), new FrameworkPropertyMetadata(SystemFonts.MessageFontSize, FrameworkPropertyMetadataOptions.Inherits));
    public static readonly DependencyProperty FontStretchProperty = TextElement.FontStretchProperty.AddOwner(typeof(MurkupFlowPanel), new FrameworkPropertyMetadata(TextElement.FontStretchProperty.DefaultMetadata.DefaultValue, FrameworkPropertyMetadataOptions.Inherits));
    public static readonly DependencyProperty FontStyleProperty = TextElement.FontStyleProperty.AddOwner(typeof(MurkupFlowPanel), new FrameworkPropertyMetadata(SystemFonts.MessageFontStyle, FrameworkPropertyMetadataOptions.Inherits));
    public static readonly DependencyProperty FontWeightProperty = TextElement.FontWeightProperty.AddOwner(typeof(MurkupFlowPanel), new FrameworkPropertyMetadata(SystemFonts.MessageFontWeight, FrameworkPropertyMetadataOptions.Inherits));


    #region Layout override

    /// <summary>
    /// Children are measured with the full available size, and the panel claims all of it. In an
    /// infinite dimension the panel claims the size of its wrapped lines instead.
    /// </summary>
    protected override Size MeasureOverride(Size availableSize)
    {
      double lineWidth = 0, lineHeight = 0, maxWidth = 0, totalHeight = 0;
      int lineCount = 0;
      for (int i = 0; i < this.InternalChildren.Count; i++)
      {
        // Each child is measured against the whole available size, not against the width left on
        // the current line.
        this.InternalChildren[i].Measure(availableSize);
        Size childSize = this.InternalChildren[i].DesiredSize;
        // A line breaks only once it holds a child, so a child wider than the panel sits alone on
        // its own line and no empty line is added. For width 100 and children 60, 50 and 30 wide
        // with heights 10, 20 and 15, the lines are [60] and [50, 30], giving maxWidth 80 and
        // totalHeight 30.
        if (lineCount > 0 && lineWidth + childSize.Width > availableSize.Width)
        {
          totalHeight += lineHeight;
          lineWidth = 0;
          lineHeight = 0;
          lineCount = 0;
        }
        lineWidth += childSize.Width;
        lineCount++;
        maxWidth = Math.Max(maxWidth, lineWidth);
        lineHeight = Math.Max(lineHeight, childSize.Height);
      }
      // Adds the height of the last line, which the loop never closes. With no children this adds
      // 0, so the size is zero in any infinite dimension.
      totalHeight += lineHeight;
      InvalidateVisual();

      return new Size(double.IsInfinity(availableSize.Width) ? maxWidth : availableSize.Width,
                      double.IsInfinity(availableSize.Height) ? totalHeight : availableSize.Height);
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
      int startOfLine = 0;
      double startY = 0;
      while (startOfLine < this.InternalChildren.Count)
      {
        int endOfLine = startOfLine;
        double curX = 0;
        double lineHeight = 0;
        while (endOfLine < this.InternalChildren.Count)
        {
          Size childSize = this.InternalChildren[endOfLine].DesiredSize;
          // Same break rule as MeasureOverride: the first child of a line is always placed, so
          // every pass advances and the outer loop ends.
          if (curX + childSize.Width > finalSize.Width && endOfLine > startOfLine)
            break;

          ++endOfLine;
          curX += childSize.Width;
          if (childSize.Height > lineHeight)
            lineHeight = childSize.Height;
        }

        double offsetX = 0;
        for (int i = startOfLine; i < endOfLine; ++i)
        {
          UIElement element = this.InternalChildren[i];
          Size childSize = element.DesiredSize;
          // Children are aligned at the bottom of their line: a 15-high child in a 20-high line
          // starting at y 10 goes to y 15.
          element.Arrange(new Rect(new Point(offsetX, startY + lineHeight - childSize.Height), childSize));
          offsetX += childSize.Width;
        }

        startOfLine = endOfLine;
        startY += lineHeight;
      }
      InvalidateVisual();

      // Reports the summed line heights, which can differ from the height it was given.
      return new Size(finalSize.Width, startY);
    }

    #endregion

    
  }

}
