/*
 * Exposes a label page's printing setup in the property grid: paper size, printer, orientation,
 * scale and margins, along with grid size and millimetre size taken from the page. Paper changes
 * pass through OnPaperSizeChanged, which rescales the content when the user makes the change, then
 * stores the paper in the page settings and resizes the page. Margins are shown in tenths of a
 * millimetre but stored in display units. FilterProperties replaces the grid's property set with
 * descriptors bound either to this designer or to the design page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Linq;
using System.Text;
using System.Windows.Forms.Design;
using Special.Design;
using CategoryAttribute = System.ComponentModel.CategoryAttribute;
using EditorAttribute = System.ComponentModel.EditorAttribute;
using RefreshPropertiesAttribute = System.ComponentModel.RefreshPropertiesAttribute;
using RefreshProperties = System.ComponentModel.RefreshProperties;

namespace Alnotor.GlyphDesigner
{
    public class GlyphPageModelDesigner : PageModelDesigner
    {
        PaperSizeWrapper paperSize;

        public GlyphPageModelDesigner(GlyphDesignerPage page)
            : base(page)
        {
            // If no valid printer is available, a 400x200 paper (4x2 inches, since PaperSize uses
            // hundredths of an inch) is registered and used instead.
            try
            {
                paperSize = new PaperSizeWrapper(DesignPage.PrintingPage.PageSettings.PaperSize);
            }
            catch (InvalidPrinterException)
            {
                var newPaperSize = new PaperSize(MultiLang.TR.Translate("BLLsLw-11", "New Label"), 400, 200);

                DesignPage.PrintingPage.AddPaperSize(newPaperSize);

                paperSize = new PaperSizeWrapper(newPaperSize);
            }

            // true skips the proportional resize, so opening a page never rescales its content.
            OnPaperSizeChanged(true);
        }

        public GlyphDesignerPage DesignPage
        {
            get { return base.DesignPage as GlyphDesignerPage; }
        }

        public PaperSizeWrapper PaperSize
        {
            get { return paperSize; }
            // A user change marks the page as modified and rescales the content to the new paper.
            set
            {
                if (paperSize != value)
                {
                    paperSize = value;
                    DesignPage.Modified = true;
                    OnPaperSizeChanged(false);
                }
            }
        }

        /// <summary>
        /// Applies a paper size without marking the page modified and without rescaling the
        /// content.
        /// </summary>
        internal void SetPaperSize(PaperSizeWrapper paperSize)
        {
            this.paperSize = paperSize;
            OnPaperSizeChanged(true);
        }

        /// <summary>
        /// Two nulls count as equal and one null as unequal. Otherwise kind, name, width and height
        /// must all match, so two separate A4 instances with the same dimensions are equal.
        /// </summary>
        internal static bool EqualsPaperSize(PaperSize paperSize1, PaperSize paperSize2)
        {
            if (paperSize1 == null && paperSize2 == null)
                return true;

            if (paperSize1 == null || paperSize2 == null)
                return false;

            if (paperSize1 == paperSize2)
                return true;

            return paperSize1.Kind == paperSize2.Kind && paperSize1.PaperName == paperSize2.PaperName &&
                paperSize1.Width == paperSize2.Width && paperSize1.Height == paperSize2.Height;
        }

        public string SelectedPrinter
        {
            get { return DesignPage.PrintingPage.SelectedPrinter; }
            set
            {
                if (DesignPage.PrintingPage.SelectedPrinter != value)
                {
                    DesignPage.PrintingPage.SelectedPrinter = value;

                    // After switching printer, the same paper is looked up among all available
                    // papers and assigned through PaperSize, which rescales the content and marks
                    // the page modified.
                    if (PaperSize != null)
                    {
                        var selectedPaperSize = PaperSize.PaperSize;

                        foreach (PaperSize paperSize in PaperSizes)
                        {
                            if (EqualsPaperSize(paperSize, selectedPaperSize))
                            {
                                PaperSize = new PaperSizeWrapper(paperSize);
                                return;
                            }
                        }
                    }

                    // Fallback: the new printer's first paper. If that printer lists none, the
                    // paper stays as it was.
                    if (DesignPage.PrintingPage.PrinterSettings.PaperSizes.Count > 0)
                        PaperSize = new PaperSizeWrapper(DesignPage.PrintingPage.PrinterSettings.PaperSizes[0]);
                }
            }
        }

        public bool Landscape
        {
            get { return DesignPage.PrintingPage.PageSettings.Landscape; }
            set
            {
                if (DesignPage.PrintingPage.PageSettings.Landscape != value)
                {
                    DesignPage.PrintingPage.PageSettings.Landscape = value;
                    // Reapplies the paper with a proportional resize, because the orientation
                    // changes the page's shape.
                    OnPaperSizeChanged(false);
                }
            }
        }

        public int PaperWidth
        {
            // Raw PaperSize units (hundredths of an inch), shown read-only.
            get { return paperSize.PaperSize.Width; }
        }

        public int PaperHeight
        {
            get { return paperSize.PaperSize.Height; }
        }

        public PrinterSettings.PaperSizeCollection PaperSizes
        {
            get { return DesignPage.PrintingPage.GetAllPapers(); }
        }

        /// <summary>
        /// These translated labels are compared as exact strings against the value typed or picked
        /// in PageScale.
        /// </summary>
        internal static string fitPage = MultiLang.TR.Translate("BNLYdg-131", "The whole page");
        internal static string fitWidth = MultiLang.TR.Translate("BNLYew-132", "By width");
        internal static string fitHeight = MultiLang.TR.Translate("BNLYfg-133", "By height");

        public string PageScale
        {
            // Scale as a percentage; for example, 0.75 becomes "75%".
            get { return (DesignPage.DesignPanel.GlyphPanel.PageScale * 100).ToString() + "%"; }
            set
            {
                if (value == fitPage)
                {
                    DesignPage.FitPage();
                    return;
                }

                if (value == fitWidth)
                {
                    DesignPage.FitWidth();
                    return;
                }

                if (value == fitHeight)
                {
                    DesignPage.FitHeight();
                    return;
                }

                float newScale = DesignPage.DesignPanel.GlyphPanel.PageScale;
                try
                {
                    // "150 %" becomes "150" and then 1.5. The parse uses the current culture, and
                    // if it fails the current scale is assigned again.
                    value = value.TrimEnd(new char[] { '%', ' ' });
                    newScale = float.Parse(value) / 100;
                }
                catch
                {
                }

                DesignPage.DesignPanel.GlyphPanel.PageScale = newScale;
            }
        }

        public int LeftMargin
        {
            get
            {
                int val = DesignPage.PrintingPage.PageSettings.Margins.Left;
                // Display units are hundredths of an inch, so 100 (one inch) is shown as 254
                // tenths of a millimetre.
                return PrinterUnitConvert.Convert(val, PrinterUnit.Display, PrinterUnit.TenthsOfAMillimeter);
            }
            set
            {
                // Converting back rounds to whole display units, so values can shift slightly: 5
                // becomes 2 display units, which reads back as 5.
                double val = PrinterUnitConvert.Convert(value, PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display);
                DesignPage.PrintingPage.PageSettings.Margins.Left = (int)val;
            }
        }

        public int RightMargin
        {
            get
            {
                int val = DesignPage.PrintingPage.PageSettings.Margins.Right;
                return PrinterUnitConvert.Convert(val, PrinterUnit.Display, PrinterUnit.TenthsOfAMillimeter);
            }
            set
            {
                int val = PrinterUnitConvert.Convert(value, PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display);
                DesignPage.PrintingPage.PageSettings.Margins.Right = val;
            }
        }

        public int TopMargin
        {
            get
            {
                int val = DesignPage.PrintingPage.PageSettings.Margins.Top;
                return PrinterUnitConvert.Convert(val, PrinterUnit.Display, PrinterUnit.TenthsOfAMillimeter);
            }
            set
            {
                double val = PrinterUnitConvert.Convert(value, PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display);
                DesignPage.PrintingPage.PageSettings.Margins.Top = (int)val;
            }
        }

        public int BottomMargin
        {
            get
            {
                int val = DesignPage.PrintingPage.PageSettings.Margins.Bottom;
                return PrinterUnitConvert.Convert(val, PrinterUnit.Display, PrinterUnit.TenthsOfAMillimeter);
            }
            set
            {
                double val = PrinterUnitConvert.Convert(value, PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display);
                DesignPage.PrintingPage.PageSettings.Margins.Bottom = (int)val;
            }
        }

        /// <summary>
        /// The proportional resize runs while the page settings still hold the previous paper; only
        /// then is the new paper stored and the page resized to it.
        /// </summary>
        private void OnPaperSizeChanged(bool withOutResizeProportionally)
        {
            if (!withOutResizeProportionally)
                DesignPage.ResizeProportionally(paperSize.PaperSize);

            DesignPage.PrintingPage.PageSettings.PaperSize = paperSize.PaperSize;
            DesignPage.ResizeToPrinterPageSettings();
        }

        public override void FilterProperties(PropertyDescriptorCollection properties)
        {
            // The base properties are filtered first; then Name is hidden and the custom entries
            // are added.
            base.FilterProperties(properties);

            // The fully qualified System.ComponentModel type is used for this lookup, while the
            // unqualified PropertyDescriptor below comes from the imported namespaces and takes
            // the target object, the property name and the display name.
            System.ComponentModel.PropertyDescriptor removeDescriptor = properties.Find("Name", true);

            if (removeDescriptor != null)
                properties.Remove(removeDescriptor);

            var pageScaleDescroptor = new PropertyDescriptor(
                this, "PageScale", MultiLang.TR.Translate("BLNGHQ-120", "Scale"), new Attribute[]
                {
                    new EditorAttribute(typeof(PageScaleEditor),
                        typeof(UITypeEditor)),
                    new DisplayNameAttribute(MultiLang.TR.Translate("BLNGHQ-120", "Scale")),
                    new CategoryAttribute(MultiLang.TR.Translate("BLLwCA-45", "Page"))
                });

            properties.Add(pageScaleDescroptor);

            // The cached wrapper is re-synchronised with the page settings every time the grid
            // rebuilds, without triggering a resize.
            paperSize = new PaperSizeWrapper(DesignPage.PrintingPage.PageSettings.PaperSize);

            var paperSizeDescriptor = new PropertyDescriptor(
                this, "PaperSize", MultiLang.TR.Translate("BLLyLA-88", "Format"), new Attribute[]
                {                   
                    new DisplayNameAttribute(MultiLang.TR.Translate("BLLyLA-88", "Format")),
                    new CategoryAttribute(MultiLang.TR.Translate("BLLwBg-44", "Label")),
                    new EditorAttribute(typeof(PrintingPageEditor),
                        typeof(UITypeEditor)),
                    new RefreshPropertiesAttribute(RefreshProperties.All)
                });

            properties.Add(paperSizeDescriptor);

            var widthDescriptor = new PropertyDescriptor(
                this, "PaperWidth", MultiLang.TR.Translate("BLLyXQ-116", "Width"), new Attribute[]
                {
                    new DisplayNameAttribute(MultiLang.TR.Translate("BLLyXQ-116", "Width")),
                    new CategoryAttribute(MultiLang.TR.Translate("BLLwBg-44", "Label"))
                });

            var heightDescriptor = new PropertyDescriptor(
                this, "PaperHeight", MultiLang.TR.Translate("BLLwLQ-54", "Height"), new Attribute[]
                {
                    new DisplayNameAttribute(MultiLang.TR.Translate("BLLwLQ-54", "Height")),
                    new CategoryAttribute(MultiLang.TR.Translate("BLLwBg-44", "Label"))
                });

            var printerDescriptor = new PropertyDescriptor(this, "SelectedPrinter",
                MultiLang.TR.Translate("BLLwJw-53", "Printer"), new Attribute[]
                {
                    new DisplayNameAttribute(MultiLang.TR.Translate("BLLwJw-53", "Printer")),
                    new CategoryAttribute(MultiLang.TR.Translate("BLLwJw-53", "Printer")),
                    new EditorAttribute(typeof(PrinterSelector),
                        typeof(UITypeEditor)),
                    new RefreshPropertiesAttribute(RefreshProperties.All)
                });

            var landscapeDescriptor = new PropertyDescriptor(
                this, "Landscape", MultiLang.TR.Translate("BLLwIA-52", "Landscape orientation"), new Attribute[]
                {
                    new DisplayNameAttribute(MultiLang.TR.Translate("BLLwIA-52", "Landscape orientation")),
                    new CategoryAttribute(MultiLang.TR.Translate("BLLwBg-44", "Label")),
                    new RefreshPropertiesAttribute(RefreshProperties.All)
                });


            var leftMDescriptor = new PropertyDescriptor(
                this, "LeftMargin", MultiLang.TR.Translate("BLLwHQ-51", "Left margin"), new Attribute[]
                {
                    new DisplayNameAttribute(MultiLang.TR.Translate("BLLwHQ-51", "Left margin")),
                    new CategoryAttribute(MultiLang.TR.Translate("BLLwDw-47", "Margins"))
                });

            var rightMDescriptor = new PropertyDescriptor(
                this, "RightMargin", MultiLang.TR.Translate("BLLwFg-50", "Indentation on the right"), new Attribute[]
                {
                    new DisplayNameAttribute(MultiLang.TR.Translate("BLLwFg-50", "Indentation on the right")),
                    new CategoryAttribute(MultiLang.TR.Translate("BLLwDw-47", "Margins"))
                });

            var topMDescriptor = new PropertyDescriptor(
                this, "TopMargin", MultiLang.TR.Translate("BLLwFA-49", "Top indentation"), new Attribute[]
                {
                    new DisplayNameAttribute(MultiLang.TR.Translate("BLLwFA-49", "Top indentation")),
                    new CategoryAttribute(MultiLang.TR.Translate("BLLwDw-47", "Margins"))
                });

            var bottomMDescriptor = new PropertyDescriptor(
                this, "BottomMargin", MultiLang.TR.Translate("BLLwDw-48", "Bottom indent"), new Attribute[]
                {
                    new DisplayNameAttribute(MultiLang.TR.Translate("BLLwDw-48", "Bottom indent")),
                    new CategoryAttribute(MultiLang.TR.Translate("BLLwDw-47", "Margins"))
                });

            // Grid size and millimetre size are read from the design page itself rather than from
            // this designer.
            var gridSizeDescriptor = new PropertyDescriptor(
                DesignPage, "GridSize", MultiLang.TR.Translate("BLLwCQ-46", "Grid Pitch"), new Attribute[]
                {
                    new DisplayNameAttribute(MultiLang.TR.Translate("BLLwCQ-46", "Grid Pitch")),
                    new CategoryAttribute(MultiLang.TR.Translate("BLLwCA-45", "Page"))
                });

            var sizeInMillimeterDescriptor = new PropertyDescriptor(
                DesignPage, "SizeInMillimeter", MultiLang.TR.Translate("BLLwBA-43", "Label Size (mm)"), new Attribute[]
                {
                    new DisplayNameAttribute(MultiLang.TR.Translate("BLLwBA-43", "Label Size (mm)")),
                    new CategoryAttribute(MultiLang.TR.Translate("BLLwBg-44", "Label"))
                });

            properties.Add(printerDescriptor);
            properties.Add(landscapeDescriptor);
            properties.Add(leftMDescriptor);
            properties.Add(rightMDescriptor);
            properties.Add(topMDescriptor);
            properties.Add(bottomMDescriptor);
            properties.Add(gridSizeDescriptor);
            properties.Add(sizeInMillimeterDescriptor);
        }
    }
}
