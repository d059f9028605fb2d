// The classes ItemsColumn and LengthConverter, moved here from ItemsViewColumn.cs: the model
// (Alnotor.Warehouse.Com) compiles them with 055's ItemsColumnCollection and Length.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using Alnotor;
using Alnotor.Warehouse.Design;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    public class ItemsColumn
    {
        private string title, format;
        private Length width;
        private ContentAlignment align = ContentAlignment.TopLeft;
        private int leftBorder = 0, rightBorder = 0, topBorder = 0, bottomBorder = 0, allBorder = 0;

        public ItemsColumn()
        {
            // New columns take the full width, 100%.
            width = new Length(100, LengthUnits.Percents);
        }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string Title { get { return title; } set { title = value; } }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string Format { get { return format; } set { format = value; } }

        public Length Width { get { return width; } set { width = value; } }

        public ContentAlignment Align { get { return align; } set { align = value; } }

        public int LeftBorder { get { return leftBorder; } set { leftBorder = value; } }
        public int RightBorder { get { return rightBorder; } set { rightBorder = value; } }
        public int TopBorder { get { return topBorder; } set { topBorder = value; } }
        public int BottomBorder { get { return bottomBorder; } set { bottomBorder = value; } }
        public int AllBorder { get { return allBorder; } set { allBorder = value; } }

        private Color backColor = Color.White;
        public Color BackColor { get { return backColor; } set { backColor = value; } }

        public override string ToString()
        {
            // Display form, e.g. {"Qty", "N0", TopLeft,25%}.
            return "{\"" + title + "\", \"" + format + "\", " + align + ',' + width.ToString() + '}';
        }
    }

    internal class LengthConverter : System.ComponentModel.TypeConverter
    {
        public LengthConverter() : base()
        {
        }

        public override bool CanConvertFrom(
            System.ComponentModel.ITypeDescriptorContext context, 
            Type sourceType)
        {
            return (sourceType == typeof(string));
        }

        public override bool CanConvertTo(
            System.ComponentModel.ITypeDescriptorContext context, 
            Type destinationType)
        {
            return (destinationType == typeof(string));
        }

        public override object ConvertFrom(
            System.ComponentModel.ITypeDescriptorContext context, 
            System.Globalization.CultureInfo culture, 
            object value)
        {
            if (value is string) 
            {
                return Length.Parse((string)value);
            }
            else if (value == null)
            {
                // A null value converts to the default Length, 0 pixels.
                return new Length();
            }
            return base.ConvertFrom(context, culture, value);
        }
		
        public override object ConvertTo(
            System.ComponentModel.ITypeDescriptorContext context, 
            System.Globalization.CultureInfo culture, 
            object value, 
            Type destinationType)
        {
            if(destinationType == typeof(string))
                return ((Length)value).ToString();
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
