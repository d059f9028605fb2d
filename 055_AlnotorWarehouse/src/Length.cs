/*
 * Represents a width as an integer plus a unit, pixels or percents, turned to and from text
 * through LengthConverter. Parse reads a trailing '%' as percents and otherwise takes the leading
 * digits as pixels; ToString writes "N%" or "N px".
 */
namespace Alnotor.Warehouse
{
    using System;
    using System.ComponentModel;

    [TypeConverter(typeof(LengthConverter))]
    public struct Length
    {
        #region Fields

        private int value;

        private LengthUnits units;

        #endregion

        #region Constructors

        public Length(int value, LengthUnits units)
        {
            this.value = value;
            this.units = units;
        }

        #endregion

        #region Properties

        public int Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }

        public LengthUnits Units
        {
            get
            {
                return this.units;
            }
            set
            {
                this.units = value;
            }
        }

        #endregion

        #region Methods

        public static Length Parse(string str)
        {
            // Null gives the default struct: value 0 with the enum's default units.
            if (str == null)
                return new Length();

            int val = 0;
            str = str.Trim();
            LengthUnits units;
            if (str.EndsWith("%"))
            {
                // For example, " 25 % " trims to "25 %", drops the '%' and parses "25" as 25
                // percent; other text before '%' throws FormatException.
                val = Int32.Parse(str.Substring(0, str.Length - 1).Trim());
                units = LengthUnits.Percents;
            }
            else
            {
                System.Text.StringBuilder b = new System.Text.StringBuilder();
                // Stops at the first non-digit, so "120 px" from ToString parses back to 120
                // pixels. A leading sign, or no leading digit at all, leaves an empty string,
                // which Int32.Parse rejects.
                foreach (char c in str)
                {
                    if (!Char.IsDigit(c))
                        break;
                    b.Append(c);
                }

                val = Int32.Parse(b.ToString());
                units = LengthUnits.Pixels;
            }

            return new Length(val, units);
        }
        
        public override string ToString()
        {
            if (this.units == LengthUnits.Percents)
            {
                return value.ToString() + "%";
            }
            return value.ToString() + " px";
        }

        #endregion
    }
}
