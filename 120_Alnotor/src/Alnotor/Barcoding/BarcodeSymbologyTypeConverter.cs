/*
 * Turns barcode text into bar and space widths and draws them with WPF, and supplies helpers
 * shared by symbologies. The converter shows BarcodeSymbologyType values by their Description text
 * and parses that text back to a value. Barcode's static helpers turn digit or width arrays into
 * alternating bar/space widths, sum those widths and draw them in module units. Code39 filters the
 * text to characters in its table and draws a start '*', each kept character and a stop '*',
 * adding each returned advance to x. BarcodeTypeface carries the text, module, height and other
 * settings that the renderers read.
 */
using System.Windows;
using System.Windows.Media;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System;
using System.Globalization;
using Alnotor;
using Alnotor.Reporting;

namespace Alnotor.Barcoding
{
    public class BarcodeSymbologyTypeConverter : Alnotor.EnumConverter
    {
        /// <summary>
        /// Kept so reflection over the enum's fields does not repeat typeof in every method.
        /// </summary>
        Type enumType = typeof(BarcodeSymbologyType);

        public BarcodeSymbologyTypeConverter() : base(typeof(BarcodeSymbologyType)) { }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return destType == typeof(string);
        }

        /// <summary>
        /// Looks up the enum field by its name and returns its Description text, or the plain name
        /// when the field has none.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            var attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(enumType.GetField(Enum.GetName(enumType, value)), typeof(DescriptionAttribute));
            if (attribute != null)
                return attribute.Description;
            return value.ToString();
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return (srcType == typeof(string)) || srcType == enumType;
        }

        /// <summary>
        /// Tries each field's Description first, so a display label maps back to its value;
        /// otherwise it falls back to Enum.Parse on the raw string, which is case-sensitive and
        /// throws when nothing matches.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var fields = enumType.GetFields();
            foreach (var f in fields)
            {
                var attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(f, typeof(DescriptionAttribute));
                if ((attribute != null) && ((string)value == attribute.Description))
                {
                    return Enum.Parse(enumType, f.Name);
                }
            }
            return Enum.Parse(enumType, (string)value); ;
        }
    }

    /// <summary>
    /// Barcodes
    /// </summary>
    public static class Barcode
    {
        /// <summary>
        /// Converts a string of digits to an array of integers; non-digits become 0
        /// </summary>
        /// <param name="data">string of digits</param>
        /// <returns></returns>
        public static int[] GetDigits(string data)
        {
            // The result has one slot per input character, so "4a7" gives {4,0,7}; a null string
            // throws here.
            var digits = new int[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                if (!char.IsDigit(data[i]))
                {
                    digits[i] = 0;
                }
                else
                {
                    digits[i] = int.Parse(data[i].ToString());
                }
            }
            return digits;
        }

        /// <summary>
        /// Collapses runs into alternating widths: each run of non-zero values is summed into one
        /// bar, and each run of zeros is counted into one space. For example {1,1,0,2,0,0} gives
        /// bar 2, space 1, bar 2, space 2, so {2,1,2,2}. Pairs are always added, so the length is
        /// even, and input that starts with 0 yields a first bar of width 0. Empty input gives an
        /// empty array.
        /// </summary>
        internal static double[] ToBarsAndSpacesWidths(int[] data)
        {
            var barsAndSpaces = new List<double>();
            int i = 0;
            while (i < data.Length)
            {
                var bar = 0d;
                while (i < data.Length  && data[i] != 0)
                {
                    bar += data[i];
                    i++;
                }
                barsAndSpaces.Add(bar);
                var spaces = 0;
                while (i < data.Length && data[i] == 0)
                {
                    spaces++;
                    i++;
                }
                barsAndSpaces.Add(spaces);
            }
            return barsAndSpaces.ToArray();
        }

        /// <summary>
        /// Even indexes are drawn as black bars and odd indexes are skipped as white space, each
        /// scaled by module. The return value is the total advance, trailing space included, so
        /// callers add it to x. For example {2,1,2,2} with module 0.5 draws bars at x and x+1.5,
        /// each 1 wide, and returns 3.5.
        /// </summary>
        internal static double RenderBarsAndSpaces(double[] barsAndSpaces, double x, double y, double height, double module, DrawingContext dc)
        {
            var addX = 0d;
            for (int i = 0; i < barsAndSpaces.Length; i += 2)
            {
                //1 bar (black)
                dc.DrawRectangle(Brushes.Black, null, new Rect(x + addX, y, barsAndSpaces[i] * module, height));
                addX += barsAndSpaces[i] * module;
                // Guards odd-length arrays, whose last bar has no following space.
                if (barsAndSpaces.Length > (i + 1)) addX += barsAndSpaces[i + 1] * module;//space(white)
            }
            return addX;
        }

        /// <summary>
        /// Gives the same total as RenderBarsAndSpaces returns, but in module units, because every
        /// entry, bar or space, is added.
        /// </summary>
        internal static double CalckWidth(double[] barsAndSpaces)
        {
            double result = 0;
            for (int i = 0; i < barsAndSpaces.Length; i += 2)
            {
                result += barsAndSpaces[i];
                if (barsAndSpaces.Length > (i + 1)) result += barsAndSpaces[i + 1];
            }
            return result;
        }

        /// <summary>
        /// Sums each array's width and scales once at the end. For example widths 10 and 6 with
        /// module 2 give 32.
        /// </summary>
        internal static double CalckWidth(List<double[]> barsAndSpaces, double module)
        {
            double result = 0;
            foreach (var barsAndSpace in barsAndSpaces)
            {
                result += CalckWidth(barsAndSpace);
            }
            return result * module;
        }

        /// <summary>
        /// Draws a red X across a box three times as high as it is wide and returns that width, so
        /// a caller can advance x as it does after real bars.
        /// </summary>
        internal static double RenderBarcodeError(double height, double x, double y, DrawingContext dc)
        {
            var width = GetBarcodeErrorWidth(height);
            dc.DrawLine(new Pen(Brushes.Red, 2), new Point(x, y), new Point(x + width, y + height));
            dc.DrawLine(new Pen(Brushes.Red, 2), new Point(x, y + height), new Point(x + width, y));
            return width;
        }

        internal static double GetBarcodeErrorWidth(double height)
        {
            // Height 20 gives a width of 60, matching the box that RenderBarcodeError draws.
            return height * 3;
        }
    }

    public class BarcodeTypeface
    {
        public BarcodeTypeface()
        {
            Background = null;
            // Sample text, so a default instance still has something to render. DemoBarcodeText is
            // left null by this constructor.
            BarcodeText = "123";
            DigitsTypeface = DefaultDigitsTypeface;
            DigitsHeight = 10;
            
            Foreground = Brushes.Black;
            Height = 100;
            Module = 1;
            CorrectionLevel = Gma.QrCodeNet.Encoding.ErrorCorrectionLevel.M;
            fIsUseECI = false;
        }

        /// <summary>
        /// Foreground is always set to black and Background to null here, whatever the caller
        /// passes. The other arguments are stored as given.
        /// </summary>
        public BarcodeTypeface(string text, double module, double barcodeHeight, Typeface digitsTypeface,
            double digitsHeight, Gma.QrCodeNet.Encoding.ErrorCorrectionLevel correctionLevel, bool fIsUseECI,
            string demoBarcodeText)
        {
            Background = null;
            BarcodeText = text;
            DigitsTypeface = digitsTypeface;
            DigitsHeight = digitsHeight;
            Foreground = Brushes.Black;
            Height = barcodeHeight;
            Module = module;
            CorrectionLevel = correctionLevel;
            this.fIsUseECI = fIsUseECI;
            DemoBarcodeText = demoBarcodeText;
        }

        public string BarcodeText { get; set; }

        /// <summary>
        /// Width of one unit in drawing units; every width table is multiplied by it.
        /// </summary>
        public double Module { get; set; }
        public double Height { get; set; }

        public Typeface DigitsTypeface { get; set; }
        public double DigitsHeight { get; set; }

        public Brush Foreground { get; set; }
        public Brush Background { get; set; }
        public Gma.QrCodeNet.Encoding.ErrorCorrectionLevel CorrectionLevel { get; set; }

        public bool fIsUseECI { get; set; }

        public string DemoBarcodeText { get; set; }

        /// <summary>
        /// Shared by the default constructor as its digits font.
        /// </summary>
        public readonly static Typeface DefaultDigitsTypeface = new Typeface("Courier New");
    }

    public class Code39 : IBarcodeSymbology
    {
        /// <summary>
        /// Maps each allowed character to ten widths: nine from its pattern, alternating bar and
        /// space and starting with a bar, plus one trailing gap. Filled once in the static
        /// constructor and only read afterwards.
        /// </summary>
        static Dictionary<char, double[]> symbologyCodes;

        static Code39()
        {
            symbologyCodes = new Dictionary<char, double[]>();
            symbologyCodes.Add('*', ToBarsAndSpacesWidths("NwNnWnWnN"));
            symbologyCodes.Add('-', ToBarsAndSpacesWidths("NwNnNnWnW"));
            symbologyCodes.Add('$', ToBarsAndSpacesWidths("NwNwNwNnN"));
            symbologyCodes.Add('%', ToBarsAndSpacesWidths("NnNwNwNwN"));
            symbologyCodes.Add(' ', ToBarsAndSpacesWidths("NwWnNnWnN"));
            symbologyCodes.Add('.', ToBarsAndSpacesWidths("WwNnNnWnN"));
            symbologyCodes.Add('/', ToBarsAndSpacesWidths("NwNwNnNwN"));
            symbologyCodes.Add('+', ToBarsAndSpacesWidths("NwNnNwNwN"));
            symbologyCodes.Add('0', ToBarsAndSpacesWidths("NnNwWnWnN"));
            symbologyCodes.Add('1', ToBarsAndSpacesWidths("WnNwNnNnW"));
            symbologyCodes.Add('2', ToBarsAndSpacesWidths("NnWwNnNnW"));
            symbologyCodes.Add('3', ToBarsAndSpacesWidths("WnWwNnNnN"));
            symbologyCodes.Add('4', ToBarsAndSpacesWidths("NnNwWnNnW"));
            symbologyCodes.Add('5', ToBarsAndSpacesWidths("WnNwWnNnN"));
            symbologyCodes.Add('6', ToBarsAndSpacesWidths("NnWwWnNnN"));
            symbologyCodes.Add('7', ToBarsAndSpacesWidths("NnNwNnWnW"));
            symbologyCodes.Add('8', ToBarsAndSpacesWidths("WnNwNnWnN"));
            symbologyCodes.Add('9', ToBarsAndSpacesWidths("NnWwNnWnN"));
            symbologyCodes.Add('A', ToBarsAndSpacesWidths("WnNnNwNnW"));
            symbologyCodes.Add('B', ToBarsAndSpacesWidths("NnWnNwNnW"));
            symbologyCodes.Add('C', ToBarsAndSpacesWidths("WnWnNwNnN"));
            symbologyCodes.Add('D', ToBarsAndSpacesWidths("NnNnWwNnW"));
            symbologyCodes.Add('E', ToBarsAndSpacesWidths("WnNnWwNnN"));
            symbologyCodes.Add('F', ToBarsAndSpacesWidths("NnWnWwNnN"));
            symbologyCodes.Add('G', ToBarsAndSpacesWidths("NnNnNwWnW"));
            symbologyCodes.Add('H', ToBarsAndSpacesWidths("WnNnNwWnN"));
            symbologyCodes.Add('I', ToBarsAndSpacesWidths("NnWnNwWnN"));
            symbologyCodes.Add('J', ToBarsAndSpacesWidths("NnNnWwWnN"));
            symbologyCodes.Add('K', ToBarsAndSpacesWidths("WnNnNnNwW"));
            symbologyCodes.Add('L', ToBarsAndSpacesWidths("NnWnNnNwW"));
            symbologyCodes.Add('M', ToBarsAndSpacesWidths("WnWnNnNwN"));
            symbologyCodes.Add('N', ToBarsAndSpacesWidths("NnNnWnNwW"));
            symbologyCodes.Add('O', ToBarsAndSpacesWidths("WnNnWnNwN"));
            symbologyCodes.Add('P', ToBarsAndSpacesWidths("NnWnWnNwN"));
            symbologyCodes.Add('Q', ToBarsAndSpacesWidths("NnNnNnWwW"));
            symbologyCodes.Add('R', ToBarsAndSpacesWidths("WnNnNnWwN"));
            symbologyCodes.Add('S', ToBarsAndSpacesWidths("NnWnNnWwN"));
            symbologyCodes.Add('T', ToBarsAndSpacesWidths("NnNnWnWwN"));
            symbologyCodes.Add('U', ToBarsAndSpacesWidths("WwNnNnNnW"));
            symbologyCodes.Add('V', ToBarsAndSpacesWidths("NwWnNnNnW"));
            symbologyCodes.Add('W', ToBarsAndSpacesWidths("WwWnNnNnN"));
            symbologyCodes.Add('X', ToBarsAndSpacesWidths("NwNnWnNnW"));
            symbologyCodes.Add('Y', ToBarsAndSpacesWidths("WwNnWnNnN"));
            symbologyCodes.Add('Z', ToBarsAndSpacesWidths("NwWnWnNnN"));
        }

        /// <summary>
        /// 'W' or 'w' becomes 3 and 'N' or 'n' becomes 1. Letter case does not change the width,
        /// because bar versus space comes from the position alone. For example "NwN" gives
        /// {1,3,1,1}. Any other character is dropped.
        /// </summary>
        private static double[] ToBarsAndSpacesWidths(String code)
        {
            var result = new List<double>(code.Length);
            for (int i = 0; i < code.Length; i++)
            {
                if (code[i] == 'W' || code[i] == 'w') result.Add(3);
                else if (code[i] == 'N' || code[i] == 'n') result.Add(1);
            }
            result.Add(1);//space  after symbol last bar
            return result.ToArray();
        }

        /// <summary>
        /// Transliterates the text, upper-cases it, then keeps only characters that have a table
        /// entry, so "ab-1!" becomes "AB-1". A '*' in the input is kept, because it is also a key.
        /// </summary>
        public string GetBarcodeRealData(string data)
        {
            data = Reporting.Transliteration.FromRusToLat(data);

            var result = new System.Text.StringBuilder(data.Length);
            var dataToUpper = data.ToUpper();
            for (int i = 0; i < dataToUpper.Length; i++)
            {
                char symbol = dataToUpper[i];
                if (symbologyCodes.ContainsKey(symbol))
                {
                    result.Append(symbol);
                }
            }
            return result.ToString();
        }

        public double MeasureWidth(BarcodeTypeface barcode)
        {
            // The start '*' adds its table sum plus one more module.
            double result = symbologyCodes['*'].Sum() + 1;//start delimetr

            var realData = GetBarcodeRealData(barcode.BarcodeText);

            for (int i = 0; i < realData.Length; i++)
            {
                var symbol = realData[i];
                // Every kept character adds its table sum plus one module. The lookup cannot miss,
                // because realData holds only table keys.
                result += symbologyCodes[symbol].Sum() + 1;
            }
            result += symbologyCodes['*'].Sum();//stop delimetr
            // Example: empty text gives (13+1)+13 = 27, times Module, since each '*' entry sums to
            // 13.
            return result * barcode.Module;
        }    

        public void Render(BarcodeTypeface barcode, double x, double y, DrawingContext dc)
        {
            var realWidth = MeasureWidth(barcode);
            
            // The background is sized by MeasureWidth before anything is drawn. The bars then go
            // on top of it.
            dc.DrawRectangle(barcode.Background, null, new Rect(x, y, realWidth, barcode.Height));
            // Each RenderBarsAndSpaces call returns its advance, and adding it to x lays the
            // characters side by side.
            x += Barcode.RenderBarsAndSpaces(symbologyCodes['*'], x, y, barcode.Height, barcode.Module, dc);

            var realData = GetBarcodeRealData(barcode.BarcodeText);

            for (int i = 0; i < realData.Length; i++)
            {
                var symbol = realData[i];
                if (symbologyCodes.ContainsKey(symbol))
                {
                    x += Barcode.RenderBarsAndSpaces(symbologyCodes[symbol], x, y, barcode.Height, barcode.Module, dc);
                }
            }
            x += Barcode.RenderBarsAndSpaces(symbologyCodes['*'], x, y, barcode.Height, barcode.Module, dc);//stop delimetr
        }
    }
}
